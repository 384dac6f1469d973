// Stand-in for Unity's UI, events and event system, not the engine: only what Rolling Ball calls.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown }

    public class BaseEventData
    {
        public GameObject selectedObject;
    }

    public class EventTrigger : Component
    {
        public List<Entry> triggers = new List<Entry>();

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public class TriggerEvent : UnityEvent<BaseEventData> { }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        /// <summary>
        /// Here interactable is only a field, and nothing in this stub stops onClick while it is
        /// false; Unity's Button ignores pointer clicks while not interactable.
        /// </summary>
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Advertisements
{
    // Placeholder: ShopManager names this namespace and calls nothing in it.
    public static class Advertisement { }
}
