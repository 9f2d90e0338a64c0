/*
 * Tests drive a Game through scripted commands ("frames", "slide", "click") and check what the
 * scene shows: setting labels, AudioSource volumes and played clips, badge colours, notices and
 * saved best results. The second and third tests pass one prefs file to two Game instances, so a
 * value written by the first run is what the next run reads. Label and Sound find objects by name
 * in the scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Reads the Text of the "Name" child under the named setting object.
    /// </summary>
    static string Label(string setting) => GameObject.Find(setting).transform.FindChild("Name").GetComponent<Text>().text;
    static AudioSource Sound(string name) => GameObject.Find(name).GetComponent<AudioSource>();

    [Fact]
    public void TheSlidersSetTheirLabelsAndVolumesAndBgm1PlaysOrigin()
    {
        using var game = new Game();
        game.Run("frames 1");
        // The two labels pad differently, so each expected string keeps its exact spacing.
        Assert.Equal("  Music            100%", Label("MusicSetting"));
        Assert.Equal("  Effects       100%", Label("EffectsSetting"));

        // A slider value of 33.6 is expected to show as 34% with volume 0.34, not 0.336.
        game.Run("slide MusicSlider 74", "slide EffectsSlider 33.6", "frames 1");
        Assert.Equal("  Music            74%", Label("MusicSetting"));
        Assert.Equal(0.74f, Sound("MusicSound").volume, 5);
        Assert.Equal("  Effects       34%", Label("EffectsSetting"));
        Assert.Equal(0.34f, Sound("EffectsSound").volume, 5);

        game.Run("click BGM1");
        Assert.Equal(new[] { "play Origin" }, Sound("MusicSound").Played);
    }

    [Fact]
    public void BestResultsAreSavedAndLoadedByTheNextRun()
    {
        using var first = new Game();
        first.Run("frames 5", "click ArcadeMode", "frames 2");
        // Reducing one circle is what makes the next run report "Max Reduced Circles: 1".
        first.Reduce(Game.Circles.Cast<Transform>().First());
        int score = Game.Manager.Score;
        // These frames are the only steps between the slide and the second Game reading
        // first.Prefs.
        first.Run("slide MusicSlider 74", "frames 200");

        var second = new Game(2, first.Prefs);
        // Load is called explicitly before MusicVolume is checked.
        Game.Manager.Load();
        Assert.Equal(0.74f, Game.Manager.MusicVolume, 5);
        second.Run("frames 1");
        Assert.Equal($"HighScore: {score}\nMax Reduced Circles: 1\nMax Boss Destroyed: 0", Game.Text("MaxScores"));
    }

    [Fact]
    public void ABestScoreOf1000UnlocksItsBadgeTheNewMusicAndBothNoticesOnce()
    {
        string prefs = Path.GetTempFileName();
        // Seeds a best score of 1000 so the first frame already meets the 1000 badge; the 10000
        // badge stays red.
        File.WriteAllText(prefs, "GameAlreadySaved=1\nBestScore=1000\n");
        using var game = new Game(1, prefs);
        game.Run("frames 1");
        Assert.Equal(Color.green, GameObject.Find("Scorex1000").GetComponent<Image>().color);
        Assert.Equal(Color.red, GameObject.Find("Scorex10000").GetComponent<Image>().color);
        Assert.Equal("You have unlocked an achievement", Game.Text("NotificationsText"));
        Assert.True(Game.Shown("NotificationsBorder"));
        Assert.EndsWith("\nTheFatRat - Windfall", Game.Text("InfoDevelopment"));
        // The achievement notice is gone after 120 frames; 60 more bring the BGM notice, and the
        // Notification clip has then played twice.
        game.Run("frames 120");
        Assert.False(Game.Shown("NotificationsBorder"));
        game.Run("frames 60");
        Assert.Equal("You have unlocked new BGM", Game.Text("NotificationsText"));
        Assert.Equal(2, Sound("EffectsSound").Played.Count(s => s == "Notification"));
        game.Run("click BGM");
        Assert.Equal("play Windfall", Sound("MusicSound").Played.Last());

        // A new run on the same prefs keeps the badge but plays no effect, so each notice appears
        // only once.
        new Game(1, prefs).Run("frames 200");
        Assert.Equal(Color.green, GameObject.Find("Scorex1000").GetComponent<Image>().color);
        Assert.Empty(Sound("EffectsSound").Played);
    }
}
