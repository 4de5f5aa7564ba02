// Stand-in for the Unity engine: objects, components and the scene hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Engine.Place(Engine.Copy(original), null, null);
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Place(Engine.Copy(original), parent, null);
        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
        /// rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Place(Engine.Copy(original), null, position);

        /// <summary>
        /// Passing a component throws an invalid cast exception in this stub, unlike Unity, which
        /// destroys just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
        public static void Destroy(Object obj, float t) => Engine.DestroyLater((GameObject)obj, t);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Walk(false).SelectMany(go => go.components.OfType<T>()).ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform as its first component in this stub, unlike Unity,
            // which gives non-UI objects a plain Transform.
            components.Add(new RectTransform { gameObject = this });
            Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            // Inactive objects are searched too in this stub, unlike Unity, whose default overload
            // skips components on inactive objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() != null) return t.GetComponent<T>();
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => Engine.coroutines.Remove(coroutine);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        internal Vector3 localPosition;

        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // The parent's scale and rotation are ignored here, unlike Unity, where world position
            // applies them.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        internal void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            parentTransform = newParent;
            if (newParent == null) Engine.roots.Add(gameObject);
            else newParent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        internal void Detach()
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = null;
        }

        public void SetSiblingIndex(int index)
        {
            // On a root object this throws a null reference, unlike Unity, which reorders the
            // roots of the scene.
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Math.Min(index, siblings.Count), this);
        }

        public void Translate(Vector3 translation) => localPosition += translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            // Anchors and pivot are ignored in this stub, unlike Unity, where anchoredPosition is
            // measured from the anchor reference point.
            get => localPosition;
            set => localPosition = value;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>Animator: parameters, the clip events that the scene declares, and whether its panel shows.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        /// <summary>Scene data: the bool or trigger that shows this panel (null: always shown).</summary>
        public string showParameter;
        /// <summary>Scene data: the method a clip calls when a bool parameter turns to a value.</summary>
        public Dictionary<(string, bool), string> clipEvents = new Dictionary<(string, bool), string>();

        public void SetBool(string name, bool value)
        {
            bool old = bools.TryGetValue(name, out bool current) && current;
            bools[name] = value;
            if (old != value && clipEvents.TryGetValue((name, value), out string method))
                Engine.SendLater(gameObject, method);
        }

        /// <summary>
        /// Triggers stay set forever in this stub, unlike Unity, where a transition that uses a
        /// trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);

        internal bool Shows => showParameter == null || triggers.Contains(showParameter)
            || bools.TryGetValue(showParameter, out bool shown) && shown;
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            Vector2 offset = screenPoint - (Vector2)rect.position;
            return Math.Abs(offset.x) <= rect.sizeDelta.x / 2 && Math.Abs(offset.y) <= rect.sizeDelta.y / 2;
        }
    }

    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class TextAreaAttribute : Attribute { }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute { }
}
