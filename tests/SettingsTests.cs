/*
 * Drives the game through Play to check the settings screen, the menu and side panels, the title
 * scene, the sample data service and the save grid. Every test but one begins with Play.Start,
 * which gives it a new persistent folder and cleared PlayerPrefs. Each test then issues text
 * commands such as slide, pick, toggle, hover, click and wait. It reads results back from
 * components found by path, and reads stored settings from the SysSettingLink on the DataBase
 * object. Timed checks use ranges, so the result can land a frame early or late.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Reads the integer stored for a setting key through the DataBase object's SysSettingLink. The
    /// keys used here match the names of the controls that write them.
    /// </summary>
    static int Stored(string name) { return Play.Get<SysSettingLink>("DataBase").GetSysInfoByName(name); }

    /// <summary>
    /// Each slider's caption is a Text child, found by appending "/Text" to the slider's path.
    /// </summary>
    static string Label(string slider) { return Play.Get<Text>(slider + "/Text").text; }

    /// <summary>
    /// The stored default 5 shows as "(0.5)" and gives volume 0.5, so the volume is the slider
    /// value divided by ten. Sliding to 7 gives 0.7.
    /// </summary>
    [Fact]
    public void VolumeSliderStartsAtTheStoredValueAndASlideStoresSetsTheSourceAndPlaysTheTestClipOnce()
    {
        Play.Start();
        // Each pair links a volume slider to the AudioSource it drives. All three must start at
        // the default with no one-shot played, so startup itself plays no test clip.
        foreach (var (slider, source) in new[] { ("SliderBtnVol", "SEBtn"), ("SliderBGMVol", "SEBGM"), ("SliderEffVol", "SEEff") })
        {
            Assert.Equal(5, Play.Get<Slider>(slider).value);
            Assert.Equal("(0.5)", Label(slider));
            Assert.Equal(0.5f, Play.Get<AudioSource>(source).volume);
            Assert.Equal(0, Play.Get<AudioSource>(source).oneShotCount);
        }
        // Only the BGM slider moves. Its source plays the test clip exactly once, and the effect
        // slider's volume and stored value stay at 5, so one slider never writes another's key.
        Play.Do("slide SliderBGMVol 7");
        var bgm = Play.Get<AudioSource>("SEBGM");
        Assert.Equal(7, Stored("SliderBGMVol"));
        Assert.Equal(0.7f, bgm.volume);
        Assert.Equal("UI_VolTest", bgm.lastOneShot.name);
        Assert.Equal(1, bgm.oneShotCount);
        Assert.Equal("(0.7)", Label("SliderBGMVol"));
        Assert.Equal(0.5f, Play.Get<AudioSource>("SEEff").volume);
        Assert.Equal(5, Stored("SliderEffVol"));
    }

    [Fact]
    public void TextSpeedSlideIsStoredAndTheTypewriterTakesItFromTheNextLine()
    {
        Play.Start();
        foreach (string slider in new[] { "SliderTextNormal", "SliderTextAuto" })
        {
            // Both speed sliders start at the stored default of 15 characters per second, and the
            // caption shows that number.
            Assert.Equal(15, Play.Get<Slider>(slider).value);
            Assert.Equal("(15字/s)", Label(slider));
        }
        var dial = Play.Get<Text>("PanelDial");
        var writer = Play.Get<TypeWriterEffect>("PanelDial");
        // The click starts the next line at speed 15, and both slides happen while it is still
        // typing.
        Play.Do("click BtnNext", "slide SliderTextNormal 30", "slide SliderTextAuto 20");
        Assert.Equal(30, Stored("SliderTextNormal"));
        Assert.Equal(20, Stored("SliderTextAuto"));
        Assert.Equal("(30字/s)", Label("SliderTextNormal"));
        Assert.Equal("(20字/s)", Label("SliderTextAuto"));
        // One second in, about 15 characters are out (14 to 17, allowing for frame rounding). The
        // writer still reports 15, so the new speed does not reach a line already being typed.
        Play.Do("wait 1");
        Assert.Equal(15, writer.TypeSpeed());
        Assert.InRange(dial.text.Length, 14, 17);
        // Once that line has finished, the writer reports the stored 30. The next line then types
        // about 30 characters in one second.
        Play.Do("wait 5");
        Assert.Equal(30, writer.TypeSpeed());
        Play.Do("click BtnNext", "wait 1");
        Assert.InRange(dial.text.Length, 29, 32);
    }

    [Fact]
    public void ResolutionControlsStartAppliedAndAPickOrToggleIsAppliedAndStored()
    {
        // The screen is set to 0×0 full screen first. The 1280×720 windowed mode checked below can
        // then only come from startup applying stored index 0 and full-screen flag 0.
        Screen.SetResolution(0, 0, true);
        Play.Start();
        Assert.Equal(0, Play.Get<Dropdown>("Resolution/Dropdown").value);
        Assert.False(Play.Get<Toggle>("Resolution/Toggle").isOn);
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
        // Index 2 with the toggle on gives 1600×900 full screen. The toggle is stored as 1 for on.
        Play.Do("pick Resolution/Dropdown 2", "toggle Resolution/Toggle on");
        Assert.Equal((1600, 900, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal(2, Stored("ResolutionIdx"));
        Assert.Equal(1, Stored("FullScreenEn"));
    }

    [Fact]
    public void EachResolutionIndexGivesItsSizeAndAnUnknownOneFallsBackToWindowed1280x720()
    {
        Play.Start();
        Play.Do("toggle Resolution/Toggle on");
        // Traced with the toggle on, index 1 gives 1920×1080, 3 gives 1024×576 and 0 gives
        // 1280×720, all full screen. Index 4 falls back to 1280×720 windowed even though the
        // toggle is on.
        foreach (var (idx, w, h, full) in new[] { (1, 1920, 1080, true), (3, 1024, 576, true), (0, 1280, 720, true), (4, 1280, 720, false) })
        {
            Play.Do("pick Resolution/Dropdown " + idx);
            Assert.Equal((w, h, full), (Screen.width, Screen.height, Screen.fullScreen));
        }
    }

    [Fact]
    public void SettingsComeBackAfterTheGameRestarts()
    {
        Play.Start();
        Play.Do("slide SliderBtnVol 3", "slide SliderTextNormal 30", "pick Resolution/Dropdown 2", "toggle Resolution/Toggle on");
        // The screen is reset, and then Program.Start is called without Play.Start, so the same
        // folder and PlayerPrefs are kept. Everything checked below must come back from storage.
        Screen.SetResolution(0, 0, false);
        Program.Start();
        Assert.Equal(3, Play.Get<Slider>("SliderBtnVol").value);
        Assert.Equal("(0.3)", Label("SliderBtnVol"));
        Assert.Equal(0.3f, Play.Get<AudioSource>("SEBtn").volume);
        // Only the button volume was changed, so the BGM source must still be at the default 0.5.
        Assert.Equal(0.5f, Play.Get<AudioSource>("SEBGM").volume);
        Assert.Equal("(30字/s)", Label("SliderTextNormal"));
        Assert.Equal(30, Play.Get<TypeWriterEffect>("PanelDial").TypeSpeed());
        Assert.Equal(2, Play.Get<Dropdown>("Resolution/Dropdown").value);
        Assert.True(Play.Get<Toggle>("Resolution/Toggle").isOn);
        Assert.Equal((1600, 900, true), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void MenuButtonLightsUpUnderThePointerAndMenuButtonsClickWithASound()
    {
        Play.Start();
        var menu = Play.Get<Image>("BtnMenu");
        var se = Play.Get<AudioSource>("SEBtn");
        // Hovering Zone swaps the menu button to its _en sprite, and a hover with no target swaps
        // it back.
        Play.Do("hover Zone");
        Assert.Equal("UI_btn_menu_en", menu.sprite.name);
        Play.Do("hover");
        Assert.Equal("UI_btn_menu", menu.sprite.name);
        // BtnNext plays nothing on SEBtn, while the menu and setting buttons play the buydiamond
        // clip. Stopping the source in between makes the second isPlaying check prove a new play.
        Play.Do("click BtnNext");
        Assert.False(se.isPlaying);
        Play.Do("click BtnMenu");
        Assert.True(se.isPlaying);
        Assert.Equal("UI_buydiamond", se.clip.name);
        se.Stop();
        Play.Do("wait 1", "click BtnSetting");
        Assert.True(se.isPlaying);
        Assert.Equal("UI_buydiamond", se.clip.name);
    }

    [Fact]
    public void SideAndTipPanelsOpenFromTheirButtonsAndCloseOnAClickOutsideOnly()
    {
        Play.Start();
        Transform side = Program.Find("SidePanel").transform;
        // The side panel starts hidden at scale 0. After 0.02 s it is part-way along its slide
        // between x 790 and 490.
        Assert.Equal(new Vector3(0, 0, 0), side.localScale);
        Play.Do("click BtnSide", "wait 0.02");
        Assert.InRange(side.localPosition.x, 490.5f, 789.5f);
        // A click on the panel itself leaves it open at x 490 and scale 1. Only a click on
        // BackGround slides it back to 790 and scale 0.
        Play.Do("wait 2", "click SidePanel", "wait 1");
        Assert.Equal(new Vector3(490, 0, 0), side.localPosition);
        Assert.Equal(new Vector3(1, 1, 1), side.localScale);
        Play.Do("click BackGround", "wait 2");
        Assert.Equal(new Vector3(790, 0, 0), side.localPosition);
        Assert.Equal(new Vector3(0, 0, 0), side.localScale);

        var tip = new[] { Play.Get<Image>("TipPanel"), Play.Get<Image>("TipImage") };
        Assert.All(tip, i => Assert.Equal(0, i.alpha));
        // Both tip images fade together from alpha 0, and 0.06 s in the panel is between 0.05 and
        // 0.95. A click on TipImage keeps them at 1, and a background click fades them out and
        // leaves the panel at scale (1, 0, 0).
        Play.Do("click BtnTip", "wait 0.06");
        Assert.InRange(tip[0].alpha, 0.05f, 0.95f);
        Play.Do("wait 1", "click TipImage", "wait 1");
        Assert.All(tip, i => Assert.Equal(1, i.alpha));
        Play.Do("click BackGround", "wait 1");
        Assert.All(tip, i => Assert.Equal(0, i.alpha));
        Assert.Equal(new Vector3(1, 0, 0), tip[0].transform.localScale);
    }

    [Fact]
    public void TitleShowsLoadingFramesInTurnLoopsItsSilentMovieAndSwingsTheCamera()
    {
        Play.Start();
        var loading = Play.Get<Renderer>("LoadingAnime");
        var shown = new List<string>();
        // Samples the loading texture name every 0.02 s for 60 steps, then merges repeated names
        // into runs of step counts.
        for (int i = 0; i < 60; i++)
        {
            Play.Do("wait 0.02");
            shown.Add(loading.material.mainTexture.name);
        }
        var runs = new List<(string name, int steps)>();
        foreach (string name in shown)
        {
            if (runs.Count > 0 && runs[^1].name == name) runs[^1] = (name, runs[^1].steps + 1);
            else runs.Add((name, 1));
        }
        // The first and last runs are dropped because sampling may have begun or ended part-way
        // through them.
        runs = runs.Skip(1).Take(runs.Count - 2).ToList();
        Assert.True(runs.Count >= 10);
        for (int i = 0; i < runs.Count; i++)
        {
            // Each whole run lasts 4 steps, except loading_03, which lasts 5.
            Assert.Equal(runs[i].name == "loading_03" ? 5 : 4, runs[i].steps);
            // Checks the frame order. For example, the last character of loading_02 gives 2, (2 +
            // 1) % 4 = 3, so loading_03 must follow, and loading_03 wraps to loading_00.
            if (i > 0) Assert.Equal("loading_0" + (runs[i - 1].name[^1] - '0' + 1) % 4, runs[i].name);
        }

        var movie = Assert.IsType<MovieTexture>(Play.Get<Renderer>("TitleEffMov").material.mainTexture);
        Assert.Equal("title", movie.name);
        Assert.True(movie.isPlaying);
        Assert.True(movie.loop);
        // The title movie loops while its AudioSource stays silent.
        Assert.False(Play.Get<AudioSource>("TitleEffMov").isPlaying);

        AssertSwingsAroundTheOrigin(300);
    }

    [Fact]
    public void TitleCameraKeepsSwingingAroundItsPlaceAfterTheTwentySecondRestart()
    {
        Play.Start();
        // The 14 s wait plus 500 steps of 0.02 s covers the time from 14 s to 24 s, so the checks
        // straddle the 20 s mark.
        Play.Do("wait 14");
        AssertSwingsAroundTheOrigin(500);
    }

    /// <summary>
    /// At every 0.02 s step the title camera must have moved, must stay within 0.1 (with a small
    /// tolerance) of the origin in x and y, and must keep z at 0.
    /// </summary>
    static void AssertSwingsAroundTheOrigin(int steps)
    {
        Transform camera = Program.Find("TitleCamera").transform;
        Vector3 last = camera.localPosition;
        for (int i = 0; i < steps; i++)
        {
            Play.Do("wait 0.02");
            Vector3 now = camera.localPosition;
            Assert.NotEqual(last, now);
            Assert.InRange(Math.Sqrt(now.x * now.x + now.y * now.y), 0, 0.1001);
            Assert.Equal(0, now.z);
            last = now;
        }
    }

    [Fact]
    public void SamplePersonTableHoldsFourRowsFindsRobertoAndAddsJohnny()
    {
        Play.Start();
        var ds = new DataService(DataBasePathDefine.DATA_BASE_NAME);
        // CreateDB rebuilds the sample table with its four rows in order. A name search returns
        // one row, and the extra row is absent until CreatePerson adds it with id 5. A second
        // CreateDB brings the table back to four rows without it.
        ds.CreateDB();
        Assert.Equal(new[] { "Tom", "Fred", "John", "Roberto" }, ds.GetPersons().Select(p => p.Name));
        Assert.Equal("Valdemar", Assert.Single(ds.GetPersonsNamedRoberto()).Surname);
        Assert.Null(ds.GetJohnny());
        Person johnny = ds.CreatePerson();
        Assert.Equal(5, johnny.Id);
        Assert.Equal(5, ds.GetJohnny().Id);
        ds.CreateDB();
        Assert.Equal(4, ds.GetPersons().Count());
        Assert.Null(ds.GetJohnny());
    }

    [Fact]
    public void ResetsLeaveOnlyTheProgressRowAndTheDefaultSettingsAndAnUnknownSettingThrows()
    {
        Play.Start();
        var ds = new DataService(DataBasePathDefine.DATA_BASE_NAME);
        // Save rows, achieved info and two settings are changed before both resets, so the checks
        // that follow prove the resets undo them.
        ds.CreateSaveInfo(3);
        ds.CreateSaveInfo(5);
        ds.CreateAchievedInfo(5);
        ds.UpdateSysInfo("SliderBGMVol", 9);
        ds.UpdateSysInfo("ResolutionIdx", 2);
        ds.ResetSaveDB();
        ds.ResetSysDB();
        // After ResetSaveDB the save count is 1 while the save list is empty. Achieved info
        // returns to 0 with DateTime.MinValue as its time stamp.
        Assert.Equal(1, ds.GetSaveNum());
        Assert.Empty(ds.GetSaveInfo());
        Assert.Equal(0, ds.GetAchievedInfo().AchievedNo);
        Assert.Equal(DateTime.MinValue, ds.GetAchievedInfo().TimeStamp);
        // The defaults that ResetSysDB restores: each volume 5, both text speeds 15, resolution
        // index 0 and full screen 0.
        var defaults = new Dictionary<string, int> { ["SliderBtnVol"] = 5, ["SliderBGMVol"] = 5, ["SliderEffVol"] = 5,
            ["SliderTextNormal"] = 15, ["SliderTextAuto"] = 15, ["ResolutionIdx"] = 0, ["FullScreenEn"] = 0 };
        foreach (var d in defaults) Assert.Equal(d.Value, ds.GetSysInfo(d.Key));
        // A key with no settings row throws NullReferenceException on both read and update.
        Assert.Throws<NullReferenceException>(() => ds.GetSysInfo("Volume"));
        Assert.Throws<NullReferenceException>(() => ds.UpdateSysInfo("Volume", 1));
    }

    [Fact]
    public void CGGridPutsFourSavesToARowAndSizesForTheNewButtonsOnly()
    {
        Play.Start();
        // Five add-save clicks give the grid five children.
        Play.Do("click BtnAddSave", "click BtnAddSave", "click BtnAddSave", "click BtnAddSave", "click BtnAddSave");
        var grid = Play.Get<GridCtrl>("SaveGrid");
        var rect = (RectTransform)grid.transform;
        List<SaveInfo> saves = Play.Get<UserIOLink>("DataBase").GetSaveInfo();
        Assert.Equal(5, grid.transform.childCount);
        grid.SetCGGridData(saves);
        // The width fits four cells per row: 4 × 600 + 3 gaps × 10 + 20 = 2450. Five saves need
        // two rows: 2 × 60 + 10 + 20 = 150.
        Assert.Equal(new Vector2(4 * 600 + 3 * 10 + 20, 2 * 60 + 10 + 20), rect.sizeDelta);
        Play.Do("wait 0.02");
        Assert.Equal(5, grid.transform.childCount);
        // After a frame the fifth button is named SaveBtn_5, and its text begins with the save
        // number followed by 0.
        Assert.Equal("SaveBtn_5", grid.transform.GetChild(4).name);
        Assert.StartsWith("5 0 ", grid.transform.GetChild(4).GetComponentInChildren<Text>().text);
        grid.SetCGGridData(saves.Take(4).ToList());
        // Four saves fit in one row, so the height falls to 60 + 20 = 80. After a frame the grid
        // is down to four children.
        Assert.Equal(new Vector2(4 * 600 + 3 * 10 + 20, 60 + 20), rect.sizeDelta);
        Play.Do("wait 0.02");
        Assert.Equal(4, grid.transform.childCount);
    }
}
