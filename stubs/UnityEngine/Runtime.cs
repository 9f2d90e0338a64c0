// Stand-in of the Unity runtime services the game scripts call: Camera, Animator, AudioSource, Resources,
// PlayerPrefs, Time, Input, Debug, Application and WaitForSeconds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity gives the first enabled camera tagged MainCamera; this stub gives the first root
        /// object carrying any Camera, with no tag check.
        /// </summary>
        public static Camera main => Engine.Roots.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Screen 800×600, 100 pixels a world unit around the centre.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 400) / 100, (p.y - 300) / 100, 0);

        /// <summary>
        /// Static here, while in Unity this is an instance method that uses that camera's
        /// projection; this stub always uses the fixed 800×600 mapping.
        /// </summary>
        public static Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100 + 400, p.y * 100 + 300, 0);
    }

    /// <summary>Two states, Show and Hide; any trigger flips it. A state may carry a place applied on entry.</summary>
    public class Animator : Behaviour
    {
        public bool Shown;
        public Vector2? ShowPosition, HidePosition;

        public void SetTrigger(string name) => SetState(!Shown);

        public void SetState(bool shown)
        {
            Shown = shown;
            Vector2? place = shown ? ShowPosition : HidePosition;
            if (place.HasValue) transform.anchoredPosition = place.Value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = Shown ? "Show" : "Hide" };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Keeps what was played for the host to show.</summary>
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public List<string> Played = new List<string>();

        public void Play() => Played.Add("play " + clip.name);
        public void PlayOneShot(AudioClip oneShot) => Played.Add(oneShot.name);
    }

    /// <summary>The assets the scene registers under their paths; they are not in the scene.</summary>
    public static class Resources
    {
        internal static readonly List<KeyValuePair<string, Object>> Assets = new List<KeyValuePair<string, Object>>();

        public static void Register(string path, Object asset)
        {
            if (asset is GameObject prefab) Engine.Roots.Remove(prefab);
            asset.name = path.Split('/').Last();
            Assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        public static Object Load(string path, Type systemTypeInstance) =>
            Assets.Where(a => a.Key == path && systemTypeInstance.IsInstanceOfType(a.Value)).Select(a => a.Value).FirstOrDefault();

        public static Object[] LoadAll(string path, Type systemTypeInstance) =>
            Assets.Where(a => a.Key.StartsWith(path + "/") && systemTypeInstance.IsInstanceOfType(a.Value)).Select(a => a.Value).ToArray();
    }

    /// <summary>Kept in a text file of key=value lines whose path the host sets.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static string Path
        {
            get => file;
            set
            {
                file = value;
                values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;

        public static float GetFloat(string key) =>
            values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>
        /// Each set rewrites the whole file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.DeltaTime;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.MousePosition;
        public static bool GetMouseButtonDown(int button) => Engine.ClickedButton == button;
        public static bool GetButton(string buttonName) => Engine.HeldButtons.Contains(buttonName);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>The hosting page: keeps each call with its arguments.</summary>
    public static class Application
    {
        public static readonly List<string> Calls = new List<string>();

        public static void ExternalCall(string functionName, params object[] args) =>
            Calls.Add(functionName + "(" + string.Join(", ", args) + ")");
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
