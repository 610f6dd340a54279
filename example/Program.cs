// The host: does the Unity editor's and player's part and no more. It builds the game scene in
// code as the editor would hold it (objects, tags, components, inspector wiring), registers it for
// scene loads, starts it and feeds it a player's typed commands, printing what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main prints the whole screen once after Start, then one block of changed lines per command.
/// Start must run before Execute, because Screen and Find read the active scene that Start loads.
/// </summary>
public static class Program
{
    /// <summary>
    /// Start registers Build under this name and loads the scene by the same name, so the two must
    /// match.
    /// </summary>
    public const string SceneName = "Game";

    /// <summary>Objects that the scripts look up by tag carry their name as tag.</summary>
    static readonly HashSet<string> tags = new HashSet<string> {
        "DataBase", "BackGround", "EffBgShade", "EffCG", "EffFgShade", "EffMov", "FullScreenMov",
        "EffDust", "EffSnow", "EffRain", "SEBGM", "SEEff", "SEBtn", "L2DinCut", "L2D_seni", "L2D_mori", "L2D_liya",
        "L2D_ciny", "PanelName", "PanelDial", "UIArrowForDial", "UIDialogLog", "PanelDialogLog", "BtnPageUp",
        "BtnPageDown", "TextPageNoDisplay", "UIMenuBtnCollection", "MenuPanel", "SavePanel", "SettingPanel",
        "ResetConfirmPanel", "SaveGrid", "SavePanelScrollbar", "SaveBtn" };

    /// <summary>
    /// Each state line as last printed, keyed by path. Screen compares against it and then replaces
    /// it whole, so each diff is relative to the previous print, whether that print was full or
    /// not.
    /// </summary>
    static Dictionary<string, string> shown = new Dictionary<string, string>();

    public static void Main(string[] args)
    {
        Start();
        foreach (string line in Screen(true)) Console.WriteLine(line);
        string command;
        // Reading stops at end of input or at the word quit, with surrounding spaces ignored.
        // Blank lines still reach Execute, which returns nothing for them.
        while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
        {
            foreach (string line in Execute(command)) Console.WriteLine(line);
        }
    }

    /// <summary>Registers the scene, loads it and plays its first seconds, so the opening line is typed out.</summary>
    public static void Start()
    {
        // Build is registered under SceneName before the load asks for that name.
        PlayerLoop.Register(SceneName, Build);
        SceneManager.LoadScene(SceneName);
        PlayerLoop.Run(5);
        shown.Clear();
    }

