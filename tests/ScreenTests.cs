/*
 * Drives the intro, menu, demo and character-select scenes through host command strings such as
 * press, hold, axis, wait and show. The tests check the printed lines for sounds, scene loads,
 * texts and quit, along with fields of MainMenuController, which carries the run's choices between
 * scenes. Most tests load scene 1 directly, while the intro test starts from scene 0.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : WorldTest
{
    /// <summary>
    /// It is looked up by name on every access, so it reads whatever object exists after a scene
    /// change.
    /// </summary>
    MainMenuController RunState => GameObject.Find("MainMenuController").GetComponent<MainMenuController>();

    [Fact]
    public void IntroLoadsTheMenuOnJumpAfterTheLogos()
    {
        // A Jump within the first second does not leave the intro. One about 13 s in does.
        Run("press Jump", "wait 1");
        Assert.DoesNotContain("scene 1", printed);
        Run("wait 12", "press Jump", "wait 0.1");
        Assert.Contains("sound uiSelection", printed);
        Assert.Contains("scene 1", printed);
    }

    [Fact]
    public void MenuStartsMultiplayerFromTheSecondChoice()
    {
        Load(1);
        // A downward axis moves the arrow to the second choice.
        Run("axis Move Vertical -1 0.1", "press Jump", "wait 0.1");
        // The first two printed lines come before any input and are skipped.
        Assert.Equal(new[] { "sound uiSelect", "sound uiSelection", "scene 3" }, printed.Skip(2));
        Assert.True(RunState.multiplayer);
        Assert.False(RunState.p2Dead);
    }

    [Fact]
    public void MenuArrowWrapsAround()
    {
        Load(1);
        // Up from choice 1 wraps to 3, and down from 3 wraps back to 1.
        Run("axis Move Vertical 1 0.1", "wait 0.3");
        Assert.Equal(3, RunState.arrowSelection);
        Run("axis Move Vertical -1 0.1", "wait 0.3");
        Assert.Equal(1, RunState.arrowSelection);
    }

    [Fact]
    public void SinglePlayerLeavesPlayerTwoOutOfTheRun()
    {
        Load(1);
        // Jump on the first choice starts a single-player run.
        Run("press Jump", "wait 0.1");
        Assert.Contains("scene 3", printed);
        Assert.False(RunState.multiplayer);
        Assert.True(RunState.p2Dead);
    }

    [Fact]
    public void QuitChoiceEndsTheGame()
    {
        Load(1);
        // Up from the first choice wraps to the quit choice.
        Run("axis Move Vertical 1 0.1", "press Jump");
        Assert.Contains("quit", printed);
        Assert.True(World.QuitRequested);
    }

    [Fact]
    public void MenuShowsTheSavedHighScores()
    {
        File.WriteAllLines(PlayerPrefs.FilePath, new[] { "p1Score=1200", "p2Score=3400" });
        // The world is reset after the file is written, so the new world starts from these saved
        // scores.
        World.Reset();
        Load(1);
        Run("wait 0.1", "show");
        Assert.Contains("text p1HighScore: 1P HIGH SCORE 1200", printed);
        Assert.Contains("text p2HighScore: 2P HIGH SCORE 3400", printed);
    }

    [Fact]
    public void HoldingAction3FourSecondsLoadsTheDemo()
    {
        Load(1);
        // A 3.8 s hold does not start the demo. A later 4.1 s hold does.
        Run("hold Action3 3.8");
        Assert.DoesNotContain("scene 2", printed);
        Run("hold Action3 4.1");
        Assert.Contains("scene 2", printed);
    }

    [Theory]
    [InlineData("Jump")]
    [InlineData("Start")]
    [InlineData("Action1")]
    [InlineData("Action2")]
    public void DemoGoesBackToTheMenuOnce(string button)
    {
        Load(2);
        // The Jump after the first button does not cause a second menu load.
        Run("wait 0.1", "press " + button, "press Jump", "wait 0.1");
        Assert.Single(printed, "scene 1");
    }

    [Fact]
    public void MultiplayerAfterTheDemoGivesPlayerTwoACursor()
    {
        Load(1);
        // Start in the demo returns to the menu, and the multiplayer choice then still spawns
        // CSP2.
        Run("hold Action3 4.5", "press Start", "wait 0.1", "axis Move Vertical -1 0.1", "press Jump", "wait 0.1");
        Assert.NotNull(GameObject.Find("CSP2"));
    }

    [Fact]
    public void CharacterSelectPicksTheThiefAndStartsLevelOne()
    {
        Load(1);
        // Two steps right from the first slot land on character id 6, matching the slot table
        // below.
        Run("press Jump", "wait 0.5", "axis Move Horizontal 1 0.1", "wait 0.3", "axis Move Horizontal 1 0.1", "wait 0.3", "hold Jump 0.1");
        Assert.Equal(6, RunState.player1Char);
        // The portrait is up after 1 s, but level one loads only about 5 s in.
        Run("wait 1");
        Assert.True(GameObject.Find("thiefPortrait").activeSelf);
        Assert.DoesNotContain("scene 4", printed);
        Run("wait 4");
        Assert.Contains("scene 4", printed);
    }

    /// <summary>
    /// Slot order differs from id order. For example, slot 0 is id 2 and slot 5 is id 1.
    /// </summary>
    [Theory]
    [InlineData(0, 2)]
    [InlineData(1, 5)]
    [InlineData(2, 6)]
    [InlineData(3, 3)]
    [InlineData(4, 4)]
    [InlineData(5, 1)]
    public void SlotsStoreTheirCharacterIds(int moves, int charId)
    {
        Load(1);
        Run("press Jump", "wait 0.5");
        for (int i = 0; i < moves; i++) Run("axis Move Horizontal 1 0.1", "wait 0.3");
        Run("hold Jump 0.1");
        Assert.Equal(charId, RunState.player1Char);
    }

    [Fact]
    public void EachArrivalPlaysThatHerosShowcase()
    {
        Load(1);
        Run("press Jump", "wait 0.5");
        Assert.NotNull(Find<BarbSF>());
        Run("axis Move Horizontal 1 0.1", "wait 1.2");
        // The second slot's arrival plays archerShoot within 1.2 s.
        Assert.Contains("sound archerShoot", printed);
    }

    [Fact]
    public void PlayerTwosCursorSkipsPlayerOnesHero()
    {
        Load(1);
        Run("axis Move Vertical -1 0.1", "press Jump", "wait 0.5");
        // Player 2 starts on slot 6: player 1 stops at 5, and player 2's step left jumps over it.
        for (int i = 0; i < 5; i++) Run("axis Move Horizontal 1 0.1", "wait 0.3");
        // The p2 prefix routes the axis to player two.
        Run("axis p2 Move Horizontal -1 0.1", "wait 0.3");
        Assert.Equal(5, GameObject.Find("CSP1").GetComponent<CSP1>().selection);
        Assert.Equal(4, GameObject.Find("CSP2").GetComponent<CSP2>().selection);
    }

    [Fact]
    public void Action1GoesBackToTheMenuWithAFreshRun()
    {
        Load(1);
        // Action1 in character select returns to the menu with p2Dead cleared.
        Run("press Jump", "wait 0.5", "press Action1", "wait 0.1");
        Assert.Contains("scene 1", printed);
        Assert.False(RunState.p2Dead);
    }
}
