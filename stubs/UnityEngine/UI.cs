// Stand-in of Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): the members the
// game scripts call, plus the calls a slider or pointer event makes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
        public int fontSize { get; set; } = 14;
    }

    public class Mask : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;
        /// <summary>The value-changed calls: each a target, a method and its argument.</summary>
        public readonly List<(GameObject target, string method, object argument)> Calls = new List<(GameObject, string, object)>();

        public float value { get => current; set => current = value < 0 ? 0 : value > maxValue ? maxValue : value; }

        /// <summary>Sets the value as the player's drag would, and makes the value-changed calls.</summary>
        public void Slide(float to)
        {
            value = to;
            foreach (var call in Calls) call.target.SendMessage(call.method, call.argument);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, PointerClick }

    public class EventTrigger : Behaviour
    {
        public class Call
        {
            public EventTriggerType type;
            public GameObject target;
            public string method;
            public object argument;
        }

        public List<Call> Calls = new List<Call>();

        public EventTrigger Add(EventTriggerType type, GameObject target, string method, object argument = null)
        {
            Calls.Add(new Call { type = type, target = target, method = method, argument = argument });
            return this;
        }

        internal void Send(EventTriggerType type)
        {
            foreach (Call call in Calls.Where(c => c.type == type).ToList()) call.target.SendMessage(call.method, call.argument);
        }

        internal override Component Copy()
        {
            var copy = new EventTrigger();
            foreach (Call c in Calls) copy.Add(c.type, c.target, c.method, c.argument);
            return copy;
        }

        /// <summary>A call whose target lies inside the copied hierarchy goes to the copy.</summary>
        internal void Retarget(Dictionary<GameObject, GameObject> copies)
        {
            foreach (Call c in Calls)
                if (copies.TryGetValue(c.target, out GameObject copy)) c.target = copy;
        }
    }
}
