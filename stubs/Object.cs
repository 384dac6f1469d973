// Stand-in for the Unity engine's objects, components and messages, not the engine: only what Rolling Ball calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a && b ? ReferenceEquals(a, b) : !a && !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destroying a component throws an InvalidCastException in this stub, unlike Unity, which
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);

        /// <summary>
        /// Passing a component throws here, unlike Unity, which keeps that component's game object
        /// across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>
        /// Only objects made by Engine.Prefab can be copied here, because a copy is a fresh run of
        /// the build function. Unity copies any object.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            GameObject copy = null;
            Engine.Build(() =>
            {
                copy = original.build();
                copy.transform.SetParent(parent);
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            });
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> build;
        internal bool kept;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T[] GetComponentsInChildren<T>() => activeInHierarchy
            ? components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray()
            : new T[0];
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, on, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Coroutine { owner = this, routine = routine });
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;

        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            // World position here is the parent's position plus the local offset, ignoring the
            // parent's rotation and scale. Unity rotates and scales the local position, and it
            // also turns a child with its parent, which this rotation field does not.
            get => parent is null ? local : parent.position + local;
            set => local = parent is null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static int building;
        internal static float time;
        internal static string sceneToLoad;

        internal class Coroutine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            internal float wake;
        }

        internal static void Resume(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.wake = time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
                coroutines.Add(coroutine);
            }
        }

        internal static T[] Active<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, Members);
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => b.on))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }

                Send(behaviour, message);
            }
        }

        internal static void Build(Action build)
        {
            int first = objects.Count;
            building++;
            build();
            building--;
            objects.Skip(first).ToList().ForEach(Refresh);
        }

        internal static void Refresh(GameObject gameObject)
        {
            if (building > 0)
            {
                return;
            }

            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (gameObject.activeInHierarchy && !behaviour.awake)
                {
                    behaviour.awake = true;
                    Send(behaviour, "Awake");
                }

                if (behaviour.on != gameObject.activeInHierarchy)
                {
                    behaviour.on = !behaviour.on;
                    coroutines.RemoveAll(c => c.owner == behaviour);
                    Send(behaviour, behaviour.on ? "OnEnable" : "OnDisable");
                }
            }

            gameObject.transform.children.ToList().ForEach(c => Refresh(c.gameObject));
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.transform.SetParent(null);
            gameObject.destroyed = true;
            Refresh(gameObject);
            gameObject.transform.children.ToList().ForEach(c => Remove(c.gameObject));
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }
    }
}
