using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the Player on the real scene with a prefs file of its own.</summary>
public sealed class Game : IDisposable
{
    public readonly string Prefs;
    public readonly Player Player;

    public Game(int seed = 1, string prefs = null)
    {
        Prefs = prefs ?? Path.GetTempFileName();
        if (prefs == null) File.Delete(Prefs);
        Player = new Player(seed, Prefs);
    }

    /// <summary>Runs the commands; fails on any error they print.</summary>
    public string Run(params string[] commands)
    {
        string output = string.Concat(commands.Select(Player.Run));
        Assert.DoesNotContain("error", output);
        return output;
    }

    public static GameManager Manager => Camera.main.GetComponent<GameManager>();
    public static bool Shown(string name) => GameObject.Find(name).GetComponent<Animator>().Shown;
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static Transform Circles => GameObject.Find("CirclesContainer").transform;
    public static float Timer(Transform circle) => circle.FindChild("TimeRemainingProgressbar").GetComponent<Image>().fillAmount;

    /// <summary>Points at the object, as `mouse X Y` with its screen place would.</summary>
    public string PointAt(Transform target)
    {
        Vector3 screen = Camera.WorldToScreenPoint(target.position);
        return Run($"mouse {screen.x} {screen.y}");
    }

    /// <summary>Points at the circle and clicks until it is reduced.</summary>
    public void Reduce(Transform circle)
    {
        PointAt(circle);
        for (int i = 0; i < 30 && circle != null; i++) Run("click", "frames 5");
        Assert.True(circle == null, "the circle is still there");
    }

    /// <summary>Runs frames one at a time until the condition holds.</summary>
    public void Until(Func<bool> condition, int frames = 3000)
    {
        for (int i = 0; i < frames && !condition(); i++) Run("frames 1");
        Assert.True(condition(), "not reached in " + frames + " frames");
    }

    public void Dispose() => File.Delete(Prefs);
}
