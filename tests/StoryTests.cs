/*
 * Plays the story with Play commands and checks the speaker, dialogue, continue arrow, cut number
 * and the StateLine text of scene objects. Cuts run from 0 to 13. ResumeAt jumps to a cut through
 * the DataTransfer on DataBase and then waits for that cut to stage. Shows checks pairs of an
 * object path and a substring of that object's state line. The Starts and Ends tables give, for
 * each cut, the state expected right after its click and again six seconds later.
 * EachCutStagesTheLayersItsDirectorRowsChange walks the cuts in order.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    static string Name => Play.Get<Text>("PanelName").text;
    static string Dial => Play.Get<Text>("PanelDial").text;
    /// <summary>
    /// Alpha of the arrow under the dialogue. It is near 0 while a line types and 1 once the line
    /// is out.
    /// </summary>
    static float Arrow => Play.Get<Image>("UIArrowForDial").alpha;

    /// <summary>
    /// Sets the cut number for transfer, then waits so the resumed cut can load and finish staging
    /// before anything is checked.
    /// </summary>
    static void ResumeAt(int cut, float seconds)
    {
        Play.Get<DataTransfer>("DataBase").SetCutNoForTransfer(cut);
        Play.Do("wait " + seconds);
    }

    /// <summary>
    /// Arguments alternate between an object path and text its state line must contain, so each
    /// pair is one check.
    /// </summary>
    static void Shows(params string[] pathThenText)
    {
        for (int i = 0; i < pathThenText.Length; i += 2) Assert.Contains(pathThenText[i + 1], Play.Line(pathThenText[i]));
    }

    [Fact]
    public void NextAdvancesOneCutOnlyOnceTheLineIsOutAndAClickWhileTypingHurriesIt()
    {
        Play.Start();
        Play.Do("click BtnNext", "wait 0.5");
        Assert.Equal("seni", Name);
        int typed = Dial.Length;
        // A click while the line is still typing keeps the same speaker but hurries it. At least
        // 12 more characters appear within 0.2 s, with 30 as the upper bound.
        Play.Do("click BtnNext", "wait 0.2");
        Assert.Equal("seni", Name);
        Assert.InRange(Dial.Length, typed + 12, 30);
        // Once the line is fully out, a click advances to the next speaker.
        Play.Do("wait 1", "click BtnNext");
        Assert.Equal("mori", Name);
    }

    [Fact]
    public void LineTypesAtTheSetSpeedPausesAfterAnInnerBreakAndReturnHurriesIt()
    {
        Play.Start();
        // At 30 characters per second, one second gives 28 to 30 characters. The arrow stays
        // hidden while typing.
        Play.Do("slide SliderTextNormal 30", "click BtnNext", "wait 4", "click BtnNext", "wait 1");
        Assert.InRange(Dial.Length, 28, 30);
        Assert.InRange(Arrow, 0, 0.01f);
        Play.Do("wait 0.3");
        // The first sentence, 36 characters with its break, is out after 0.3 s more. It is still
        // 36 after another 0.2 s, which shows the pause after an inner break.
        Assert.Equal("It's only me, Mori, back from town.\n", Dial);
        Play.Do("wait 0.2");
        Assert.Equal(36, Dial.Length);
        Play.Do("wait 0.2");
        int typed = Dial.Length;
        // A 0.02 s press of Return makes 14 to 20 characters appear in 0.2 s, against about 6 at
        // the set speed.
        Play.Do("hold Return 0.02", "wait 0.2");
        Assert.InRange(Dial.Length - typed, 14, 20);
        Play.Do("wait 1");
        Assert.Equal("It's only me, Mori, back from town.\nI found a strange box at the market.\n", Dial);
        Assert.Equal(1, Arrow);
        // Restarting the writer on a line with no break types 4 to 8 characters in 0.2 s, near 30
        // × 0.2 = 6, with no pause.
        Play.Get<Text>("PanelDial").text = "A line that has no break";
        Play.Get<TypeWriterEffect>("PanelDial").OnStart();
        Play.Do("wait 0.2");
        Assert.InRange(Dial.Length, 4, 8);
    }

    [Fact]
    public void NextAtTheLastCutStaysThere()
    {
        Play.Start();
        ResumeAt(13, 5);
        // Next at cut 13 leaves the cut number at 13 and keeps that cut's speaker and line.
        Play.Do("click BtnNext", "wait 5");
        Assert.Equal(13, Play.Get<DataLink>("DataBase").GetCutNo());
        Assert.Equal("seni", Name);
        Assert.Equal("Then let's write the next one together.\n", Dial);
    }

    [Fact]
    public void ProgressKeepsTheFurthestCutReached()
    {
        Play.Start();
        ResumeAt(5, 7);
        Play.Do("click BtnNext");
        // Advancing from cut 5 records 6 as the furthest cut. Going back to cut 1 and advancing to
        // cut 2 must not lower it.
        Assert.Equal(6, Play.Get<UserIOLink>("DataBase").GetAchievedInfo());
        ResumeAt(1, 5);
        Play.Do("click BtnNext");
        Assert.Equal("mori", Name);
        Assert.Equal(6, Play.Get<UserIOLink>("DataBase").GetAchievedInfo());
    }

    [Fact]
    public void HeldCtrlAdvancesEveryPointThreeSecondsOnceTheLineIsOutAtSkipSpeed()
    {
        Play.Start();
        // Holding Ctrl for 0.26 s leaves the opening line in place. In the 0.5 s after that, the
        // story advances and the new line is 20 to 30 characters along.
        Play.Do("hold LeftControl 0.26");
        Assert.Equal("It was a quiet afternoon in the old house.\n", Dial);
        Play.Do("hold LeftControl 0.1", "hold LeftControl 0.4");
        Assert.Equal("seni", Name);
        Assert.InRange(Dial.Length, 20, 30);
        // Holding on in 0.02 s steps reaches the line starting with Dust, with a cap of 300 steps.
        // 0.2 s later the background shade already sits at cut 3's end pose, so skipping also runs
        // the effects through quickly.
        for (int i = 0; i < 300 && !Dial.StartsWith("Dust"); i++) Play.Do("hold LeftControl 0.02");
        Play.Do("hold LeftControl 0.2");
        Shows("EffBgShade", "pos (20, 0, 0) scale (1, 1, 0) | Image alpha 0.6 ");
    }

    [Fact]
    public void AutoButtonTogglesAutoAdvanceAndSwapsPlayAndPause()
    {
        Play.Start();
        // Turning auto on swaps the button to the pause sprites. The story then advances on its
        // own after 0.6 s, and again within the next 4 s.
        Play.Do("click BtnAuto");
        Shows("BtnAuto", "sprite UI_btn_pause | Button highlight UI_btn_pause_en");
        Play.Do("wait 0.6");
        Assert.Equal("seni", Name);
        Play.Do("wait 4");
        Assert.Equal("mori", Name);
        // Turning auto off restores the play sprites, and the cut then holds through 10 s of
        // waiting.
        Play.Do("click BtnAuto");
        Shows("BtnAuto", "sprite UI_btn_play | Button highlight UI_btn_play_en");
        int cut = Play.Get<DataLink>("DataBase").GetCutNo();
        Play.Do("wait 10");
        Assert.Equal(cut, Play.Get<DataLink>("DataBase").GetCutNo());
    }

    /// <summary>
    /// Indexed by cut number. Entry 0 is null because the walk starts at cut 1. Each row holds path
    /// and substring pairs that must show right after that cut's click.
    /// </summary>
    static readonly string[][] Starts = {
        null,
        new[] { "L2D_seni", "pos (-3, -1, -0) scale (1, 1, 1) | Live2D shown motion idle expression f01 suit L2D_seni/0", "SEEff", "se_door playing vol" },
        new[] { "EffMov", "eff_sparkle playing loop | AudioSource eff_sparkle stopped", "SEEff", "se_door stopped",
            "L2D_mori", "pos (3, -1, -0) scale (1, 1, 1) | Live2D shown motion idle expression f02 suit L2D_mori/1" },
        new[] { "EffBgShade", "pos (0, 0, 0) scale (1, 1, 0) | Image alpha 0.04 color (1, 1, 1, 1) sprite shade_dusk", "EffDust", "playing" },
        new[] { "EffFgShade", "alpha 0.067 color (1, 1, 1, 1) sprite fg_window", "EffMov", "eff_sparkle stopped",
            "L2D_liya", "pos (0, -2, -0) scale (1, 1, 1) | Live2D shown motion idle expression f03 suit L2D_liya/0" },
        new[] { "EffCG", "pos (0, -30, 0) scale (1, 1, 0) | Image alpha 1 color (1, 1, 1, 1) sprite cg_letter", "Main Camera", "pos (0, 0, -10) scale (1, 1, 1) | Camera size 5" },
        new[] { "EffCG", "alpha 0 color", "EffFgShade", "alpha 0 color" },
        new[] { "BackGround", "pos (0, 0, 0) scale (1, 1, 0) | Image alpha 1 color (1, 1, 1, 1) sprite bg_street", "EffDust", "stopped", "EffRain", "playing", "L2D_seni", "hidden" },
        new[] { "Main Camera", "pos (0, 0, -10) scale (1, 1, 1) | Camera size 5", "Main Camera/Camera", "size 5", "EffBgShade", "alpha 0 color", "L2D_mori", "hidden",
            "L2D_ciny", "pos (-1, -1, -0) scale (1, 1, 1) | Live2D shown motion idle expression f04 suit L2D_ciny/1" },
        new[] { "EffSnow", "playing", "EffRain", "stopped" },
        new[] { "EffFgShade", "alpha 0.067 color (0, 0, 0, 1)", "SEBGM", "bgm_calm stopped", "L2D_liya", "hidden" },
        new[] { "EffFgShade", "alpha 0 color", "FullScreenMov", "scale (128, 0, 72) | Renderer op_memory playing | AudioSource op_memory playing" },
        new[] { "FullScreenMov", "scale (0, 0, 0) | Renderer op_memory stopped | AudioSource op_memory stopped", "EffSnow", "stopped", "L2D_ciny", "hidden" },
        new[] { "PanelName", "\"seni\"" },
    };

    /// <summary>
    /// State each cut must reach after six seconds. The empty rows are cuts with no end check.
    /// </summary>
    static readonly string[][] Ends = {
        null,
        new[] { "L2D_seni", "pos (-2, -1, -60) scale (1.1, 1, 1.1) | Live2D shown" },
        new[] { "L2D_mori", "pos (2, -1, -60) scale (1.1, 1, 1.1) | Live2D shown" },
        new[] { "EffBgShade", "pos (20, 0, 0) scale (1, 1, 0) | Image alpha 0.6 " },
        new[] { "EffFgShade", "alpha 1 color (1, 1, 1, 1) sprite fg_window", "L2D_liya", "pos (0, -1, -60) scale (1.1, 1, 1.1)" },
        new[] { "EffCG", "pos (0, 0, 0) scale (1.05, 1.05, 0) | Image alpha 1 ", "Main Camera", "pos (1, 0.5, -10) scale (1, 1, 1) | Camera size 4", "Main Camera/Camera", "size 4" },
        new[] { "EffCG", "alpha 0 color" },
        new[] { "BackGround", "pos (0, 0, 0) scale (1, 1, 0)" },
        new[] { "L2D_ciny", "pos (1, -1, -60) scale (1.1, 1, 1.1) | Live2D shown" },
        new string[0],
        new[] { "EffFgShade", "alpha 1 color (0, 0, 0, 1)", "Main Camera", "pos (0, 0, -10)" },
        new[] { "Main Camera", "pos (0, 0, -10)" },
        new[] { "EffSnow", "stopped", "EffDust", "stopped", "EffRain", "stopped" },
        new string[0],
    };

    [Fact]
    public void EachCutStagesTheLayersItsDirectorRowsChange()
    {
        Play.Start();
        Transform camera = Play.Get<Transform>("Main Camera");
        for (int cut = 1; cut <= 13; cut++)
        {
            Play.Do("click BtnNext");
            Shows(Starts[cut]);
            // Cut 10 shakes the camera. 0.1 s in, its x-y offset is above 0 and at most 0.3, and
            // Ends[10] shows it back at (0, 0, -10).
            if (cut == 10)
            {
                Play.Do("wait 0.1");
                Vector3 p = camera.localPosition;
                Assert.InRange(System.Math.Sqrt(p.x * p.x + p.y * p.y), 0.0001, 0.3);
            }
            Play.Do("wait 6");
            Shows(Ends[cut]);
        }
    }

    [Fact]
    public void CgAndCameraEaseThroughInBetweenPosesWithTheChildCameraFollowing()
    {
        Play.Start();
        ResumeAt(4, 5);
        Play.Do("click BtnNext");
        Transform cg = Play.Get<Transform>("EffCG");
        Camera camera = Play.Get<Camera>("Main Camera"), child = Play.Get<Camera>("Main Camera/Camera");
        float y = -30, size = 5, x = 0;
        // From cut 4 into cut 5, each 0.02 s step must move strictly further. The CG rises from y
        // -30 toward 0, the camera size falls from 5 toward 4 and the camera x grows toward 1, all
        // without reaching the end. The child camera's size equals the main camera's size at every
        // step.
        for (int i = 0; i < 5; i++)
        {
            Play.Do("wait 0.02");
            Assert.InRange(cg.localPosition.y, y + 0.01f, -0.01f);
            Assert.InRange(camera.orthographicSize, 4.01f, size - 0.001f);
            Assert.InRange(camera.transform.localPosition.x, x + 0.001f, 0.99f);
            Assert.Equal(camera.orthographicSize, child.orthographicSize);
            y = cg.localPosition.y; size = camera.orthographicSize; x = camera.transform.localPosition.x;
        }
    }

    [Fact]
    public void AStillPoseStopsTheMoveTheModelWasMaking()
    {
        Play.Start();
        Play.Do("click BtnNext", "wait 0.1");
        // A pose whose start and end are both (-3, -1) at scale 1 is given to the model while cut
        // 1's move toward (-2, -1, -60) at scale 1.1 is still under way.
        var still = new directorL2D { name = "seni", isVisible = true, startPosX = -3, startPosY = -1, endPosX = -3, endPosY = -1,
            startScaleX = 1, startScaleY = 1, endScaleX = 1, endScaleY = 1, mtn = "", exp = "", suit = "" };
        Play.Get<L2DModelCtrl>("L2DinCut").ModelCtrlMain(still, 1);
        Play.Do("wait 3");
        // Three seconds later the model still sits at the still pose, so the new pose replaced the
        // earlier move.
        Shows("L2D_seni", "pos (-3, -1, -0) scale (1, 1, 1) | Live2D shown");
    }

    [Fact]
    public void EscapeStopsTheFullScreenMovie()
    {
        Play.Start();
        ResumeAt(10, 5);
        Play.Do("click BtnNext");
        Shows("FullScreenMov", "Renderer op_memory playing");
        // Escape shrinks the full-screen movie of cut 11 to scale 0 and stops both its video and
        // its audio.
        Play.Do("hold Escape 0.02");
        Shows("FullScreenMov", "scale (0, 0, 0) | Renderer op_memory stopped | AudioSource op_memory stopped");
    }

    [Fact]
    public void ResumingAtACutShowsItsLineAndEveryLayerAsTheLastCommandsLeftIt()
    {
        Play.Start();
        // Resuming straight at cut 5 stages each layer from its last row at or before the cut. For
        // example, the background keeps an earlier cut's offset, and the model that first appears
        // at cut 8 is still hidden.
        ResumeAt(5, 7);
        Assert.Equal("mori", Name);
        Assert.Equal("Inside the box was an old letter.\nIt has all four of our names on it.\n", Dial);
        Shows("BackGround", "pos (-40, 0, 0) scale (1.1, 1.1, 0) | Image alpha 1 color (1, 1, 1, 1) sprite bg_room",
            "EffBgShade", "pos (20, 0, 0) scale (1, 1, 0) | Image alpha 0.6 color (1, 1, 1, 1) sprite shade_dusk",
            "EffFgShade", "alpha 1 color (1, 1, 1, 1) sprite fg_window",
            "EffCG", "pos (0, 0, 0) scale (1.05, 1.05, 0) | Image alpha 1 color (1, 1, 1, 1) sprite cg_letter",
            "EffDust", "playing", "SEBGM", "bgm_calm playing loop", "SEEff", "none stopped",
            "Main Camera", "pos (1, 0.5, -10) scale (1, 1, 1) | Camera size 4",
            "L2D_seni", "pos (-2, -1, -60) scale (1.1, 1, 1.1) | Live2D shown motion idle expression f01 suit L2D_seni/0",
            "L2D_mori", "pos (2, -1, -60) scale (1.1, 1, 1.1) | Live2D shown motion idle expression f02 suit L2D_mori/1",
            "L2D_liya", "pos (0, -1, -60) scale (1.1, 1, 1.1) | Live2D shown motion idle expression f03 suit L2D_liya/0",
            "L2D_ciny", "Live2D hidden");
    }

    [Fact]
    public void CutNumberStaysWithinTheStory()
    {
        Play.Start();
        var link = Play.Get<DataLink>("DataBase");
        // Both setters clamp to the range 0 to 13: -4 becomes 0, 40 becomes 13, 13 + 1 stays 13,
        // 13 - 1 gives 12, and 12 - 20 becomes 0.
        Assert.Equal(0, link.SetCutNo(-4));
        Assert.Equal(13, link.SetCutNo(13));
        Assert.Equal(13, link.SetCutNo(40));
        Assert.Equal(13, link.CutNoAdd(1));
        Assert.Equal(12, link.CutNoAdd(-1));
        Assert.Equal(0, link.CutNoAdd(-20));
    }

    [Fact]
    public void LastLookupTakesTheLastRowAtOrBeforeTheCut()
    {
        Play.Start();
        var ds = new DataService(DataBasePathDefine.DATA_BASE_NAME);
        // Each GetLastCut lookup returns the row with the highest id at or below the cut. The
        // background row at cut 6 is row 0, at cut 7 it is row 7 with bg_street, and at cut 13 it
        // is still row 7.
        Assert.Equal(0, ds.GetLastCutBackGround(6).id);
        Assert.Equal("bg_street", ds.GetLastCutBackGround(7).image);
        Assert.Equal(7, ds.GetLastCutBackGround(13).id);
        Assert.Equal(6, ds.GetLastCutEffFGShade(9).id);
        Assert.Equal(4, ds.GetLastCutL2Dliya(9).id);
        Assert.Equal("snow", ds.GetLastCutEffParticle(11).particleType);
    }
}
