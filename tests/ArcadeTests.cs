/*
 * Drives the real scene through menu clicks, pointer moves and frames and checks the arcade rules:
 * what starting a game shows and spawns, how a reduced circle scores and a missed one resets the
 * multiplier, how running out of click power ends the game, submits three statistics and resets on
 * returning to the menu, and how drains follow time rather than frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArcadeTests
{
    [Fact]
    public void StartingAnArcadeGameShowsTheStatsAndSpawnsCircles()
    {
        // Each Game builds a fresh Player with seed 1 and a deleted temp prefs file, and disposing
        // it deletes the file.
        using var game = new Game();
        string menu = game.Run("frames 5", "show");
        Assert.Contains("PauseMenu Show", menu);
        Assert.True(Game.Shown("Logo"));
        Assert.False(Game.Shown("GUIStats"));

        // The output of these commands is checked for both the panel states and the sound that the
        // menu click played.
        string play = game.Run("click ArcadeMode", "frames 120", "show");
        Assert.Contains("GUIStats Show, GUIClickDelay Show", play);
        Assert.Contains("Logo Hide", play);
        Assert.Contains("PauseMenu Hide", play);
        Assert.Equal("Score: 0\nScore Multiplier: 1\nClick Power: 3.3\nCircles Destroyed: 0", Game.Text("GameInfo"));
        Assert.Equal(2, Game.Circles.childCount);
        foreach (Transform circle in Game.Circles)
        {
            Assert.InRange(circle.localPosition.x, -180, 180);
            Assert.InRange(circle.localPosition.y, -180, 180);
        }
        Assert.Contains("EffectsSound (volume 1): Click", play);
    }
}

public class ArcadeRulesTests
{
    [Fact]
    public void AReducedCircleScoresAndAMissedOneResetsTheMultiplier()
    {
        using var game = new Game();
        game.Run("frames 5", "click ArcadeMode", "frames 2");
        Transform first = Game.Circles.Cast<Transform>().First();
        float size = first.GetComponent<RectTransform>().sizeDelta.x;
        game.Reduce(first);
        // The multiplier is 1 when the first circle is reduced, so the score is its starting width
        // rounded up: a width of 42.3 scores 43.
        int score = Mathf.CeilToInt(size);
        Assert.Equal(score, Game.Manager.Score);
        Assert.Equal(1.1f, Game.Manager.ScoreMultiplier, 4);
        Assert.Contains("Circles Destroyed: 1", Game.Text("GameInfo"));
        string reduced = game.Run("show");
        Assert.Contains("text Notifier(Clone): Score +" + score, reduced);
        Assert.Contains("Notifier(Clone) at", reduced);
        Assert.Contains("color (0.00, 0.39, 1.00, 1.00)", reduced);

        // Waiting until the multiplier is back at 1 lets another circle's timer run out, and the
        // unchanged score shows that a miss takes no points away.
        game.Until(() => Game.Manager.ScoreMultiplier == 1);
        string missed = game.Run("frames 1", "show");
        Assert.Contains("text Notifier(Clone): Missed", missed);
        Assert.Contains("MissedCircle", missed);
        Assert.Equal(score, Game.Manager.Score);
    }

    [Fact]
    public void ClickPowerRunningOutEndsTheGameAndSubmitsTheStatistics()
    {
        using var game = new Game();
        game.Run("frames 5", "click ArcadeMode", "frames 2");
        // One reduction makes BestReducedCircles 1; the score is read now so it can be matched
        // against the BestScore submission.
        game.Reduce(Game.Circles.Cast<Transform>().First());
        int score = Game.Manager.Score;
        game.Until(() => Game.Manager.GameOver);
        Assert.Equal(0, Game.Manager.ClickPower);
        // The list must hold exactly these three calls in this order, so any other external call
        // made during the run fails the test.
        Assert.Equal(new[] { "kongregate.stats.submit(BestReducedCircles, 1)", "kongregate.stats.submit(BestBossDestroyed, 0)",
            $"kongregate.stats.submit(BestScore, {score})" }, Application.Calls);
        // The game-over panel and the emptied container are checked one frame after GameOver is
        // set.
        game.Run("frames 1");
        Assert.True(Game.Shown("ExternalFrameGameOver"));
        Assert.False(Game.Shown("GUIStats") || Game.Shown("GUIClickDelay"));
        Assert.Equal(0, Game.Circles.childCount);

        game.Run("click ReturnToMenu", "frames 1");
        Assert.True(Game.Shown("PauseMenu") && Game.Shown("Logo"));
        Assert.False(Game.Shown("ExternalFrameGameOver"));
        Assert.Equal(3.3f, Game.Manager.ClickPower);
        Assert.Equal(1, Game.Manager.ScoreMultiplier);

        game.Run("click ArcadeMode", "frames 1");
        Assert.False(Game.Manager.GameOver || Game.Shown("PauseMenu"));
        Assert.Equal("Score: 0\nScore Multiplier: 1\nClick Power: 3.3\nCircles Destroyed: 0", Game.Text("GameInfo"));
    }

    [Fact]
    public void CircleTimersAndClickPowerDrainAsMuchASecondAtHalfTheFrameRate()
    {
        using var game = new Game();
        // At 1/30 s a frame, ten frames should take 10 × 2 × 0.005 = 0.1 off a circle timer and 10
        // × 2 × 0.01 = 0.2 off click power, twice what the same frames take at the normal rate.
        Engine.DeltaTime = 1f / 30;
        game.Run("frames 5", "click ArcadeMode");
        game.Until(() => Game.Manager.ClickPower < 3.3f);
        // A timer between 0.3 and 1 has already started and cannot run out during the 0.1 that ten
        // frames take off it.
        Transform circle = Game.Circles.Cast<Transform>().First(c => c.GetComponent<CircleManager>() != null && Game.Timer(c) is > 0.3f and < 1);
        float fill = Game.Timer(circle), power = Game.Manager.ClickPower;
        game.Run("frames 10");
        Assert.Equal(10 * 2 * 0.005f, fill - Game.Timer(circle), 3);
        Assert.Equal(10 * 2 * 0.01f, power - Game.Manager.ClickPower, 3);
    }
}
