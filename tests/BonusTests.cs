using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BonusTests
{
    static Transform Slot(int n) => GameObject.Find("Slot" + n).transform;

    /// <summary>Clicks the bonus of the first roll and waits until its effect has started in Slot1.</summary>
    static Transform ClickFirstBonusIntoSlot1(Game game, string kind, System.Func<bool> started)
    {
        game.Run("frames 5", "click ArcadeMode", "frames 25", "click " + kind);
        game.Until(started, 200);
        return Slot(1).Cast<Transform>().Single();
    }

    [Fact]
    public void AClickedBonusGoesIntoASlotAndTakesMoreFromEachClickUntilItsFillRunsOut()
    {
        using var game = new Game(28);
        Transform bonus = ClickFirstBonusIntoSlot1(game, "BonusIncrementReducingCircles(Clone)", () => CircleManager.NewCircleSizeBonusValue.x > 0);
        float extra = CircleManager.NewCircleSizeBonusValue.x;
        Assert.InRange(extra, 1, 99);

        Transform circle = Game.Circles.Cast<Transform>().First();
        float size = circle.GetComponent<RectTransform>().sizeDelta.x;
        game.PointAt(circle);
        game.Run("click");
        Assert.Equal(size - 3.3f - extra, circle.GetComponent<CircleManager>().NewCircleSize.x, 3);

        Assert.Contains("ClearSlot1 at", game.Run("show"));
        game.Until(() => bonus == null, 600);
        Assert.False(Game.Manager.GameOver);
        Assert.Equal(0, CircleManager.NewCircleSizeBonusValue.x);
    }

    [Fact]
    public void ACopyOfAKindInASlotFadesAwayAndClearSlotEndsABonusAtOnce()
    {
        using var game = new Game(181);
        Transform first = ClickFirstBonusIntoSlot1(game, "BonusTimeBreak(Clone)", () => CircleManager.TimeBreak);
        game.Until(() => GameObject.Find("BonusContainer").transform.childCount == 1, 400);
        Transform copy = GameObject.Find("BonusContainer").transform.Cast<Transform>().Single();
        game.Run("frames 20", "click BonusTimeBreak(Clone)");
        game.Until(() => copy == null, 30);
        Assert.Equal(0, Slot(2).childCount);
        Assert.True(first != null);

        game.Run("click ClearSlot1", "frames 1");
        Assert.True(first == null);
        Assert.False(CircleManager.TimeBreak);
    }
}
