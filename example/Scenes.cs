// The game's scenes, built as their scene files would be: objects, components and the references
// set in the inspector. Buttons carry the script method their onClick calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    // What the screen shows: the panels, and each button with its onClick.
    public static readonly List<GameObject> panels = new List<GameObject>();
    public static readonly Dictionary<GameObject, string> buttons = new Dictionary<GameObject, string>();

    static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = position;
        return made;
    }

    static GameObject Panel(string name)
    {
        GameObject panel = Make(name);
        panels.Add(panel);
        return panel;
    }

    static GameObject Button(string name, GameObject panel, string onClick)
    {
        GameObject button = Make(name, panel);
        button.AddComponent<Button_OnPointerEnter>();
        buttons[button] = onClick;
        return button;
    }

    static TextMeshProUGUI Text(string name, GameObject parent) => Make(name, parent).AddComponent<TextMeshProUGUI>();

    // A serialized private field, as the inspector sets it.
    static void SetField(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Begin()
    {
        panels.Clear();
        buttons.Clear();
        Make("EventSystem").AddComponent<EventSystem>();
    }

    public static void TitleScene()
    {
        Begin();
        GeneralTitle general = Make("GeneralTitle").AddComponent<GeneralTitle>();
        general.guiTitleScreen = Panel("guiTitleScreen");
        general.guiSettings = Panel("guiSettings");
        general.guiScoreboard = Panel("guiScoreboard");
        general.guiCredit = Panel("guiCredit");
        TitleScreen title = Make("TitleScreen").AddComponent<TitleScreen>();
        title.FirstSelectedTitle = Button("Play", general.guiTitleScreen, "TitleScreen.PlayButon");
        Button("Settings", general.guiTitleScreen, "TitleScreen.EnterSettings");
        Button("Scoreboard", general.guiTitleScreen, "TitleScreen.EnterScoreboard");
        Button("Credits", general.guiTitleScreen, "TitleScreen.EnterCredit");
        Button("Quit", general.guiTitleScreen, "TitleScreen.QuitGame");
        title.FirstSelectedSettings = Button("Back", general.guiSettings, "TitleScreen.LeaveSettings");
        title.FirstSelectedScoreBoard = Button("Back", general.guiScoreboard, "TitleScreen.LeaveScoreboard");
        title.FirstSelectedCredit = Button("Back", general.guiCredit, "TitleScreen.LeaveCredit");
        ScoreBoardDisplay display = Make("ScoreBoardDisplay", general.guiScoreboard).AddComponent<ScoreBoardDisplay>();
        display.lvl1BestTimeText = Text("Level1Best", display.gameObject);
        display.lvl2BestTimeText = Text("Level2Best", display.gameObject);
    }

    public static void SelectorScene()
    {
        Begin();
        LevelSelector selector = Make("LevelSelector").AddComponent<LevelSelector>();
        selector.guiLevelSelector = Panel("guiLevelSelector");
        selector.FirstSelectedLevelSelector = Button("Level1", selector.guiLevelSelector, "LevelSelector.Level1");
        Button("Level 2", selector.guiLevelSelector, "LevelSelector.Level2");
        Button("Back", selector.guiLevelSelector, "LevelSelector.Back");
    }

    // A slab of the track along +z, its top from (z0, y0) to (z1, y1).
    static void Ground(string name, float z0, float y0, float z1, float y1)
    {
        GameObject ground = Make(name);
        ground.transform.rotation = Quaternion.Euler(MathF.Atan2(y0 - y1, z1 - z0) * 180f / MathF.PI, 0, 0);
        ground.transform.position = new Vector3(0, (y0 + y1) / 2, (z0 + z1) / 2) - ground.transform.rotation * Vector3.up * 0.5f;
        ground.AddComponent<BoxCollider>().size = new Vector3(40, 1, MathF.Sqrt((z1 - z0) * (z1 - z0) + (y1 - y0) * (y1 - y0)));
    }

    static T Zone<T>(string name, Vector3 position, Vector3 size) where T : Component, new()
    {
        GameObject zone = Make(name, null, position);
        BoxCollider box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return zone.AddComponent<T>();
    }

    // The defeat and win panels: Retry and Leave on a Defeat, hidden until shown.
    static Defeat EndPanel(string name)
    {
        Defeat defeat = Panel(name).AddComponent<Defeat>();
        defeat.FirstSelectedDefeat = Button("Retry", defeat.gameObject, "Defeat.Retry");
        Button("Leave", defeat.gameObject, "Defeat.Leave");
        defeat.gameObject.SetActive(false);
        return defeat;
    }

    // "Level1" and "Level 2" differ by their finish line and the file their record goes to.
    public static void LevelScene(int number)
    {
        Begin();
        Ground("Start", -10, 0, 30, 0);
        Ground("Downhill", 30, 0, 90, -20);
        Ground("Flat", 90, -20, 190, -20);
        Ground("Uphill", 190, -20, 250, -5);
        Ground("End", 250, -5, 300, -5);

        GameObject hud = Panel("HUD");
        GameObject player = Make("Player");
        player.tag = "Tatoo";
        player.AddComponent<CharacterController>();
        Gauge gauge = player.AddComponent<Gauge>();
        gauge.balanceSlider = Make("BalanceSlider", hud).AddComponent<Slider>();
        player.AddComponent<Boost>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.characterModel = Make("CharacterModel", player);
        controller.ballModel = Make("BallModel", player);
        controller.characterAnimator = controller.characterModel.AddComponent<Animator>();
        QTE_actions qte = player.AddComponent<QTE_actions>();
        PauseMenu pause = player.AddComponent<PauseMenu>();
        // The collider the jump pad looks for.
        GameObject body = Make("PlayerCollider", player, new Vector3(0, 1, 0));
        body.tag = "Player";
        body.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        DustRun dust = Make("DustRun", player).AddComponent<DustRun>();
        dust.playerController = controller;
        dust.dustParticle = dust.gameObject.AddComponent<ParticleSystem>();

        GameObject view = Make("Main Camera", null, new Vector3(0, 2, -4));
        view.AddComponent<Camera>();
        DynamicCamera dynamicCamera = view.AddComponent<DynamicCamera>();
        dynamicCamera.playerController = controller;
        dynamicCamera.target = player.transform;
        dynamicCamera.speedLineParticle = Make("SpeedLines", view).AddComponent<ParticleSystem>();
        SetField(qte, "startQTESprite", Make("QTEPrompt", hud));
        SetField(qte, "qteSuccessSprite", Make("QTEPerfect", hud).AddComponent<AnimEvents>().gameObject);
        SetField(qte, "dynamicCamera", dynamicCamera);

        GameObject eagleObject = Make("Eagle", null, new Vector3(0, 14, -30));
        BoxCollider eagleBox = eagleObject.AddComponent<BoxCollider>();
        eagleBox.isTrigger = true;
        eagleBox.size = new Vector3(2, 2, 2);
        EagleHeighBase eagle = eagleObject.AddComponent<EagleHeighBase>();
        eagle.MyHero = controller;
        eagle.VitesseMin = 3f;
        eagle.EagleSpike = 12f;
        eagle.eagleAnimator = new[] { Make("EagleModel", eagleObject).AddComponent<Animator>() };
        eagle.DefeatCanva = EndPanel("DefeatCanva").gameObject;
        Zone<Jump>("JumpPad", new Vector3(0, -19, 110), new Vector3(40, 3, 2));
        Zone<DefeatEvent>("DefeatEventZone", new Vector3(0, -15, 150), new Vector3(40, 10, 2)).Eagle = eagle;

        Defeat win = EndPanel("WinCanva");
        TextMeshProUGUI currentTime = Text("CurrentTime", hud), bestTime = Text("BestTime", hud);
        if (number == 1)
        {
            WinLIne line = Zone<WinLIne>("WinLIne", new Vector3(0, -5, 270), new Vector3(40, 6, 1));
            line.WinCanva = win.gameObject;
            line.FirstSelectedDefeat = win.FirstSelectedDefeat;
            line.Score = line.gameObject.AddComponent<ScoreBoardSaveLvl1>();
            line.Score.currentTimeText = currentTime;
            line.Score.bestTimeText = bestTime;
        }
        else
        {
            WinLInelvl2 line = Zone<WinLInelvl2>("WinLInelvl2", new Vector3(0, -5, 270), new Vector3(40, 6, 1));
            line.WinCanva = win.gameObject;
            line.FirstSelectedDefeat = win.FirstSelectedDefeat;
            line.Scorelvl2 = line.gameObject.AddComponent<ScoreBoardSaveLvl2>();
            line.Scorelvl2.currentTimeText = currentTime;
            line.Scorelvl2.bestTimeText = bestTime;
        }
        Button("Restart", hud, "MySceneManager.RestartScene");
        Make("MySceneManager").AddComponent<MySceneManager>();

        GeneralPauseMenu pauseMenu = Make("GeneralPauseMenu").AddComponent<GeneralPauseMenu>();
        pauseMenu.guiPauseMenu = Panel("guiPauseMenu");
        pauseMenu.guiSettings = Panel("guiSettings");
        pause.firstCardToSelectPause = Button("Continue", pauseMenu.guiPauseMenu, "PauseMenu.Continue");
        Button("Settings", pauseMenu.guiPauseMenu, "PauseMenu.EnterSettings");
        Button("Leave", pauseMenu.guiPauseMenu, "PauseMenu.Leave");
        pause.firstCardToSelectSettings = Button("Back", pauseMenu.guiSettings, "PauseMenu.LeaveSettings");

        // The props that the level generator places, kept out of play as prefabs are.
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        LevelGenerator generator = Make("LevelGenerator", null, new Vector3(0, -20, 140)).AddComponent<LevelGenerator>();
        generator.prefabsToSpawn = new[] { Make("Rock", prefabs), Make("Tree", prefabs) };
    }
}
