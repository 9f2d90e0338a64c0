/*
 * Tests the pause menu. P stops circle timers and spawning and P again resumes them, and leaving
 * through Cancel and PauseReturnToMenu goes back to the menu with no statistics submitted and
 * click power reset. From pause, picking the mode already running resumes it with its circles,
 * while picking the other mode clears them. The last test follows the hover light across the menu
 * buttons through their Mask images.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
    static Image Fill(string path) => GameObject.Find(path.Split('/')[0]).transform.FindChild(path.Split('/')[1]).GetComponent<Image>();
    /// <summary>
    /// The last circle in the container is read, so the comparisons below hold only while the
    /// circle count stays the same.
    /// </summary>
    static float Timer => Game.Timer(Game.Circles.Cast<Transform>().Last());

    [Fact]
    public void PauseFreezesTheGameAndLeavingFromPauseRestoresTheMenuWithoutStatistics()
    {
        using var game = new Game();
        game.Run("frames 5", "click ArcadeMode", "frames 70", "key P", "frames 1");
        Assert.True(Game.Manager.GamePaused && Game.Shown("PauseMenu"));
        Assert.Equal("Game Paused", Game.Text("GamePausedText"));
        float timer = Timer;
        game.Run("frames 120");
        // After 120 paused frames the timer has not moved and no circle has been spawned or
        // removed.
        Assert.Equal(timer, Timer);
        Assert.Equal(2, Game.Circles.childCount);

        game.Run("key P", "frames 30");
        Assert.False(Game.Manager.GamePaused || Game.Shown("PauseMenu"));
        Assert.True(Timer < timer);
        Assert.Matches("PauseOn, PauseOff", game.Run("show"));

        game.Run("key Cancel", "frames 1", "click PauseReturnToMenu", "frames 2");
        Assert.True(Game.Manager.GameOver && Game.Shown("PauseMenu") && Game.Shown("Logo"));
        Assert.False(Game.Shown("GUIStats") || Game.Shown("GUIClickDelay") || Game.Shown("ExternalFrameGameOver"));
        // Leaving from pause submits nothing, unlike a game that ends by running out of click
        // power.
        Assert.Empty(Application.Calls);
        Assert.Equal(3.3f, Game.Manager.ClickPower);
        Assert.Equal("", Game.Text("GamePausedText"));
        // Find gives null here, so the pause menu's return button is no longer active once the
        // main menu is back.
        Assert.Null(GameObject.Find("PauseReturnToMenu"));
        game.Run("key P", "frames 1");
        Assert.True(Game.Shown("PauseMenu"));
    }

    [Fact]
    public void TheRunningModeResumesWithItsCirclesAndTheOtherModeWipesThem()
    {
        using var game = new Game();
        game.Run("frames 5", "click ArcadeMode", "frames 70", "key P", "frames 1", "click ArcadeMode", "frames 1");
        Assert.False(Game.Manager.GamePaused);
        Assert.Equal(2, Game.Circles.childCount);

        game.Run("key P", "frames 1", "click BossRush", "frames 1");
        Assert.Equal(1, Game.Manager.GameMode);
        Assert.Equal(0, Game.Circles.childCount);
        Assert.True(Game.Shown("GUIBoss"));
    }

    [Fact]
    public void TheLightFollowsThePointerAcrossTheMenuButtons()
    {
        using var game = new Game();
        game.Run("frames 20");
        // With the pointer on no button, NewGame's mask and its last image are both full.
        Assert.Equal(1, Fill("NewGame/Mask").fillAmount);
        Assert.Equal(1, GameObject.Find("NewGame").GetComponentsInChildren(typeof(Image)).Cast<Image>().Last().fillAmount);

        // Screen point (400, 400) is world (0, 1) under the stub's mapping; the light then moves
        // to NewBossRush, NewGame's mask is deactivated and its last image is emptied.
        game.Run("mouse 400 400", "frames 20");
        Assert.False(GameObject.Find("NewGame").transform.FindChild("Mask").gameObject.activeSelf);
        Assert.Equal(1, Fill("NewBossRush/Mask").fillAmount);
        Assert.Equal(0, GameObject.Find("NewGame").GetComponentsInChildren(typeof(Image)).Cast<Image>().Last().fillAmount);
    }
}
