// Stand-in of the Unity player loop: the scene's roots, the frame (pointer events, Start, Update,
// InvokeRepeating, coroutines, end-of-frame destroys, time) and the input the host feeds it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The length of a frame: 1/60 s, unless a test sets another frame rate.</summary>
        public static float DeltaTime = 1f / 60;

        public static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<GameObject> PendingDestroy = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Repeating> Invokes = new List<Repeating>();
        static GameObject hovered;

        public static int FrameCount { get; private set; }
        public static double Now { get; private set; }

        /// <summary>The pointer in screen pixels (800×600, y up).</summary>
        public static Vector3 MousePosition;
        /// <summary>The mouse button clicked in the next frame: 0 left, 1 right, -1 none.</summary>
        public static int ClickedButton = -1;
        /// <summary>The buttons held during the next frame (Fire1, Fire2, P, Cancel).</summary>
        public static readonly HashSet<string> HeldButtons = new HashSet<string>();

        internal class Repeating
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double next;
            public float rate;
        }

        /// <summary>Empties the scene and the clock, as at a fresh start of the player.</summary>
        public static void Reset()
        {
            Roots.Clear();
            PendingDestroy.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            hovered = null;
            FrameCount = 0;
            DeltaTime = 1f / 60;
            Now = 0;
            MousePosition = Vector3.zero;
            ClickedButton = -1;
            HeldButtons.Clear();
            Resources.Assets.Clear();
            Application.Calls.Clear();
        }

        /// <summary>The object and its active descendants, depth first; nothing when it is inactive.</summary>
        public static IEnumerable<GameObject> Walk(GameObject g)
        {
            if (!g.activeSelf) yield break;
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                foreach (GameObject d in Walk(child.gameObject)) yield return d;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName, startFrame = FrameCount };
            if (Step(c)) Coroutines.Add(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
        static bool Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Now + wait.seconds : 0;
            return true;
        }

        /// <summary>The topmost active object with an EventTrigger whose rect holds the point.</summary>
        public static GameObject ObjectAt(Vector3 screen)
        {
            Vector3 p = Camera.main.ScreenToWorldPoint(screen);
            return Roots.ToList().SelectMany(Walk).LastOrDefault(g =>
            {
                if (g.GetComponent<EventTrigger>() == null) return false;
                Vector3 c = g.transform.position;
                Vector2 half = g.transform.sizeDelta * (g.transform.lossyScale / 2);
                return Math.Abs(p.x - c.x) <= half.x && Math.Abs(p.y - c.y) <= half.y;
            });
        }

        public static void Frame()
        {
            GameObject now = ObjectAt(MousePosition);
            if (now != hovered)
            {
                if (hovered != null) hovered.GetComponent<EventTrigger>().Send(EventTriggerType.PointerExit);
                if (now != null) now.GetComponent<EventTrigger>().Send(EventTriggerType.PointerEnter);
                hovered = now;
            }
            if (ClickedButton >= 0 && now != null) now.GetComponent<EventTrigger>().Send(EventTriggerType.PointerClick);

            List<MonoBehaviour> scripts = Roots.ToList().SelectMany(Walk).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started && s.enabled))
            {
                s.started = true;
                if (Call(s, "Start") is IEnumerator routine) StartCoroutine(s, routine, null);
            }
            foreach (MonoBehaviour s in scripts)
                if (s.started && s.enabled && s.gameObject.activeInHierarchy) Call(s, "Update");

            foreach (Repeating r in Invokes.ToList())
                if (Now >= r.next - 1e-9)
                {
                    r.next += r.rate;
                    r.method.Invoke(r.owner, null);
                }

            foreach (Coroutine c in Coroutines.ToList())
            {
                if (!Coroutines.Contains(c) || c.startFrame == FrameCount || Now < c.resumeAt - 1e-9) continue;
                if (!Step(c)) Coroutines.Remove(c);
            }

            foreach (GameObject g in PendingDestroy.ToList())
            {
                g.transform.Detach();
                MarkDestroyed(g);
            }
            PendingDestroy.Clear();
            Coroutines.RemoveAll(c => c.owner.destroyed);
            Invokes.RemoveAll(r => r.owner.destroyed);
            FrameCount++;
            Now += DeltaTime;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        static object Call(MonoBehaviour s, string method) =>
            s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes)?.Invoke(s, null);
    }
}
