/*
 * Plays boss rush: a lone first circle at the centre times out and costs one of three lives, while
 * reducing every child circle of the next boss destroys it, counts it and gives the life back;
 * after game over a new run starts again at 3 lives and 0 bosses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossRushTests
{
    [Fact]
    public void ATimedOutBossCostsALifeAndAClearedOneCountsAndGivesItBack()
    {
        using var game = new Game();
        game.Run("frames 5", "click BossRush", "frames 1");
        Assert.True(Game.Shown("GUIBoss") && Game.Shown("GUIStats"));
        Assert.False(Game.Shown("GUIClickDelay") || Game.Shown("Logo"));
        Assert.Equal("Remaining Lives: 3\nBoss Destroyed: 0", Game.Text("GameInfo"));
        Transform first = Game.Circles.Cast<Transform>().Single();
        Assert.Equal(new Vector3(0, 0, 0), first.localPosition);

        game.Until(() => first == null);
        Assert.Equal(2, Game.Manager.BossRushLives);
        Assert.Equal(0, Game.Manager.BossDestroyed);
        Assert.Equal(3.3f, Game.Manager.ClickPower);

        game.Until(() => Game.Circles.childCount == 1);
        Transform boss = Game.Circles.Cast<Transform>().Single();
        // ToArray copies the children first, because each reduced circle is destroyed while the
        // loop is still running.
        foreach (Transform circle in boss.Cast<Transform>().ToArray()) game.Reduce(circle);
        game.Until(() => boss == null, 5);
        Assert.Equal(1, Game.Manager.BossDestroyed);
        Assert.Equal(3, Game.Manager.BossRushLives);

        game.Until(() => Game.Manager.GameOver, 20000);
        game.Run("click ReturnToMenu", "frames 60", "click BossRush", "frames 1");
        Assert.Equal("Remaining Lives: 3\nBoss Destroyed: 0", Game.Text("GameInfo"));
    }
}
