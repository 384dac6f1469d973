// Stand-in for the Unity player, not the engine: what only host/ and the tests call.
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

        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

        public static GameObject Prefab(string name, Func<GameObject> build)
        {
            var prefab = new GameObject(name) { build = build };
            objects.Remove(prefab);
            return prefab;
        }

        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            component.GetType().GetField(field, Members).SetValue(component, value);
            return component;
        }

        public static void Frame()
        {
            // Each frame here advances a fixed 1/60 second times timeScale, unlike Unity, which
            // measures each frame's real time. Run(1) is therefore exactly 60 frames.
            Time.deltaTime = Time.timeScale / 60;
            time += Time.deltaTime;
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Broadcast("FixedUpdate");
                Physics.Step();
            }

            Broadcast("Update");
            foreach (Coroutine coroutine in coroutines.Where(c => c.wake <= time).ToList())
            {
                if (coroutines.Remove(coroutine))
                {
                    Resume(coroutine);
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
            Input.touches.ForEach(t => t.phase = TouchPhase.Stationary);
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < seconds * 60; frame++)
            {
                Frame();
            }
        }

        public static void Touch(float x, float y) => Input.touches.Add(new Touch { position = new Vector3(x, y), phase = TouchPhase.Began });

        public static void Release() => Input.touches.ForEach(t => t.phase = TouchPhase.Ended);

        public static void Tap(float x, float y) => (Input.mousePosition, Input.mouseDown) = (new Vector3(x, y), true);

        public static void Key(KeyCode key) => Input.keys.Add(key);

        public static void Click(Button button)
        {
            Frame();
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
            Input.touches.Clear();
        }
    }
}
