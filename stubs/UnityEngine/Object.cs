// Stand-in of Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and the
// RectTransform that every object carries, with the members the game scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame, children included.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; a component passed here is ignored, unlike Unity, which
            // removes that component from its object.
            if (obj is GameObject go && go != null) Engine.PendingDestroy.Add(go);
        }

        /// <summary>Deep-copies a hierarchy as a root object named after the original plus "(Clone)".</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<GameObject, GameObject>();
            GameObject copy = Copy((GameObject)original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            foreach (var trigger in map.Values.SelectMany(g => g.components.OfType<EventSystems.EventTrigger>()))
                trigger.Retarget(map);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<GameObject, GameObject> map)
        {
            var copy = new GameObject(original.name, parent);
            map[original] = copy;
            copy.activeSelf = original.activeSelf;
            RectTransform from = original.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.sizeDelta = from.sizeDelta;
            to.rotation = from.rotation;
            to.localScale = from.localScale;
            foreach (Component c in original.components.Skip(1))
            {
                Component clone = c.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in from) Copy(child.gameObject, to, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, null) { }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
            if (parent != null) transform.SetParent(parent, false);
            else Engine.Roots.Add(this);
        }

        public RectTransform transform => (RectTransform)components[0];
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called here, unlike Unity, which calls Awake as soon as the
            // script is added.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component[] GetComponentsInChildren(Type type) =>
            Engine.Walk(this).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        /// <summary>Calls the method on every script of this object.</summary>
        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                // A script without the method is skipped silently, even when no script on the
                // object receives it, unlike Unity's default, which logs an error when a message
                // has no receiver.
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                method.Invoke(script, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) });
            }
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.Roots.SelectMany(Engine.Walk).FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public RectTransform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal int startFrame;
        internal double resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>A copy for Instantiate: made with its constructor, then its public fields are copied.</summary>
        internal override Component Copy()
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            // Only public instance fields are copied, and by reference, so a field that points
            // into the original hierarchy still points there in the clone, whereas Unity copies
            // serialized fields, including private ones marked SerializeField, and remaps
            // references within the cloned hierarchy.
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(copy, field.GetValue(this));
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

        /// <summary>
        /// GetMethod with no binding flags finds only public methods, so naming a private coroutine
        /// throws a NullReferenceException here, whereas Unity also starts private ones.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartCoroutine(this, (IEnumerator)GetType().GetMethod(methodName).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName) =>
            Engine.Coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);

        /// <summary>
        /// Only public methods are found, so a private name stores a null method that fails when
        /// the loop invokes it, whereas Unity also repeats private methods.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Invokes.Add(new Engine.Repeating { owner = this, method = GetType().GetMethod(methodName), next = Engine.Now + time, rate = repeatRate });
    }

    /// <summary>Every object's transform; positions are in the parent's units, rotation is about z and moves no child.</summary>
    public class Transform : Behaviour, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion localRotation = Quaternion.identity;

        public Vector3 localPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        /// <summary>
        /// This is a single float built from the x scale of each level, unlike Unity's Vector3
        /// lossyScale, and the y and z scales are never used.
        /// </summary>
        public float lossyScale => localScale.x * (parent == null ? 1 : parent.lossyScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition * parent.lossyScale;
            set => localPosition = parent == null ? value : (value - parent.position) / parent.lossyScale;
        }

        public Quaternion rotation { get => localRotation; set => localRotation = value.Normalized(); }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, localRotation.Degrees);
            set => localRotation = Quaternion.FromDegrees(value.z);
        }

        public void Rotate(Vector3 eulers) => eulerAngles = new Vector3(0, 0, eulerAngles.z + eulers.z);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else Engine.Roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }

        /// <summary>A direct child of that name, inactive ones too.</summary>
        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.name == childName);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal void Detach()
        {
            if (parent != null) parent.children.Remove(this);
            else Engine.Roots.Remove(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