    /// <summary>Carries out one command and returns the lines of the screen that changed.</summary>
    public static List<string> Execute(string command)
    {
        // The command is split on spaces with empty entries dropped, so "click  BtnNext" with two
        // spaces still gives two words.
        string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return new List<string>();
        GameObject target = null;
        // Every command with a second word, other than hold and wait, takes that word as a path
        // and returns early when Find gives null. For example, "slide X 0.5" with no object X
        // answers "no object X" before the switch. A one-word click or hover leaves target null.
        if (w.Length > 1 && w[0] != "hold" && w[0] != "wait" && (target = Find(w[1])) == null) return new List<string> { "no object " + w[1] };
        switch (w[0])
        {
            case "click":
                // The pointer is placed before the click is recorded, and then one frame runs so
                // scripts can react to both.
                Input.pointerTarget = target;
                Input.Click();
                PlayerLoop.Frame();
                break;
            // With no path, target is null here, so a bare hover takes the pointer off every
            // object.
            case "hover":
                Input.pointerTarget = target;
                PlayerLoop.Frame();
                break;
            // Clicks wherever the pointer already is, as left by the last click or hover.
            case "mouse":
                Input.Click();
                PlayerLoop.Frame();
                break;
            // The guard needs exactly three words and a second word that Enum.TryParse accepts as
            // a KeyCode; otherwise the default prints the usage line. The key stays down for the
            // whole run of seconds and is released afterwards.
            case "hold" when w.Length == 3 && Enum.TryParse(w[1], out KeyCode key):
                Input.PressKey(key);
                PlayerLoop.Run(Number(w[2]));
                Input.ReleaseKey(key);
                break;
            // The slide, toggle and pick cases match only with three words; with two, the default
            // lists the commands.
            case "slide" when w.Length == 3:
                target.GetComponent<Slider>().value = Number(w[2]);
                PlayerLoop.Frame();
                break;
            case "toggle" when w.Length == 3:
                // Any third word other than exactly "on" turns the toggle off.
                target.GetComponent<Toggle>().isOn = w[2] == "on";
                PlayerLoop.Frame();
                break;
            case "pick" when w.Length == 3:
                // The index is parsed as a float and truncated, so "pick Dropdown 1.9" selects
                // option 1.
                target.GetComponent<Dropdown>().value = (int)Number(w[2]);
                PlayerLoop.Frame();
                break;
            case "wait" when w.Length == 2:
                PlayerLoop.Run(Number(w[1]));
                break;
            // Prints every line, not only the changes, and runs no frame.
            case "show":
                return Screen(true);
            default:
                return new List<string> { "commands: click PATH, hover [PATH], mouse, hold KEY SECONDS, slide PATH VALUE, toggle PATH on|off, pick PATH INDEX, wait SECONDS, show, quit" };
        }
        // Every action case ends here and prints only what the command changed.
        return Screen(false);
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>Each object's state line under its path, and the window's; only what changed since the last print unless all.</summary>
    static List<string> Screen(bool all)
    {
        // Rebuilt from scratch on each call, with every object under every root keyed by its path.
        // Two objects with the same path keep only the later state line.
        var now = new Dictionary<string, string>();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
                now[Path(t)] = t.gameObject.StateLine();
        // The window is one more entry, keyed Window, so a resolution or full-screen change prints
        // as a changed line.
        now["Window"] = UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + (UnityEngine.Screen.fullScreen ? " full screen" : " windowed");
        // When all is false, a key prints only if it is new or its state line differs from the
        // last print, and paths printed last time but missing now print as "gone". When all is
        // true, every line prints and nothing is reported gone.
        var lines = now.Where(p => all || !shown.TryGetValue(p.Key, out string s) || s != p.Value).Select(p => p.Key + ": " + p.Value)
            .Concat(all ? new string[0] : shown.Keys.Where(k => !now.ContainsKey(k)).Select(k => k + ": gone")).ToList();
        // The next call compares against this print.
        shown = now;
        return lines;
    }

    /// <summary>
    /// Names are joined from the root down with slashes, e.g. Canvas/UIMenuBtnCollection/BtnMenu.
    /// </summary>
    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    /// <summary>The first object whose path ends with the given names.</summary>
    public static GameObject Find(string path)
    {
        // Matching works on whole path segments because a slash is put in front of both sides.
        // "BtnMenu" matches Canvas/UIMenuBtnCollection/BtnMenu but not a name such as XBtnMenu.
        // With several matches, such as the Text under each slider, the first in search order
        // wins, so a longer path like SliderBGMVol/Text names one of them.
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>())
            .FirstOrDefault(t => ("/" + Path(t)).EndsWith("/" + path))?.gameObject;
    }

