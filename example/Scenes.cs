// The game's scenes, built as their scene files would be: objects, components and the references
// set in the inspector. Buttons carry the script method their onClick calls.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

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
}
