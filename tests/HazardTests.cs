/*
 * Under seed 84 a warning banner appears shortly after arcade mode starts, showing W and six suit
 * symbols while it runs and WARNING once it is gone; the test then checks that every circle the
 * inflate passed over grew by exactly 5 and that the Inflate sound played.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HazardTests
{
    [Fact]
    public void TheBannerSpellsWarningThenTheInflatesGrowTheCirclesInTheirPath()
    {
        using var game = new Game(84);
        game.Run("frames 5", "click ArcadeMode");
        game.Until(() => SpawnBonusMalusManager.WarningMessage != null, 5);
        Text banner = SpawnBonusMalusManager.WarningMessage.transform.FindChild("Text").GetComponent<Text>();
        game.Run("frames 30");
        Assert.Matches("^W[♤♧♢♔♛]{6}$", banner.text);
        game.Until(() => SpawnBonusMalusManager.WarningMessage == null, 300);
        Assert.Equal("WARNING", banner.text);

        var sizes = new Dictionary<CircleManager, float>();
        game.Until(() =>
        {
            // Widths are recorded only while a circle is not yet hovered, so each stored value is
            // its size just before the inflate reached it.
            foreach (CircleManager c in Game.Circles.Cast<Transform>().Select(t => t.GetComponent<CircleManager>()).Where(c => !c.HoveredByInflate))
                sizes[c] = c.GetComponent<RectTransform>().sizeDelta.x;
            return SpawnBonusMalusManager.InflateObj.transform.childCount == 0;
        }, 200);
        game.Run("frames 20");
        List<CircleManager> grown = sizes.Keys.Where(c => c != null && c.HoveredByInflate).ToList();
        Assert.NotEmpty(grown);
        foreach (CircleManager circle in grown)
            Assert.Equal(sizes[circle] + 5, circle.GetComponent<RectTransform>().sizeDelta.x, 3);
        Assert.Matches(@"EffectsSound \(volume 1\):.*Inflate", game.Run("show"));
    }
}
