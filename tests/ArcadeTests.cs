using System.Linq;
using UnityEngine;
using Xunit;

public class ArcadeTests
{
    [Fact]
    public void StartingAnArcadeGameShowsTheStatsAndSpawnsCircles()
    {
        using var game = new Game();
        string menu = game.Run("frames 5", "show");
        Assert.Contains("PauseMenu Show", menu);
        Assert.True(Game.Shown("Logo"));
        Assert.False(Game.Shown("GUIStats"));

        string play = game.Run("click ArcadeMode", "frames 120", "show");
        Assert.Contains("GUIStats Show, GUIClickDelay Show", play);
        Assert.Contains("Logo Hide", play);
        Assert.Contains("PauseMenu Hide", play);
        Assert.Equal("Score: 0\nScore Multiplier: 1\nClick Power: 3.3\nCircles Destroyed: 0", Game.Text("GameInfo"));
        Assert.Equal(2, Game.Circles.childCount);
        foreach (Transform circle in Game.Circles)
            Assert.InRange(circle.localPosition.x, -180, 180);
        Assert.Contains("EffectsSound (volume 1): Click", play);
    }
}
