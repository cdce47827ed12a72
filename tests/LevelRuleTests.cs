/*
 * Checks level-wide rules held by LevelController: heart and ult bar sprites, when game over
 * shows, retry with extra lives, high-score saving, the time bonus and kill-count camera pans.
 * Tests write HP, charge or score straight into the controller, let time pass with Run, then
 * compare sprite names, flags or printed lines. "hold Action1 2.5" skips a level's story before
 * anything timed or counted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelRuleTests : LevelTest
{
    /// <summary>
    /// Each heart holds 20 HP in quarters of 5, a part-quarter rounding up: 61 leaves 1 for the
    /// fourth heart, a quarterHeart; 46 leaves 6 for the third, a halfHeart; 16 fills the first.
    /// Hearts are listed from Heart4 down, the order they fill.
    /// </summary>
    [Theory]
    [InlineData(1, 80, "fullHeart fullHeart fullHeart fullHeart")]
    [InlineData(1, 75, "fullHeart fullHeart fullHeart threeHeart")]
    [InlineData(1, 61, "fullHeart fullHeart fullHeart quarterHeart")]
    [InlineData(1, 60, "fullHeart fullHeart fullHeart emptyHeart")]
    [InlineData(1, 46, "fullHeart fullHeart halfHeart emptyHeart")]
    [InlineData(1, 16, "fullHeart emptyHeart emptyHeart emptyHeart")]
    [InlineData(1, 1, "quarterHeart emptyHeart emptyHeart emptyHeart")]
    [InlineData(1, 0, "emptyHeart emptyHeart emptyHeart emptyHeart")]
    [InlineData(2, 55, "fullHeart fullHeart threeHeart emptyHeart")]
    [InlineData(2, 10, "halfHeart emptyHeart emptyHeart emptyHeart")]
    public void HeartsFillInQuarterStepsOfFiveHp(int player, int hp, string hearts)
    {
        Play(4, 1, 1);
        var lc = Level;
        if (player == 1) lc.player1HP = hp; else lc.player2HP = hp;
        Run("wait 0.3");
        var shown = player == 1 ? new[] { lc.p1Heart4, lc.p1Heart3, lc.p1Heart2, lc.p1Heart1 } : new[] { lc.p2Heart4, lc.p2Heart3, lc.p2Heart2, lc.p2Heart1 };
        Assert.Equal(hearts, string.Join(" ", shown.Select(h => h.GetComponent<SpriteRenderer>().sprite.name)));
    }

    /// <summary>
    /// Steps of ten: 99 shows ultBar90 and 89 ultBar80, yet 99.5 already shows the full bar;
    /// anything under 10, negatives too, shows ultBar0.
    /// </summary>
    [Theory]
    [InlineData(1, 100, "ultBar100")]
    [InlineData(1, 99.5f, "ultBar100")]
    [InlineData(1, 99, "ultBar90")]
    [InlineData(1, 89, "ultBar80")]
    [InlineData(1, 10, "ultBar10")]
    [InlineData(1, 9, "ultBar0")]
    [InlineData(1, -5, "ultBar0")]
    [InlineData(2, 60, "ultBar60")]
    public void UltBarShowsChargeInTens(int player, float charge, string bar)
    {
        Play(4, 1, 1);
        if (player == 1) Level.p1UltCharge = charge; else Level.p2UltCharge = charge;
        Run("wait 0.3");
        Assert.Equal(bar, (player == 1 ? Level.p1UltBar : Level.p2UltBar).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void GameOverWhenPlayer1DiesAloneOrBothDieTogether(int p2Char, bool overAfterPlayer1)
    {
        // With p2Char 0 player 2 is out, so player 1 at 0 HP brings game over; with a living
        // player 2 it waits until player 2 also reaches 0.
        Play(4, 1, p2Char);
        Level.player1HP = 0;
        Run("wait 4.5");
        Assert.True(RunState.p1Dead);
        Assert.Equal(overAfterPlayer1, Level.goverBG.activeSelf);
        if (overAfterPlayer1) return;
        Level.player2HP = 0;
        Run("wait 4.5");
        Assert.True(Level.goverBG.activeSelf);
        Assert.Contains("music goverSong", printed);
    }

    [Theory]
    [InlineData(4, 1, "sound uiSelection", 2)]
    [InlineData(4, 0, "sound uiError", 1)]
    [InlineData(8, 1, "sound uiSelection", 2)]
    public void RetrySpendsAnExtraLifeAndReloadsTheLevel(int scene, int lives, string sound, int loads)
    {
        // Jump on the game-over menu retries: one extra life is spent, uiSelection plays and the
        // scene loads again (printed twice with the first load) with player 1 alive; with none,
        // uiError plays and player 1 stays dead.
        Play(scene);
        RunState.extraLife = lives;
        Level.player1HP = 0;
        Run("wait 4.5", "press Jump", "wait 1.2");
        Assert.Contains(sound, printed);
        Assert.Equal(loads, printed.Count(l => l == "scene " + scene));
        Assert.Equal(0, RunState.extraLife);
        Assert.Equal(lives == 0, RunState.p1Dead);
    }

    [Theory]
    [InlineData(0, 400, "saved p1Score=500")]
    [InlineData(0, 600, "saved p1Score=600")]
    [InlineData(1, 400, "saved p2Score=500")]
    [InlineData(1, 600, "saved p2Score=600")]
    public void GameOverMenuSavesTheHighScoreOnlyWhenBeaten(int p2Char, int score, string saved)
    {
        // The stored best is 500 under p1Score alone or p2Score with two players; a score of 400
        // must leave 500, 600 must replace it. Down then Jump picks the menu entry, ending at
        // scene 1.
        PlayerPrefs.SetInt(p2Char == 0 ? "p1Score" : "p2Score", 500);
        PlayerPrefs.Save();
        Play(4, 1, p2Char);
        Level.currentScore = score;
        Level.player1HP = 0;
        Level.player2HP = 0;
        Run("wait 4.5", "axis Move Vertical -1 0.1", "press Jump", "wait 0.1");
        Assert.Equal(saved, printed.Last(l => l.StartsWith("saved")));
        Assert.Equal("scene 1", printed.Last());
    }

    // Level 1's bands, in whole seconds of play from the end of the story.
    [Theory]
    [InlineData(168, 1000)]
    [InlineData(189, 750)]
    [InlineData(213, 500)]
    [InlineData(230, 250)]
    [InlineData(244, 100)]
    [InlineData(255, 0)]
    public void TimeBonusFallsInBands(int seconds, int bonus)
    {
        Play(4);
        Run("hold Action1 2.5");
        // Level 1's first pan, with the speed and length LevelTests also uses for scene 4; the
        // seconds waited then set the band.
        Walk(5.2f, 1.2f);
        Run("wait " + seconds, "stone", "wait 7", "show");
        Assert.Contains("text timeScoreText: TIME SCORE: " + bonus, printed);
    }

    // Each level pans on to its next wave (the go arrow shows) when the kill count reaches a
    // threshold, and not one kill before.
    [Theory]
    [InlineData(4, "2 4 6 8 11")]
    [InlineData(6, "5 7 9 12")]
    [InlineData(7, "2 4 6 8 10")]
    [InlineData(9, "3 6 9 12 17 23")]
    [InlineData(10, "3 5 12 16")]
    [InlineData(11, "3 6 11 14 17 22")]
    public void CameraPansOnAtEachKillThreshold(int scene, string thresholds)
    {
        Play(scene);
        // The camera script's type differs per scene, so it is the first MonoBehaviour whose type
        // name ends in Cam, read through dynamic.
        dynamic cam = World.All<MonoBehaviour>().First(m => m.GetType().Name.EndsWith("Cam"));
        Run("hold Action1 2.5");
        int dead = 0;
        // dead carries over, so thresholds are totals: for scene 4 one kill gives no goArrow and
        // the second pans; after the pan, kills 3 then 4, and so on.
        foreach (int t in thresholds.Split(' ').Select(int.Parse))
        {
            while (cam.cameraRight) Run("wait 1");
            for (; dead < t - 1; dead++) Run("kill");
            // Cleared so the next assertion sees only this half second.
            printed.Clear();
            Run("wait 0.5");
            Assert.DoesNotContain("sound goArrow", printed);
            Run("kill");
            dead++;
            Assert.Contains("sound goArrow", printed);
            Assert.True(cam.cameraRight);
        }
    }

    // Two kills in one step that carry the count past a threshold pan on all the same.
    [Theory]
    [InlineData(4, 2)] [InlineData(6, 5)] [InlineData(7, 2)] [InlineData(9, 3)] [InlineData(10, 3)] [InlineData(11, 3)]
    public void TwoKillsInOneStepPastAThresholdPanOn(int scene, int threshold)
    {
        Play(scene);
        Run("hold Action1 2.5");
        // E.g. scene 6: four single kills, then "kill 2" takes the count from 4 to 6, past 5, and
        // goArrow must still play.
        for (int dead = 1; dead < threshold; dead++) Run("kill");
        Run("wait 0.5");
        printed.Clear();
        Run("kill 2");
        Assert.Contains("sound goArrow", printed);
    }
}
