// Stand-in of the Unity player: loads the scene, then reads one command a line and drives frames and input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    static readonly string[] Listed = { "CirclesContainer", "BonusContainer", "ScoreNotifierContainer", "Slot1", "Slot2", "Slot3", "Slot4", "Slot5" };

    public Player(int seed, string prefsPath) => Scene.Load(seed, prefsPath);

    public static int Main(string[] args)
    {
        int seed = Environment.TickCount;
        string prefs = "PlayerPrefs.txt";
        for (int i = 0; i + 1 < args.Length; i += 2)
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
            else if (args[i] == "--prefs") prefs = args[i + 1];
        var player = new Player(seed, prefs);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Console.Write(player.Run(line));
        return 0;
    }

    /// <summary>Runs one command; returns what it prints.</summary>
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return "";
                case "frames": Frames(int.Parse(words[1])); return "";
                case "mouse": Engine.MousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); return "";
                case "click" when words.Length == 1 || words[1] == "right": Click(words.Length == 1 ? 0 : 1); return "";
                case "click": return ClickOn(words[1]);
                case "key":
                    Engine.HeldButtons.Add(words[1]);
                    Frames(1);
                    return "";
                case "slide": Find(words[1]).GetComponent<Slider>().Slide(float.Parse(words[2])); return "";
                case "show": return Show();
                default: return "unknown command: " + line + "\n";
            }
        }
        catch (Exception e)
        {
            while (e.InnerException != null) e = e.InnerException;
            return "error: " + line + ": " + e.Message + "\n";
        }
        finally
        {
            // Held buttons and the click last only for the frames run by one command, so a later
            // frames command runs with nothing pressed, whereas in a Unity player a button stays
            // down until it is released.
            Engine.HeldButtons.Clear();
            Engine.ClickedButton = -1;
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    static void Click(int button)
    {
        Engine.ClickedButton = button;
        Engine.HeldButtons.Add(button == 0 ? "Fire1" : "Fire2");
        Frames(1);
    }

    string ClickOn(string name)
    {
        Vector3 screen = Camera.WorldToScreenPoint(Find(name).transform.position);
        if (screen.x < 0 || screen.x > 800 || screen.y < 0 || screen.y > 600) return "error: " + name + " is off screen\n";
        Engine.MousePosition = screen;
        Click(0);
        return "";
    }

    static IEnumerable<GameObject> Active => Engine.Roots.ToList().SelectMany(Engine.Walk);

    static string Describe(GameObject g, int depth)
    {
        Vector3 p = Camera.WorldToScreenPoint(g.transform.position);
        float size = g.transform.sizeDelta.x * g.transform.lossyScale * 100;
        Graphic graphic = g.GetComponent<Graphic>();
        return $"{new string(' ', 2 * depth)}{g.transform.parent.name}/{g.name} at ({p.x:0}, {p.y:0}) size {size:0.#}{(graphic == null ? "" : " color " + graphic.color)}\n";
    }

    static void List(StringBuilder text, GameObject g, int depth)
    {
        foreach (Transform child in g.transform)
            if (child.gameObject.activeSelf && !child.name.StartsWith("TimeRemaining"))
            {
                text.Append(Describe(child.gameObject, depth));
                List(text, child.gameObject, depth + 1);
            }
    }

    /// <summary>Prints the screen as a player would read it.</summary>
    public string Show()
    {
        var text = new StringBuilder($"== frame {Engine.FrameCount}, pointer ({Engine.MousePosition.x:0}, {Engine.MousePosition.y:0})"
                                     + $" over {Engine.ObjectAt(Engine.MousePosition)?.name ?? "nothing"}\n");
        foreach (GameObject g in Active)
            if (g.GetComponent<Text>() is Text t && t.text != "") text.Append($"text {g.name}: {t.text.Replace("\n", " | ")}\n");
        text.Append(string.Join(", ", Active.Where(g => g.GetComponent<Animator>() != null)
            .Select(g => g.name + " " + (g.GetComponent<Animator>().Shown ? "Show" : "Hide"))) + "\n");
        foreach (GameObject g in Active)
        {
            if (Listed.Contains(g.name)) List(text, g, 1);
            else if (g.GetComponent<ClearBonusSlotsManager>() != null && g.GetComponent<Image>().color.a > 0) text.Append(Describe(g, 1));
            else if (new[] { "WarningMessage", "Inflates", "Dome" }.Any(g.name.StartsWith))
            {
                text.Append(Describe(g, 1));
                List(text, g, 2);
            }
        }
        text.Append("fills: " + string.Join(", ", Active.Where(g => g.GetComponent<Image>() is Image i && i.fillAmount < 1)
            .Select(g => $"{g.transform.parent.name}/{g.name} {g.GetComponent<Image>().fillAmount:0.###} {g.GetComponent<Image>().color}")) + "\n");
        text.Append("badges: " + string.Join(", ", Scene.Badges.Select(b => b + " " + Active.First(g => g.name == b).GetComponent<Image>().color)) + "\n");
        text.Append("BGM button " + (GameObject.Find("BGM") != null ? "active" : "inactive") + "\n");
        foreach (GameObject g in Active.Where(g => g.GetComponent<AudioSource>() != null))
        {
            AudioSource source = g.GetComponent<AudioSource>();
            text.Append($"{g.name} (volume {source.volume:0.##}): {string.Join(", ", source.Played)}\n");
            source.Played.Clear();
        }
        text.Append("page calls: " + string.Join(", ", Application.Calls) + "\n");
        Application.Calls.Clear();
        return text.ToString();
    }
}