    // ---- The scene, as the editor holds it ----

    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (tags.Contains(name)) g.tag = name;
        // A null parent leaves the object as a root of the scene.
        g.transform.SetParent(parent);
        return g;
    }

    static GameObject Panel(string name, Transform parent, float width, float height, params Type[] types)
    {
        // Every panel gets a RectTransform and an Image ahead of the extra types, which is what
        // makes the cast to RectTransform hold.
        GameObject g = Make(name, parent, new[] { typeof(RectTransform), typeof(Image) }.Concat(types).ToArray());
        ((RectTransform)g.transform).sizeDelta = new Vector2(width, height);
        return g;
    }

    /// <summary>A button whose click calls target.method, with true where the handler takes isClick.</summary>
    static GameObject Btn(string name, Transform parent, UnityEngine.Object target, string method, bool withArgument = true)
    {
        // All buttons are 160 by 40.
        GameObject g = Panel(name, parent, 160, 40, typeof(Button));
        // With the fixed argument, each click passes true to the handler. Without it, the call
        // passes on the event's own value, and a plain click has none, so the handler is looked up
        // by name with no parameters, as LoadAchieve and OpenPanel are.
        if (withArgument) g.GetComponent<Button>().onClick.AddPersistentCall(target, method, true);
        else g.GetComponent<Button>().onClick.AddPersistentCall(target, method);
        return g;
    }

    /// <summary>
    /// Sprites are looked up in Resources/image/UI by file name without extension. A missing file
    /// gives null, which the sprite field then holds.
    /// </summary>
    static Sprite UISprite(string name) { return Resources.Load("image/UI/" + name, typeof(Sprite)) as Sprite; }

    static void Build()
    {
        // One root object, tagged DataBase, carries the transfer and the data and settings link
        // components together.
        Make("DataBase", null, typeof(DataTransfer), typeof(DataLink), typeof(UserIOLink), typeof(SysSettingLink));

        GameObject mainCamera = Make("Main Camera", null, typeof(Camera), typeof(CameraMoveCtrl), typeof(CameraShakeCtrl));
        // The tag is set by hand because "Main Camera" is not in tags; Camera.main finds the
        // camera by this tag.
        mainCamera.tag = "MainCamera";
        mainCamera.transform.localPosition = new Vector3(0, 0, -10);
        Make("Camera", mainCamera.transform, typeof(Camera)).GetComponent<Camera>().orthographic = true;
        mainCamera.GetComponent<Camera>().orthographic = true;
        Make("TitleCamera", null, typeof(CameraShakeCtrl), typeof(SetCameraSwing));
        Make("LoadingAnime", null, typeof(Renderer), typeof(LoadingAnimationCtrl));
        Make("TitleEffMov", null, typeof(Renderer), typeof(AudioSource), typeof(MoviePlayAsEff), typeof(SetEffMovToPlay))
            .GetComponent<SetEffMovToPlay>().moviePath = "Effect/title";

        Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        Panel("BackGround", canvas, 1280, 720, typeof(BackGroundMoveCtrl));
        Panel("EffBgShade", canvas, 1280, 720, typeof(BackGroundMoveCtrl));
        Panel("EffCG", canvas, 1280, 720, typeof(BackGroundMoveCtrl));
        Panel("EffFgShade", canvas, 1280, 720);
        Make("EffMov", null, typeof(Renderer), typeof(AudioSource), typeof(MoviePlayAsEff));
        Make("FullScreenMov", null, typeof(RectTransform), typeof(Renderer), typeof(AudioSource), typeof(MoviePlayAsOP));
        foreach (string effect in new[] { "EffDust", "EffSnow", "EffRain" }) Make(effect, null, typeof(ParticleSystem));
        // These must stay ahead of the setting sliders, which look the sources up by tag while the
        // scene is still being built.
        foreach (string source in new[] { "SEBGM", "SEEff", "SEBtn" }) Make(source, null, typeof(AudioSource));

        Transform l2d = Make("L2DinCut", null, typeof(L2DModelCtrl)).transform;
        foreach (string chara in new[] { "L2D_seni", "L2D_mori", "L2D_liya", "L2D_ciny" })
            Make(chara, l2d, typeof(LAppModelProxy), typeof(L2DMovingCtrl));

        Make("PanelName", canvas, typeof(RectTransform), typeof(Text));
        Make("PanelDial", canvas, typeof(RectTransform), typeof(Text), typeof(TypeWriterEffect));
        Panel("UIArrowForDial", canvas, 20, 20);

        // One object holds both the dialog and the log controllers, so each button below is wired
        // to one of its two components.
        GameObject dialog = Make("UIDialogBtnCollection", canvas, typeof(RectTransform), typeof(UIDialogBtnCtrl), typeof(UIDialogLogBtnCtrl));
        var dialogCtrl = dialog.GetComponent<UIDialogBtnCtrl>();
        var logCtrl = dialog.GetComponent<UIDialogLogBtnCtrl>();
        Btn("BtnNext", dialog.transform, dialogCtrl, "onClickForRefresh");
        GameObject auto = Btn("BtnAuto", dialog.transform, dialogCtrl, "onClickStartAutoMode");
        auto.AddComponent<BtnAutoModeCtrl>();
        auto.GetComponent<Image>().sprite = UISprite("UI_btn_play");
        Btn("BtnLog", dialog.transform, logCtrl, "onClickForOpenLog");
        // The log panel is a child of the dialog collection, and its page buttons, page number
        // text and close button are its children.
        Transform log = Panel("UIDialogLog", dialog.transform, 1000, 600).transform;
        Make("PanelDialogLog", log, typeof(RectTransform), typeof(Text));
        Btn("BtnPageUp", log, logCtrl, "onClickForPageUp");
        Btn("BtnPageDown", log, logCtrl, "onClickForPageDown");
        Make("TextPageNoDisplay", log, typeof(RectTransform), typeof(Text));
        Btn("BtnLogClose", log, logCtrl, "onClickForCloseLog");

        GameObject menu = Make("UIMenuBtnCollection", canvas, typeof(RectTransform), typeof(UIMenuBtnCtrl));
        var menuCtrl = menu.GetComponent<UIMenuBtnCtrl>();
        GameObject btnMenu = Btn("BtnMenu", menu.transform, menuCtrl, "onClickForOpenMenu");
        btnMenu.GetComponent<Image>().sprite = UISprite("UI_btn_menu");
        btnMenu.AddComponent<BtnActAndSoundEff>();
        Make("Zone", btnMenu.transform, typeof(RectTransform), typeof(BtnZoneCtrl));
        ((RectTransform)btnMenu.transform.GetChild(0)).sizeDelta = new Vector2(160, 40);
        Transform menuPanel = Panel("MenuPanel", menu.transform, 400, 500, typeof(PanelZoomEff)).transform;
        Btn("BtnSave", menuPanel, menuCtrl, "onClickOpenSavePanel");
        Btn("BtnSetting", menuPanel, menuCtrl, "onClickForOpenSettingPanel");
        Btn("BtnReset", menuPanel, menuCtrl, "onClickOpenResetConfirmPanel");
        // LoadAchieve is wired with no argument, unlike the other menu buttons.
        Btn("BtnAfterStory", menuPanel, menuCtrl, "LoadAchieve", false);
        Btn("BtnMenuClose", menuPanel, menuCtrl, "onClickForCloseMenu");
        // This runs before the save, setting and reset panels are added under menuPanel, so only
        // the five menu buttons get BtnActAndSoundEff.
        for (int i = 0; i < menuPanel.childCount; i++) menuPanel.GetChild(i).gameObject.AddComponent<BtnActAndSoundEff>();

        Transform savePanel = Panel("SavePanel", menuPanel, 700, 600, typeof(PanelZoomEff)).transform;
        Btn("BtnAddSave", savePanel, menuCtrl, "onClickAddSave");
        Btn("BtnSaveClose", savePanel, menuCtrl, "onClickCloseSavePanel");
        Make("SavePanelScrollbar", savePanel, typeof(RectTransform), typeof(Scrollbar));
        // Rows are 600 by 60 with 10 of spacing and padding, inside the 700-wide save panel.
        GameObject grid = Make("SaveGrid", savePanel, typeof(RectTransform), typeof(GridLayoutGroup), typeof(GridCtrl));
        grid.GetComponent<GridLayoutGroup>().cellSize = new Vector2(600, 60);
        grid.GetComponent<GridLayoutGroup>().spacing = new Vector2(10, 10);
        grid.GetComponent<GridLayoutGroup>().padding = new RectOffset(10, 10, 10, 10);

        Transform settingPanel = Panel("SettingPanel", menuPanel, 700, 600, typeof(PanelZoomEff)).transform;
        foreach (string vol in new[] { "SliderBtnVol", "SliderBGMVol", "SliderEffVol" })
        {
            GameObject slider = Make(vol, settingPanel, typeof(RectTransform), typeof(Slider), typeof(SliderVolSettingCtrl));
            // Each volume slider maps to its audio source: Btn to SEBtn, BGM to SEBGM, and Eff to
            // SEEff.
            string source = vol == "SliderBtnVol" ? "SEBtn" : vol == "SliderBGMVol" ? "SEBGM" : "SEEff";
            // set_volume is the AudioSource.volume setter found by name, and it receives the
            // slider's value, so "slide SliderBGMVol 0.3" sets SEBGM's volume to 0.3.
            slider.GetComponent<Slider>().onValueChanged.AddPersistentCall(GameObject.FindWithTag(source).GetComponent<AudioSource>(), "set_volume");
            Make("Text", slider.transform, typeof(RectTransform), typeof(Text));
        }
        foreach (string speed in new[] { "SliderTextNormal", "SliderTextAuto" })
            Make("Text", Make(speed, settingPanel, typeof(RectTransform), typeof(Slider), typeof(SliderTextSettingCtrl)).transform, typeof(RectTransform), typeof(Text));
        GameObject resolution = Make("Resolution", settingPanel, typeof(RectTransform), typeof(ResolutionSetting));
        var resolutionCtrl = resolution.GetComponent<ResolutionSetting>();
        // The toggle's bool goes straight to SetFullScreenEn, and the dropdown's index goes
        // straight to SetResolution.
        Make("Toggle", resolution.transform, typeof(RectTransform), typeof(Toggle)).GetComponent<Toggle>().onValueChanged.AddPersistentCall(resolutionCtrl, "SetFullScreenEn");
        Make("Dropdown", resolution.transform, typeof(RectTransform), typeof(Dropdown)).GetComponent<Dropdown>().onValueChanged.AddPersistentCall(resolutionCtrl, "SetResolution");
        Btn("BtnSettingClose", settingPanel, menuCtrl, "onClickForCloseSettingPanel");

        Transform resetPanel = Panel("ResetConfirmPanel", menuPanel, 500, 300, typeof(PanelZoomEff)).transform;
        Btn("BtnResetYes", resetPanel, menuCtrl, "onClickForResetDataBase");
        Btn("BtnResetNo", resetPanel, menuCtrl, "onClickCloseResetConfirmPanel");

        GameObject saveBtn = Make("SaveBtn", canvas, typeof(RectTransform), typeof(UISavBtnCtrl));
        var saveCtrl = saveBtn.GetComponent<UISavBtnCtrl>();
        Make("Label", saveBtn.transform, typeof(RectTransform), typeof(Text));
        Btn("BtnLoad", saveBtn.transform, saveCtrl, "onClickOpenLoadConfirmPanel");
        Btn("BtnDel", saveBtn.transform, saveCtrl, "onClickOpenDelConfirmPanel");
        foreach (string kind in new[] { "Load", "Del" })
        {
            // Names are built from kind. LoadConfirmPanel gets BtnLoadYes, wired to
            // onClickLoadSave, and BtnLoadNo, wired to onClickCloseLoadConfirmPanel; Del gets the
            // same pattern.
            Transform confirm = Panel(kind + "ConfirmPanel", saveBtn.transform, 400, 200, typeof(PanelZoomEff), typeof(Text)).transform;
            Btn("Btn" + kind + "Yes", confirm, saveCtrl, "onClick" + kind + "Save");
            Btn("Btn" + kind + "No", confirm, saveCtrl, "onClickClose" + kind + "ConfirmPanel");
        }

        GameObject sidePanel = Panel("SidePanel", canvas, 300, 720, typeof(PanelMoveEff));
        // At x 790, subtracting half of its 300 width puts the panel's left edge at 640, which is
        // half the 1280 width of the full-screen panels.
        sidePanel.transform.localPosition = new Vector3(790, 0, 0);
        // The side and tip buttons call OpenPanel with no argument on the effect component of
        // their panel.
        Btn("BtnSide", canvas, sidePanel.GetComponent<PanelMoveEff>(), "OpenPanel", false);
        GameObject tipPanel = Panel("TipPanel", canvas, 500, 300, typeof(PanelFadeEff));
        Panel("TipImage", tipPanel.transform, 400, 200);
        Btn("BtnTip", canvas, tipPanel.GetComponent<PanelFadeEff>(), "OpenPanel", false);
    }
}
