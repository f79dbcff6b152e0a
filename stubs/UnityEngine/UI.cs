// Stand-in for Unity UI (UnityEngine.UI) and UnityEngine.Events: data holders; buttons are pressed by the host.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in _listeners.ToArray())
            {
                call();
            }
        }

        internal void CopyFrom(UnityEvent source) => _listeners.AddRange(source._listeners);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // Host side: a click, heard only by an active, enabled, interactable button.
        public bool Press()
        {
            if (!gameObject.activeInHierarchy || !enabled || !interactable)
            {
                return false;
            }
            onClick.Invoke();
            return true;
        }

        /// <summary>
        /// Cloning copies every listener, including those added with AddListener. In Unity,
        /// Instantiate carries over only the persistent listeners set in the Inspector, not runtime
        /// ones.
        /// </summary>
        protected internal override void OnCloned(Component source)
        {
            onClick = new ButtonClickedEvent();
            onClick.CopyFrom(((Button)source).onClick);
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize { get; set; }
    }
}
