// Stand-in for the Unity engine: the UI components and events that the scripts use.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public enum Type { Simple, Filled }

        /// <summary>Filled images are gauges: the screen shows their fill amount.</summary>
        public Type type { get; set; }
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Button : Behaviour
    {
        public UnityEngine.Events.UnityEvent onClick { get; set; } = new UnityEngine.Events.UnityEvent();
        public bool interactable { get; set; } = true;
    }

    public class Toggle : Behaviour
    {
        private bool on;
        public UnityEngine.Events.UnityEvent<bool> onValueChanged { get; set; } = new UnityEngine.Events.UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>Places its active children in a row, centred on itself, each cell at cellSize.</summary>
    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }

        internal void Place()
        {
            var cells = transform.children.FindAll(child => child.gameObject.activeSelf);
            float step = cellSize.x + spacing.x, first = -step * (cells.Count - 1) / 2;
            for (int i = 0; i < cells.Count; i++)
            {
                ((RectTransform)cells[i]).anchoredPosition = new Vector2(first + step * i, 0);
                ((RectTransform)cells[i]).sizeDelta = cellSize;
            }
        }
    }

    /// <summary>Clips what lies outside its rectangle; the stand-in has no inertia to stop.</summary>
    public class ScrollRect : Behaviour
    {
        public void StopMovement() { }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void RemoveAllListeners() => listeners = null;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T>
    {
        private Action<T> listeners;
        public void AddListener(Action<T> call) => listeners += call;
        public void RemoveAllListeners() => listeners = null;
        public void Invoke(T value) => listeners?.Invoke(value);
    }
}
