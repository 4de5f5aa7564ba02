// Stand-in for the Unity engine: what Unity does around the scripts. The host builds a scene, then
// calls Frame (or Run) to play it, sets the mouse through Input.SetMouse and reads the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(int frame, GameObject target, string method)> clipEvents = new List<(int, GameObject, string)>();
        private static readonly List<(float time, GameObject target)> delayedDestroys = new List<(float, GameObject)>();
        private static bool loaded;
        private static int frames;

        /// <summary>Destroys the scene and starts time, input and random numbers anew.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Walk(true))
                foreach (Object obj in go.components.Prepend<Object>(go))
                    obj.destroyed = true;
            roots.Clear();
            coroutines.Clear();
            clipEvents.Clear();
            delayedDestroys.Clear();
            loaded = false;
            frames = 0;
            Time.time = 0;
            Input.SetMouse(Vector3.zero, false);
            Input.EndFrame();
            // Random numbers restart from a fixed seed of 1 on each reset, so every run repeats
            // the same draws, whereas Unity seeds its generator differently at each start of the
            // player.
            Random.generator = new System.Random(1);
        }

        /// <summary>Runs game time, frame after frame.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        /// <summary>One frame: wakes a newly loaded scene, then Start, Update, coroutines, animation events, layout, delayed destroys.</summary>
        public static void Frame()
        {
            if (!loaded)
            {
                loaded = true;
                roots.ToList().ForEach(Wake);
            }
            // Game time advances by the fixed FrameTime on each frame, unlike Unity, where the
            // step between frames follows the real time each frame took.
            Time.time = ++frames * FrameTime;
            foreach (MonoBehaviour behaviour in Behaviours())
                if (Alive(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in Behaviours())
                if (Alive(behaviour) && behaviour.started)
                    Send(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && Time.time + 0.0001f >= coroutine.resumeAt)
                    Step(coroutine);
            foreach (var clipEvent in clipEvents.FindAll(e => e.frame <= frames))
            {
                clipEvents.Remove(clipEvent);
                if (clipEvent.target != null && clipEvent.target.activeInHierarchy)
                    clipEvent.target.components.ToList().ForEach(component => Send(component, clipEvent.method));
            }
            foreach (GridLayoutGroup grid in Object.FindObjectsOfType<GridLayoutGroup>())
                grid.Place();
            foreach (var destroy in delayedDestroys.FindAll(d => d.time <= Time.time + 0.0001f))
            {
                delayedDestroys.Remove(destroy);
                Destroy(destroy.target);
            }
            Input.EndFrame();
        }

        /// <summary>What a player sees, top to bottom of the drawing order: each object and its line.</summary>
        public static List<(GameObject target, string line, string text)> Screen()
        {
            var shown = new List<(GameObject, string, string)>();
            foreach (GameObject root in roots.ToList()) Draw(root, null, shown);
            return shown;
        }

        public static string Render() => string.Join("\n", Screen().Select(entry => entry.line));

        private static void Draw(GameObject go, RectTransform clip, List<(GameObject, string, string)> shown)
        {
            if (!go.activeSelf || go.GetComponent<Canvas>()?.enabled == false || go.GetComponent<CanvasGroup>()?.alpha <= 0
                || go.GetComponent<Animator>()?.Shows == false)
                return;
            RectTransform rect = (RectTransform)go.transform;
            string label = go.GetComponent<Text>()?.text.Trim() ?? string.Empty;
            if (clip == null || RectTransformUtility.RectangleContainsScreenPoint(clip, rect.position))
                foreach (Component component in go.components)
                {
                    if (component is Text && label != string.Empty && go.GetComponent<Button>() == null)
                        shown.Add((go, go.name + ": " + label.Replace("\n", " / "), label));
                    else if (component is Image image && image.type == Image.Type.Filled)
                        shown.Add((go, go.name + ": " + Math.Round(image.fillAmount * 100) + "%", null));
                    else if (component is Image picture && picture.color.a >= 1 && rect.sizeDelta.x >= 1920 && rect.sizeDelta.y >= 1080)
                        shown.Clear();
                    else if (component is Image art && art.sprite != null)
                        shown.Add((go, $"{go.name}: <{art.sprite.name}> at ({rect.position.x:0}, {rect.position.y:0})", null));
                    else if (component is Button button)
                        shown.Add((go, "[" + go.name + "] " + label + (button.interactable ? "" : " (disabled)"), label));
                    else if (component is Toggle toggle)
                        shown.Add((go, (toggle.isOn ? "[x] " : "[ ] ") + go.name, null));
                }
            if (go.GetComponent<ScrollRect>() != null) clip = rect;
            foreach (Transform child in go.transform.children.ToList()) Draw(child.gameObject, clip, shown);
        }

        internal static IEnumerable<GameObject> Walk(bool inactiveToo) => roots.ToList().SelectMany(root => Tree(root, inactiveToo)).ToList();

        private static IEnumerable<GameObject> Tree(GameObject go, bool inactiveToo) => inactiveToo || go.activeSelf
            ? go.transform.children.ToList().SelectMany(child => Tree(child.gameObject, inactiveToo)).Prepend(go)
            : Enumerable.Empty<GameObject>();

        private static List<MonoBehaviour> Behaviours() => Walk(false).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        private static bool Alive(MonoBehaviour behaviour) => behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        /// <summary>Calls a message by name, whatever its access, also when declared in a base class.</summary>
        private static void Send(Component target, string method)
        {
            for (Type type = target.GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static void Wake(GameObject go)
        {
            if (!loaded || !go.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            go.transform.children.ToList().ForEach(child => Wake(child.gameObject));
        }

        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy || !coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.resumeAt = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : FrameTime / 2);
        }

        internal static void SendLater(GameObject target, string method) => clipEvents.Add((frames + 1, target, method));

        internal static void DestroyLater(GameObject target, float seconds) => delayedDestroys.Add((Time.time + seconds, target));

        internal static void Destroy(GameObject target)
        {
            if (target == null) return;
            List<GameObject> tree = Tree(target, true).ToList();
            foreach (MonoBehaviour behaviour in tree.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken))
                Send(behaviour, "OnDestroy");
            target.transform.Detach();
            foreach (GameObject go in tree)
                foreach (Object obj in go.components.Prepend<Object>(go))
                    obj.destroyed = true;
        }

        /// <summary>Instantiate: copies a hierarchy; references inside it point to the copies, events are new.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            foreach (Component clone in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        // Inside the copied hierarchy, a reference to an object is remapped to its
                        // copy. A UnityEvent, or the generic form, gets a new empty instance, so
                        // the copy loses every listener. Unity's Instantiate keeps the persistent
                        // listeners set in the inspector and drops only the ones added by code.
                        if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
                            field.SetValue(clone, mapped);
                        else if (value is Object[] array)
                        {
                            Object[] remapped = (Object[])array.Clone();
                            for (int i = 0; i < remapped.Length; i++)
                                if (remapped[i] is Object item && copies.TryGetValue(item, out Object itemCopy)) remapped[i] = itemCopy;
                            field.SetValue(clone, remapped);
                        }
                        else if (value is UnityEvent || value?.GetType().IsGenericType == true && value.GetType().GetGenericTypeDefinition() == typeof(UnityEvent<>))
                            field.SetValue(clone, Activator.CreateInstance(value.GetType()));
                    }
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
            copies[source] = copy;
            copies[from] = to;
            copy.SetActive(source.activeSelf);
            // Only local position, local scale and size carry over to the copy here, whereas
            // Unity's Instantiate copies every value of the RectTransform, including rotation,
            // anchors and pivot.
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            if (parent != null) to.SetParent(parent, false);
            foreach (Component component in source.components.Skip(1))
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in from.children) CopyTree(child.gameObject, to, copies);
            return copy;
        }

        internal static GameObject Place(GameObject copy, Transform parent, Vector3? position)
        {
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            copy.SetActive(true);
            return copy;
        }
    }
}
