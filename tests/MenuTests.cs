/*
 * Checks the title screen and the level selector through the Play base class, starting from the
 * title scene. Each title panel must select its first button when opened and give the title back,
 * with its first button, when closed. The scoreboard must show each level's saved best time, and
 * hovering a button must select it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    static GameObject Selected => EventSystem.current.currentSelectedGameObject;

    [Fact]
    public void TitlePanelsOpenOnTheirFirstButtonAndCloseBackToTheTitle()
    {
        GeneralTitle panels = GeneralTitle.instance;
        TitleScreen title = Active<TitleScreen>();
        Assert.Same(title.FirstSelectedTitle, Selected);
        // Each entry names a panel whose TitleScreen Enter and Leave methods are built from that
        // name.
        var menus = new[]
        {
            ("Settings", panels.guiSettings, title.FirstSelectedSettings),
            ("Scoreboard", panels.guiScoreboard, title.FirstSelectedScoreBoard),
            ("Credit", panels.guiCredit, title.FirstSelectedCredit),
        };
        foreach (var (menu, panel, first) in menus)
        {
            Run("call TitleScreen.Enter" + menu);
            Assert.True(panel.activeSelf);
            Assert.False(panels.guiTitleScreen.activeSelf);
            Assert.Same(first, Selected);
            Run("call TitleScreen.Leave" + menu);
            Assert.False(panel.activeSelf);
            Assert.True(panels.guiTitleScreen.activeSelf);
            Assert.Same(title.FirstSelectedTitle, Selected);
        }
        Run("call TitleScreen.PlayButon");
        Assert.Equal("LevelSelector", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ScoreboardShowsEachLevelsSavedBestTime()
    {
        File.WriteAllText(Path.Combine(folder, "time_save_lvl1.json"), "{\"bestTime\": 75.456}");
        // Run returns the shown text, and the checks search it.
        string screen = Run("call TitleScreen.EnterScoreboard");
        // 75.456 s is 1 min 15.456 s, shown as "01:15.45". The hundredths are cut, not rounded.
        Assert.Contains("LEVEL 1 : 01:15.45", screen);
        // A level with no save file shows dashes.
        Assert.Contains("LEVEL 2 : --:--.--", screen);
    }

    [Fact]
    public void LevelSelectorGoesBackToTheTitle()
    {
        Run("call TitleScreen.PlayButon");
        Assert.Same(Active<LevelSelector>().FirstSelectedLevelSelector, Selected);
        Run("call LevelSelector.Back");
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HoveringAButtonSelectsIt()
    {
        Run("hover Credits");
        Assert.Equal("Credits", Selected.name);
    }
}
