/*
 * Starts runs at a level and drives them through whole levels, then tests the HUD, pause, game
 * over, the interlude, credits and each level's end. LevelTest.Play loads scene 1, writes the run
 * state character select would leave, then loads the wanted scene; Walk and Waves build on Run to
 * keep up with the camera and clear each wave. LevelReachesItsTallyAndMovesOn feeds each level's
 * kill and pan timings to Waves and checks its tally and next scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A run that starts at a level: the menu's run state set as character select leaves it.</summary>
public abstract class LevelTest : WorldTest
{
    /// <summary>
    /// Each access calls Find again, so both stay current across scene loads.
    /// </summary>
    protected MainMenuController RunState => Find<MainMenuController>();
    protected LevelController Level => Find<LevelController>();

    protected void Play(int scene, int p1Char = 1, int p2Char = 0)
    {
        Load(1);
        RunState.multiplayer = p2Char > 0;
        // A character of 0 keeps that player out: marked dead, and multiplayer holds only when
        // player 2 has a character.
        RunState.p1Dead = p1Char == 0;
        RunState.p2Dead = p2Char == 0;
        RunState.player1Char = p1Char;
        RunState.player2Char = p2Char;
        Load(scene);
        Run("wait 0.1");
    }

    /// <summary>Walks right in steps, keeping up with a camera panning at the given speed.</summary>
    protected void Walk(float seconds, float speed)
    {
        // The distance seconds × speed is cut into strides of about 2.5 units, one half-second
        // axis each, its 0.52 s taken off the step's share of time. Walk(5.2, 1.2): 6.24 / 2.5
        // rounds to 2 steps with 2.08 s waits; Walk(6, 1.2) gives 3 steps with 1.48 s waits.
        int steps = Math.Max(1, (int)Math.Round(seconds * speed / 2.5f));
        for (int i = 0; i < steps; i++)
            Run("axis Move Horizontal 1 0.5", "wait " + (seconds / steps - 0.52f).ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Skips the story and plays the waves: after the first pan, each wave is "kills wait pan",
    /// the kills made after waiting for the wave, then a walk along the pan they start.
    /// </summary>
    protected void Waves(float speed, float firstPan, string waves)
    {
        Run("hold Action1 2.5");
        Walk(firstPan, speed);
        foreach (var wave in waves.Split(','))
        {
            // Parsed with the invariant culture so "15.8" reads the same in any locale; the empty
            // entry after each comma's space is dropped.
            var w = wave.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            // The wait, w[1], comes before the w[0] kills: "2 6 23.6" waits 6 s, kills 2, then
            // walks 23.6 s; a pan of 0 walks not at all.
            Run("wait " + w[1].ToString(CultureInfo.InvariantCulture));
            for (int i = 0; i < w[0]; i++) Run("kill");
            if (w[2] > 0) Walk(w[2], speed);
        }
    }
}

public class LevelTests : LevelTest
{
    [Fact]
    public void HudShowsHeartsUltBarScoreAndHidesADeadPlayer()
    {
        // Multiplayer with player 2 dead cannot come from Play, so the run state is written by
        // hand; player 2's HUD must then be hidden.
        Load(1);
        RunState.multiplayer = true;
        RunState.p2Dead = true;
        RunState.player1Char = 1;
        Load(4);
        Run("wait 0.1");
        Level.player1HP = 42;
        Level.p1UltCharge = 55;
        Level.currentScore = 300;
        Run("wait 0.6", "show");
        var hearts = new[] { Level.p1Heart4, Level.p1Heart3, Level.p1Heart2, Level.p1Heart1 };
        // 42 HP is two full hearts plus 2 rounded up to a quarter; a charge of 55 shows ultBar50.
        Assert.Equal("fullHeart fullHeart quarterHeart emptyHeart", string.Join(" ", hearts.Select(h => h.GetComponent<SpriteRenderer>().sprite.name)));
        Assert.Equal("ultBar50", Level.p1UltBar.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("text score: SCORE: 300", printed);
        Assert.True(Level.player1UI.activeSelf);
        Assert.False(Level.player2UI.activeSelf);
    }

    [Fact]
    public void StartPausesEscapeSavesAndLeaves()
    {
        Play(4);
        Run("hold Action1 2.5", "press Start");
        Assert.Contains("sound pauseIn", printed);
        float frozen = Time.time;
        Run("wait 1");
        // Time.time must not move during a second of pause, and moves again after the second
        // Start.
        Assert.Equal(frozen, Time.time);
        Run("press Start", "wait 0.3");
        Assert.Contains("sound pauseOut", printed);
        Assert.True(Time.time > frozen);
        Level.currentScore = 250;
        // Escape while paused saves the score and returns to scene 1.
        Run("press Start", "key escape", "wait 0.1");
        Assert.Contains("saved p1Score=250", printed);
        Assert.Contains("scene 1", printed);
    }

    [Fact]
    public void LeftBehindThePlayerDiesAndGameOverOffersRetryOrMenu()
    {
        Play(4);
        Level.currentScore = 120;
        // With no input after the skip, player 1 dies by 12 s with no extra life, so Jump on TRY
        // AGAIN only plays uiError; the next entry saves 120 and goes to scene 1.
        Run("hold Action1 2.5", "wait 12", "show");
        Assert.Contains("sound playerDeath", printed);
        Assert.Contains("text retryText: TRY AGAIN? (0)", printed);
        Run("press Jump");
        Assert.Contains("sound uiError", printed);
        Run("axis Move Vertical -1 0.1", "press Jump", "wait 0.1");
        Assert.Contains("saved p1Score=120", printed);
        Assert.Contains("scene 1", printed);
    }

    [Fact]
    public void InterludeShowsTheLivingGrantsALifeAndMovesOn()
    {
        // Scene 5 shows only the living player 1, grants one extra life and loads scene 6 by 14.5
        // s.
        Play(5);
        Run("wait 2");
        Assert.True(Find<PostLvl1>().player1.activeSelf);
        Assert.False(Find<PostLvl1>().player2.activeSelf);
        Assert.Equal(1, RunState.extraLife);
        Assert.Contains("music lvl1Song", printed);
        Run("wait 12.5");
        Assert.Contains("scene 6", printed);
    }

    [Fact]
    public void CreditsGiveTheHerosAchievementSaveTheScoreAndReturn()
    {
        // Credits with the thief as player 1 must award ACH_THIEF and save the run's 900 as
        // p1Score, ending on scene 1.
        Play(12, p1Char: 6);
        RunState.totalScore = 900;
        Run("wait 25", "show");
        Assert.Contains("text storyText: The living have won. Thank you hero!", printed);
        Run("wait 55");
        Assert.Contains("achievement ACH_THIEF", printed);
        Assert.Contains("saved p1Score=900", printed);
        Assert.Equal("scene 1", printed.Last());
    }

    // Jobs 10, 11, 12, 14, 15 and 16: from the skipped story through the waves and the boss to the
    // tally, then on to the next scene with a Jump press.
    [Theory]
    [InlineData(4, 1.2f, 5.2f, "2 0 16.2, 2 0 15.8, 2 6 23.6, 2 3 21.2, 3 1 12.2", "wait 27;stone", "music lvl1Song;achievement ACH_NECRO", 5.1f)]
    [InlineData(6, 1.3f, 4.4f, "2 1 0, 3 1 22.1, 2 2 18.1, 2 3 21.1, 3 1 32.5", "wait 13;stone", "music lvl2Song;sound laugh;achievement ACH_MAGE", 5.1f)]
    [InlineData(7, 1.2f, 9.3f, "2 1 23.1, 2 1 17.35, 2 1 16.1, 2 1 22.6, 2 1 26.75", "wait 24;stone", "music lvl3Song;achievement ACH_REAPER", 0.1f)]
    [InlineData(9, 1.3f, 2.1f, "3 2 14.1, 3 1 8.35, 3 1 12.1, 3 1 28.35, 5 1 20.6, 6 3 17.1", "wait 12;stone", "music lvl5Song;achievement ACH_PHAR", 5.1f)]
    [InlineData(10, 1.2f, 5.8f, "3 4 13.85, 2 1 11.9, 5 3 0, 2 1 12.85, 4 3 19.1, 2 2 0", "wait 0", "music lvl6Song;text stageTotalText: STAGE TOTAL: 1700", 6.6f)]
    [InlineData(11, 1.2f, 4.6f, "3 1 24.1, 3 1 21.1, 5 1 14.1, 3 1 17.1, 3 1 18.6, 3 1 0, 2 1 33.95", "wait 32;kill", "music lvl7Song;achievement ACH_REV;saved p1Score=1800", 0.1f)]
    public void LevelReachesItsTallyAndMovesOn(int scene, float speed, float firstPan, string waves, string end, string expected, float toNext)
    {
        // end runs after the waves (for scene 10 just "wait 0", for scene 11 a last kill); every
        // expected line must appear 7 s later, and toNext is how long after Jump the next scene is
        // awaited.
        Play(scene);
        Waves(speed, firstPan, waves);
        Run(end.Split(';'));
        Run("wait 7", "show");
        foreach (var line in expected.Split(';')) Assert.Contains(line, printed);
        Assert.True(Level.levelEnded);
        Assert.False(Level.player1Dead);
        Run("press Jump", "wait " + toNext.ToString(CultureInfo.InvariantCulture));
        // Only the last scene line counts, so the level's own load cannot satisfy it.
        Assert.Equal("scene " + (scene + 1), printed.Last(l => l.StartsWith("scene")));
    }

    [Fact]
    public void Level4BansheeFightGivesScoreAndChargeThenTheStoneEndsIt()
    {
        Play(8);
        Run("wait 0.3");
        // Scene 8's camera is already panning at 0.3 s; 6 s of walking at 1.2 reaches the boss
        // fight with the players free to act.
        Assert.True(Find<Lvl4Cam>().cameraRight);
        Walk(6, 1.2f);
        Assert.True(Find<Lvl4Cam>().bossFightStarted);
        Assert.False(Level.playersStop);
        // The knight's shield bash, once its cooldown is over: the Banshee comes to him.
        for (int i = 0; i < 12; i++) Run("press Action2", "wait 5.1");
        Assert.True(Find<Lvl4Cam>().bansheeDead);
        Run("wait 3.5");
        // The Banshee's death pays 500 score and 10 charge to each player, player 2 included
        // though not in the run.
        Assert.Equal((500, 10f, 10f), (Level.currentScore, Level.p1UltCharge, Level.p2UltCharge));
        Assert.Null(Find<Banshee>());
        Run("stone", "wait 4", "show");
        Assert.Contains("text totalScoreText: TOTAL SCORE: 1300", printed);
        Run("press Jump", "wait 0.1");
        Assert.Contains("scene 9", printed);
    }

    [Theory]
    [InlineData("press Jump")]
    [InlineData("press p2 Jump")]
    public void AfterTheTallyAJumpPressMovesOn(string press)
    {
        Play(7);
        // 5 s after the stone the level has not ended; the first Jump sets levelEnded without
        // leaving, and only a second press, by either player, loads scene 8.
        Run("hold Action1 2.5", "stone", "wait 5");
        Assert.False(Level.levelEnded);
        Run("press Jump", "wait 2");
        Assert.True(Level.levelEnded);
        Assert.DoesNotContain("scene 8", printed);
        Run(press, "wait 0.1");
        Assert.Contains("scene 8", printed);
    }
}
