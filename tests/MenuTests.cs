/*
 * Drives the game from a fresh start through Play's text commands and checks the dialogue log's
 * paging, the menu and its sub-panels, the save list, resuming at the furthest cut and the reset.
 * State is read back by object path: a panel's localScale tells open from shut, a BoxCollider2D's
 * enabled flag whether it takes clicks, and PanelDial's text the current line. The log's paging
 * maths is also called directly on DataLink and, by reflection, on UIDialogLogBtnCtrl.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// A panel's scale when open and when shut; shut keeps x at 1 and flattens y and z to 0.
    /// </summary>
    static readonly Vector3 Open = new Vector3(1, 1, 1), Shut = new Vector3(1, 0, 0);

    /// <summary>
    /// Each cut is one click on BtnNext followed by a wait 8 command.
    /// </summary>
    static void Next(int cuts) { for (int i = 0; i < cuts; i++) Play.Do("click BtnNext", "wait 8"); }

    static string Dial() { return Play.Get<Text>("PanelDial").text; }

    static Vector3 Scale(string path) { return Program.Find(path).transform.localScale; }

    static bool Collider(string path) { return Play.Get<BoxCollider2D>(path).enabled; }

    /// <summary>
    /// The log entry for a spoken line: the name in angle brackets inside a colour tag, four
    /// spaces, the line and a newline; narration entries are the bare line.
    /// </summary>
    static string Said(string name, string line) { return "<color=#A84A02FF>< " + name + " ></color>    " + line + "\n"; }

    static string[] Rows() { return Array.ConvertAll(Play.Get<GridCtrl>("SaveGrid").GetComponentsInChildren<UISavBtnCtrl>(), r => r.name); }

    static string Label(string row) { return Program.Find(row).GetComponentInChildren<Text>().text; }

    static void OpenSaves() { Play.Do("click BtnMenu", "wait 1", "click BtnSave", "wait 1"); }

    static void CloseSaves() { Play.Do("click BtnSaveClose", "wait 1", "click BtnMenuClose", "wait 1"); }

    [Fact]
    public void LogOpensOnTheNewestPageAndPagesBackAndForthWithinItsEnds()
    {
        Play.Start();
        // Ten cuts on gives cut 10, so the log holds cuts 0 to 10; at five a page counted back
        // from the newest, that is pages of 5, 5 and 1.
        Next(10);
        Assert.Equal("Then every street lamp went dark at once.\n", Dial());
        Assert.Equal(new Vector3(0, 0, 0), Scale("UIDialogLog"));
        string log = null, page = null;
        bool up = false, down = false;
        Action<string> act = command =>
        {
            Play.Do(command);
            log = Play.Get<Text>("PanelDialogLog").text;
            page = Play.Get<Text>("TextPageNoDisplay").text;
            up = Play.Get<Button>("BtnPageUp").interactable;
            down = Play.Get<Button>("BtnPageDown").interactable;
        };
        string newest = Said("seni", "Who could have known all of us back then?") + "They hurried out into the rainy street.\n"
            + Said("ciny", "Wait for me! I read the letter too!") + Said("liya", "Rain turning to snow in spring?This town is full of surprises.")
            + "Then every street lamp went dark at once.\n";
        string middle = Said("seni", "Did you hear that? Someone knocked.") + Said("mori", "It's only me, Mori, back from town.I found a strange box at the market.")
            + "Dust drifted in the orange light of dusk.\n" + Said("liya", "Look, the window is glowing by itself!")
            + Said("mori", "Inside the box was an old letter.It has all four of our names on it.");
        string oldest = "It was a quiet afternoon in the old house.\n";

        act("click BtnLog");
        Assert.Equal(Open, Scale("UIDialogLog"));
        // Opens on the newest page, with only paging up allowed.
        Assert.Equal((newest, "3/3", true, false), (log, page, up, down));
        act("click BtnPageDown");
        Assert.Equal((newest, "3/3"), (log, page));
        act("click BtnPageUp");
        Assert.Equal((middle, "2/3", true, true), (log, page, up, down));
        act("click BtnPageUp");
        Assert.Equal((oldest, "1/3", false, true), (log, page, up, down));
        act("click BtnPageUp");
        Assert.Equal((oldest, "1/3"), (log, page));
        act("click BtnPageDown");
        Assert.Equal((middle, "2/3", true, true), (log, page, up, down));
        act("click BtnLogClose");
        Assert.Equal(new Vector3(0, 0, 0), Scale("UIDialogLog"));
        act("click BtnLog");
        // Closing and reopening goes back to the newest page, not the last one viewed.
        Assert.Equal((newest, "3/3"), (log, page));
    }

    [Fact]
    public void LogPagesCountBackFromTheCurrentCutAndFlagWhichEndTheyReach()
    {
        Play.Start();
        var data = Play.Get<DataLink>("DataBase");
        data.SetCutNo(13);
        // Each result is first cut, last cut and a flag for the ends reached, five a page counted
        // back: with cut 13, page 0 is 9 to 13 with flag 2 (newest end), page 1 is 4 to 8 with 0,
        // page 2 is 0 to 3 with 1 (oldest end).
        Assert.Equal(new[] { 9, 13, 2 }, data.GetLogCutInfo(0, 5));
        Assert.Equal(new[] { 4, 8, 0 }, data.GetLogCutInfo(1, 5));
        Assert.Equal(new[] { 0, 3, 1 }, data.GetLogCutInfo(2, 5));
        data.SetCutNo(3);
        // With cut 3 one page holds everything, so both ends give flag 3.
        Assert.Equal(new[] { 0, 3, 3 }, data.GetLogCutInfo(0, 5));
        Assert.Equal(new[] { 3, 3, 2 }, data.GetLogCutInfo(-1, 0));
    }

    [Fact]
    public void LogPageNumberClampsAtZeroAndBackOntoTheLastPageOnOvershoot()
    {
        Play.Start();
        Play.Get<DataLink>("DataBase").SetCutNo(12);
        var log = Play.Get<UIDialogLogBtnCtrl>("UIDialogBtnCollection");
        // PageNoAdd is private, so it is reached by reflection; with cut 12 the log has pages 0 to
        // 2.
        MethodInfo add = typeof(UIDialogLogBtnCtrl).GetMethod("PageNoAdd", BindingFlags.Instance | BindingFlags.NonPublic);
        Func<int, int> pageAdd = n => (int)add.Invoke(log, new object[] { n });
        // Each call starts where the last left off: -1 from 0 stays 0, +1 gives 1, +3 overshoots
        // to 4 and falls back to 2, +1 stays 2, -5 stops at 0.
        Assert.Equal(0, pageAdd(-1));
        Assert.Equal(1, pageAdd(1));
        Assert.Equal(2, pageAdd(3));
        Assert.Equal(2, pageAdd(1));
        Assert.Equal(0, pageAdd(-5));
    }

    [Fact]
    public void MenuZoomsOpenAndClosesOnItsButtonOrAClickOutsideAndHoldsUnderItsPanels()
    {
        Play.Start();
        Assert.Equal(Shut, Scale("MenuPanel"));
        Play.Do("click BtnMenu", "wait 1");
        Assert.Equal(Open, Scale("MenuPanel"));
        Assert.True(Collider("MenuPanel"));
        // Hovering nothing and then clicking, a click outside the menu, shuts it.
        Play.Do("hover", "mouse", "wait 1");
        Assert.Equal(Shut, Scale("MenuPanel"));
        Play.Do("click BtnMenu", "wait 1", "click BtnMenuClose", "wait 1");
        Assert.Equal(Shut, Scale("MenuPanel"));
        foreach (var (panel, open, close) in new[] { ("SavePanel", "BtnSave", "BtnSaveClose"),
            ("SettingPanel", "BtnSetting", "BtnSettingClose"), ("ResetConfirmPanel", "BtnReset", "BtnResetNo") })
        {
            Play.Do("click BtnMenu", "wait 1", "click " + open, "wait 1");
            // With a sub-panel open the menu stays open but its collider is off, so only the
            // sub-panel takes clicks.
            Assert.Equal((Open, Open, true, false), (Scale(panel), Scale("MenuPanel"), Collider(panel), Collider("MenuPanel")));
            Play.Do("click " + panel, "wait 1");
            Assert.Equal((Open, Open), (Scale(panel), Scale("MenuPanel")));
            Play.Do("click " + close, "wait 1");
            // Its close button shuts only the sub-panel and turns the menu's collider back on, so
            // a click outside shuts the menu again.
            Assert.Equal((Shut, Open, true), (Scale(panel), Scale("MenuPanel"), Collider("MenuPanel")));
            Play.Do("hover", "mouse", "wait 1");
            Assert.Equal(Shut, Scale("MenuPanel"));
        }
    }

    [Fact]
    public void SavesListOneRowEachThatLoadsOrDeletesItsOwnSaveAndOutlastARestart()
    {
        Play.Start();
        Next(2);
        OpenSaves();
        DateTime before = DateTime.Now.AddSeconds(-1);
        Play.Do("click BtnAddSave");
        DateTime after = DateTime.Now.AddSeconds(1);
        CloseSaves();
        Next(3);
        OpenSaves();
        // Set to 0 so the move to 1 after the new save shows: still 0 after the first 0.1 wait, 1
        // after the second.
        Play.Get<Scrollbar>("SavePanelScrollbar").value = 0;
        Play.Do("click BtnAddSave", "wait 0.1");
        Assert.Equal(0, Play.Get<Scrollbar>("SavePanelScrollbar").value);
        Play.Do("wait 0.1");
        Assert.Equal(1, Play.Get<Scrollbar>("SavePanelScrollbar").value);
        Assert.Equal(new[] { "SaveBtn_1", "SaveBtn_2" }, Rows());
        // Two rows make the grid 620 by 150; after the delete one row makes it 620 by 80, 70 less.
        Assert.Equal(new Vector2(620, 150), ((RectTransform)Program.Find("SaveGrid").transform).sizeDelta);
        string label = Label("SaveBtn_1");
        // A fixed chapter and cut prefix, then the save's time; cut 2 matches the two cuts played
        // before saving.
        Assert.StartsWith("章节1：序章 第2段 ", label);
        Assert.InRange(DateTime.Parse(label.Substring("章节1：序章 第2段 ".Length)), before, after);
        Assert.StartsWith("章节1：序章 第5段 ", Label("SaveBtn_2"));

        Play.Do("click SaveBtn_1/BtnLoad", "wait 1");
        // While open, the load confirm panel hangs under SavePanel, not under its row; after No it
        // is back under the row and shut.
        Assert.Null(Program.Find("SaveBtn_1/LoadConfirmPanel"));
        Assert.Equal(Open, Scale("SavePanel/LoadConfirmPanel"));
        Play.Do("click SavePanel/LoadConfirmPanel/BtnLoadNo", "wait 1");
        Assert.Equal((Shut, Open), (Scale("SaveBtn_1/LoadConfirmPanel"), Scale("SavePanel")));

        Play.Do("click SaveBtn_2/BtnLoad", "wait 1", "click SavePanel/LoadConfirmPanel/BtnLoadYes", "wait 8");
        // PanelDial puts the two sentences of cut 5 on separate lines, while its log entry joins
        // them.
        Assert.Equal("Inside the box was an old letter.\nIt has all four of our names on it.\n", Dial());
        Assert.Equal(Shut, Scale("SavePanel"));

        OpenSaves();
        Play.Do("click SaveBtn_2/BtnDel", "wait 1");
        Assert.Equal(Open, Scale("SavePanel/DelConfirmPanel"));
        Play.Do("click SavePanel/DelConfirmPanel/BtnDelYes", "wait 1");
        Assert.Equal(new[] { "SaveBtn_1" }, Rows());
        Assert.Equal(new Vector2(620, 80), ((RectTransform)Program.Find("SaveGrid").transform).sizeDelta);

        Program.Start();
        Assert.Equal(new[] { "SaveBtn_1" }, Rows());
        Assert.Equal(label, Label("SaveBtn_1"));
    }

    [Fact]
    public void AfterStoryResumesAtTheFurthestCutReached()
    {
        Play.Start();
        OpenSaves();
        Play.Do("click BtnAddSave");
        CloseSaves();
        Next(3);
        OpenSaves();
        Play.Do("click SaveBtn_1/BtnLoad", "wait 1", "click SavePanel/LoadConfirmPanel/BtnLoadYes", "wait 8");
        // Save 1 was made at cut 0, so loading it goes back to the first line.
        Assert.Equal("It was a quiet afternoon in the old house.\n", Dial());
        Play.Do("click BtnMenu", "wait 1", "click BtnAfterStory", "wait 8");
        // Cut 3 was the furthest reached before loading, and BtnAfterStory returns there.
        Assert.Equal("Dust drifted in the orange light of dusk.\n", Dial());
    }

    [Fact]
    public void ResetStartsOverWithoutSavesAndWithDefaultSettingsAndNoOnlyCloses()
    {
        Play.Start();
        Play.Do("slide SliderBGMVol 7");
        OpenSaves();
        Play.Do("click BtnAddSave");
        CloseSaves();
        Next(2);
        // No on the reset confirmation only shuts it: the menu, the slider, the save and the cut
        // stay as they were.
        Play.Do("click BtnMenu", "wait 1", "click BtnReset", "wait 1", "click BtnResetNo", "wait 1");
        Assert.Equal((Shut, Open), (Scale("ResetConfirmPanel"), Scale("MenuPanel")));
        Assert.Equal(7, Play.Get<Slider>("SliderBGMVol").value);
        Assert.Equal(new[] { "SaveBtn_1" }, Rows());
        Assert.StartsWith("It's only me", Dial());

        // Yes goes back to cut 0, clears the saves and sets the slider back to 5, with the BGM
        // source at volume 0.5.
        Play.Do("click BtnReset", "wait 1", "click BtnResetYes", "wait 5");
        Assert.Equal("It was a quiet afternoon in the old house.\n", Dial());
        Assert.Empty(Rows());
        Assert.Equal(5, Play.Get<Slider>("SliderBGMVol").value);
        Assert.Equal(0.5f, Play.Get<AudioSource>("SEBGM").volume);
        Next(1);
        Assert.Equal("Did you hear that? Someone knocked.\n", Dial());
    }
}
