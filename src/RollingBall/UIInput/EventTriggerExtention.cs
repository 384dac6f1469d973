/*
 * Extension helpers for attaching callbacks to a GameObject's EventTrigger from code.
 * GetEventTrigger returns the existing component or adds one. AddEventListener then files the
 * callback under the entry for the requested event type, and creates that entry only if none
 * exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace RollingBall.UIInput
{
    public static class EventTriggerExtention
    {
        public static EventTrigger GetEventTrigger(this GameObject gameObject)
        {
            EventTrigger eventTrigger = gameObject.GetComponent<EventTrigger>();
            if (eventTrigger == null)
            {
                eventTrigger = gameObject.AddComponent<EventTrigger>();
            }

            return eventTrigger;
        }
        public static void AddEventListener(this EventTrigger trigger, EventTriggerType eventType, UnityAction<BaseEventData> callback)
        {
            if (trigger == null)
            {
                // A null trigger is ignored silently, so no listener is added.
                return;
            }

            if (trigger.triggers == null)
            {
                trigger.triggers = new List<EventTrigger.Entry>();
            }

            // Reusing an existing entry means several listeners for the same event type share one
            // entry instead of adding duplicate entries to the list.
            EventTrigger.Entry entry = trigger.triggers.Find(e => e.eventID == eventType);
            if (entry == null)
            {
                entry = new EventTrigger.Entry();
                entry.eventID = eventType;
                entry.callback = new EventTrigger.TriggerEvent();
                trigger.triggers.Add(entry);
            }

            entry.callback.AddListener(callback);
        }
    }
}
