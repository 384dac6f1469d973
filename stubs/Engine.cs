// Stand-in for the Unity player, not the engine: what only host/ and the tests call (settings, assets, prefabs, scenes, frames, input, clicks).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        public static readonly Dictionary<string, int> Layers = new Dictionary<string, int>();
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool Quit;
        private static float fixedTime;

        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy).ToList();

        public static GameObject Prefab(string name, Func<GameObject> build)
        {
            var prefab = new GameObject(name) { build = build };
            objects.Remove(prefab);
            return prefab;
        }

        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .SetValue(component, value);
            return component;
        }

        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60;
            time += Time.deltaTime;
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Broadcast("FixedUpdate");
                Physics.Step();
            }

            Broadcast("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.wake <= time && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }

            destroying.ForEach(Remove);
            destroying.Clear();
            if (sceneToLoad != null)
            {
                Action build = Scenes[sceneToLoad];
                sceneToLoad = null;
                objects.Where(o => o.transform.parent is null && !o.kept).ToList().ForEach(Remove);
                Build(build);
            }

            Input.keys.Clear();
            Input.mouseDown = false;
            Input.touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            SetPhase(TouchPhase.Stationary);
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < seconds * 60; frame++)
            {
                Frame();
            }
        }

        public static void Touch(float x, float y)
        {
            Input.touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
            Frame();
        }

        public static void Release()
        {
            SetPhase(TouchPhase.Ended);
            Frame();
        }

        private static void SetPhase(TouchPhase phase)
        {
            for (int i = 0; i < Input.touches.Count; i++)
            {
                Input.touches[i] = new Touch { position = Input.touches[i].position, phase = phase };
            }
        }

        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y);
            Input.mouseDown = true;
            Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.keys.Add(key);
            Frame();
        }

        public static void Click(Button button)
        {
            var data = new BaseEventData { selectedObject = button.gameObject };
            button.GetComponent<EventTrigger>()?.triggers.Where(e => e.eventID == EventTriggerType.PointerDown).ToList().ForEach(e => e.callback.Invoke(data));
            if (button.interactable)
            {
                button.onClick.Invoke();
            }

            Frame();
        }

        public static void Reset()
        {
            objects.Where(o => o.transform.parent is null).ToList().ForEach(Remove);
            destroying.Clear();
            sceneToLoad = null;
            Time.timeScale = 1;
            Quit = false;
            Input.touches.Clear();
        }
    }
}
