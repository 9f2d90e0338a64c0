/*
 * Tests the bonuses that arcade mode offers. Each test runs under its own seed, clicks a bonus of
 * one kind by its clone name, and waits until its effect is live in Slot1. The checks then cover a
 * larger bite per click while the bonus lasts, timers frozen and then released by ClearSlot1, a
 * copy of a kind already held fading away instead of taking a second slot, slower timers with a
 * gauge drained per second, and a dome that follows the pointer and reduces circles within its
 * reach.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BonusTests
{
    static Transform Slot(int n) => GameObject.Find("Slot" + n).transform;
    /// <summary>The first plain circle whose timer has started.</summary>
    static Transform PlainCircle() => Game.Circles.Cast<Transform>().First(c => c.GetComponent<CircleManager>() != null && Game.Timer(c) < 1);

    /// <summary>Clicks the bonus of the first roll, waits until its effect has started in Slot1, and one frame more for the circles to show it.</summary>
    static Transform ClickFirstBonusIntoSlot1(Game game, string kind, System.Func<bool> started)
    {
        // The 25 frames after arcade mode starts give the first bonus time to appear before it is
        // clicked by name.
        game.Run("frames 5", "click ArcadeMode", "frames 25", "click " + kind);
        game.Until(started, 200);
        game.Run("frames 1");
        // Single fails unless Slot1 holds exactly one child, the bonus that was just clicked.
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
        // One click takes click power plus the bonus extra off the circle's target size: a 60-wide
        // circle with an extra of 5 is aimed at 51.7.
        Assert.Equal(size - 3.3f - extra, circle.GetComponent<CircleManager>().NewCircleSize.x, 3);

        Assert.Contains("ClearSlot1 at", game.Run("show"));
        // Up to 600 frames are allowed for the bonus fill to run out; the bonus is then destroyed
        // and its extra is back at 0, with the game still running.
        game.Until(() => bonus == null, 600);
        Assert.False(Game.Manager.GameOver);
        Assert.Equal(0, CircleManager.NewCircleSizeBonusValue.x);
    }

    [Fact]
    public void ACopyOfAKindInASlotFadesAwayAndClearSlotEndsABonusAtOnce()
    {
        using var game = new Game(181);
        Transform first = ClickFirstBonusIntoSlot1(game, "BonusTimeBreak(Clone)", () => CircleManager.TimeBreak);
        Transform circle = PlainCircle();
        float fill = Game.Timer(circle);
        game.Run("frames 60");
        Assert.Equal(fill, Game.Timer(circle));
        // One child in BonusContainer means a second time-break bonus is being offered while the
        // first still holds Slot1.
        game.Until(() => GameObject.Find("BonusContainer").transform.childCount == 1, 400);
        Transform copy = GameObject.Find("BonusContainer").transform.Cast<Transform>().Single();
        game.Run("frames 20", "click BonusTimeBreak(Clone)");
        game.Until(() => copy == null, 30);
        Assert.Equal(0, Slot(2).childCount);
        Assert.True(first != null);

        // ClearSlot1 destroys the running bonus at once and turns TimeBreak off, so ten frames
        // later the circle timer has started falling again.
        game.Run("click ClearSlot1", "frames 1");
        Assert.True(first == null);
        Assert.False(CircleManager.TimeBreak);
        game.Run("frames 10");
        Assert.True(Game.Timer(circle) < fill);
    }

    [Fact]
    public void IncrementLifeCirclesSlowsTheCirclesTimers()
    {
        using var game = new Game(26);
        Transform bonus = ClickFirstBonusIntoSlot1(game, "BonusIncrementLifeCircles(Clone)", () => CircleManager.DestroyCirclesSpeedBonusValue > 0);
        Transform circle = PlainCircle();
        float fill = Game.Timer(circle);
        game.Run("frames 10");
        // The bonus value is taken off the 0.005 a circle timer loses each frame: a value of 0.002
        // leaves 10 × 0.003 = 0.03 over ten frames.
        Assert.Equal(10 * (0.005f - CircleManager.DestroyCirclesSpeedBonusValue), fill - Game.Timer(circle), 3);

        Engine.DeltaTime = 1f / 30;
        float gauge = bonus.GetComponent<Image>().fillAmount;
        game.Run("frames 10");
        // At 1/30 s a frame, ten frames count as twenty normal ones, so the gauge loses 20 × 0.002
        // = 0.04.
        Assert.Equal(20 * 0.002f, gauge - bonus.GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void TheDomeFollowsThePointerAndAClickReducesTheCirclesWithinItsRangeUntilItIsCleared()
    {
        using var game = new Game(6);
        ClickFirstBonusIntoSlot1(game, "BonusDome(Clone)", () => GameObject.Find("Dome(Clone)") != null);
        Transform dome = GameObject.Find("Dome(Clone)").transform;
        Assert.Equal("Canvas", dome.parent.name);
        game.Run("mouse 300 200", "frames 1");
        // Screen point (300, 200) is world (-1, -1) under the stub's mapping, and mapping the dome
        // back gives the same screen point.
        Assert.Equal(new Vector3(300, 200, 0), Camera.WorldToScreenPoint(dome.position));
        float size = dome.GetComponent<RectTransform>().sizeDelta.x;
        // Each ring is the dome width divided by its factor and rounded: a 200-wide dome gives
        // rings of 160, 121 and 82.
        foreach (var (ring, scale) in new[] { (1, 1.25f), (2, 1.65f), (3, 2.45f) })
            Assert.Equal(Mathf.Round(size / scale), dome.FindChild("SelectionCircle" + ring).GetComponent<RectTransform>().sizeDelta.x);

        Transform circle = PlainCircle();
        Vector3 place = Camera.WorldToScreenPoint(circle.position);
        // The pointer sits one circle width to the right of the circle's centre, off the circle
        // itself, so show reports it is over nothing.
        string pointer = $"mouse {place.x + circle.GetComponent<RectTransform>().sizeDelta.x} {place.y}";
        Assert.Contains("over nothing", game.Run(pointer, "show"));
        float circleSize = circle.GetComponent<RectTransform>().sizeDelta.x;
        game.Run("click", "frames 1");
        Assert.True(dome.FindChild("SelectionCircle1").GetComponent<Image>().color.a > 0);
        // Although the pointer missed the circle, the dome's reach takes exactly one click power,
        // 3.3, off its target size.
        Assert.Equal(circleSize - 3.3f, circle.GetComponent<CircleManager>().NewCircleSize.x, 3);

        game.Run("click ClearSlot1");
        Assert.True(dome == null);
        // With the dome cleared, the same click off the circle takes nothing more, so its size
        // stops at the earlier target.
        game.Run(pointer, "click", "frames 1");
        Assert.Equal(circleSize - 3.3f, circle.GetComponent<RectTransform>().sizeDelta.x, 3);
    }
}
