/*
 * Tests the grouped circle in arcade mode. Reducing every part is expected to score the group
 * once, raise the score multiplier and click power, and count one destroyed circle. Leaving one
 * part to run out is expected to show "Missed" with no score. Group finds the first child of
 * Game.Circles named SuperCircle..., or null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SuperCircleTests
{
    static Transform Group => Game.Circles.Cast<Transform>().FirstOrDefault(t => t.name.StartsWith("SuperCircle"));

    /// <summary>Starts arcade and waits for the first super circle to fade in.</summary>
    static Transform[] FirstGroupParts(Game game)
    {
        game.Run("frames 5", "click ArcadeMode");
        game.Until(() => Group != null);
        game.Run("frames 25");
        return Group.Cast<Transform>().ToArray();
    }

    [Fact]
    public void ReducingEveryPartScoresTheGroupOnce()
    {
        using var game = new Game();
        Transform[] parts = FirstGroupParts(game);
        foreach (Transform part in parts) game.Reduce(part);
        game.Until(() => Game.Manager.ReducedSuperCircles == 1);
        // With 3 parts this expects 180, while the notifier line expects Score +90.
        Assert.Equal(2 * 30 * parts.Length, Game.Manager.Score);
        Assert.Equal(1.1f, Game.Manager.ScoreMultiplier, 4);
        // Expected click power is 3.3 less 0.0001.
        Assert.Equal(3.3f - 0.0001f, Game.Manager.ClickPower, 5);
        Assert.Contains("Circles Destroyed: 1", Game.Text("GameInfo"));
        Assert.Contains("text Notifier(Clone): Score +" + 30 * parts.Length, game.Run("frames 1", "show"));
    }

    [Fact]
    public void APartLeftToRunOutMissesTheGroup()
    {
        using var game = new Game();
        Transform[] parts = FirstGroupParts(game);
        Transform group = Group;
        float x = group.localPosition.x;
        // parts[0] is left alone; Unity's == reports it as null once it is destroyed.
        foreach (Transform part in parts.Skip(1)) game.Reduce(part);
        game.Until(() => parts[0] == null);
        Assert.Contains("MissedCircle", game.Run("show"));
        game.Run("frames 2");
        // The miss notifier is found by the group's x, captured before the parts vanished.
        Transform notifier = GameObject.Find("ScoreNotifierContainer").transform.Cast<Transform>().Single(n => n.localPosition.x == x);
        Assert.Equal("Missed", notifier.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(0, Game.Manager.ReducedSuperCircles + Game.Manager.Score);
        game.Until(() => group == null, 30);
    }
}
