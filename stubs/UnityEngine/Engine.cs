// A stand-in for the Unity engine: scene objects, components and the player loop, enough for the
// game's scripts to run here. Not Unity's code; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Unity calls Awake and OnEnable on an active clone inside Instantiate; here the copy's
        /// scripts wake only at the next Host.Frame.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var fresh = copy.Add(component.GetType());
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        field.SetValue(fresh, field.GetValue(component));
            }
            return copy;
        }

        /// <summary>
        /// Removes a GameObject from the scene at once and does nothing for a component. Unity
        /// destroys components too, and delays destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => Host.objects.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        // Components without a parameterless constructor are made uninitialized, as Unity does.
        internal Component Add(Type type)
        {
            var component = (Component)(type.GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type));
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Host.objects.Find(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool disabled;

        public bool enabled
        {
            get => !disabled;
            set
            {
                if (value == enabled) return;
                disabled = !value;
                if (this is MonoBehaviour script && script.woken) script.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool woken, started;

        // Unity calls the scripts' messages by name, private ones too.
        internal void Call(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }

        public void LookAt(Vector3 point)
        {
            var d = point - position;
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / Quaternion.Radians,
                MathF.Atan2(d.x, d.z) / Quaternion.Radians, 0);
        }
    }

    /// <summary>The host's entry, not Unity's: the scene, the frames and the controls held.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<InputAction> actions = new();
        /// <summary>Each control's value by binding path; a held button or key is (1, 0).</summary>
        public static readonly Dictionary<string, Vector2> Controls = new();
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static Vector2 Read(string path) => path != null && Controls.TryGetValue(path, out var value) ? value : default;

        public static void Clear()
        {
            objects.Clear();
            actions.Clear();
            Controls.Clear();
            Physics.contacts.Clear();
        }

        /// <summary>Sets a [SerializeField] field, as a scene load does.</summary>
        public static void SetField(Component component, string field, object value) =>
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);

        static MonoBehaviour[] Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static void Each(string message)
        {
            foreach (var script in Scripts())
                if (script.woken && script.enabled && objects.Contains(script.gameObject)) script.Call(message);
        }

        /// <summary>Runs one frame of Time.deltaTime.</summary>
        public static void Frame()
        {
            foreach (var script in Scripts().Where(s => !s.woken))
            {
                script.woken = true;
                script.Call("Awake");
                if (script.enabled) script.Call("OnEnable");
            }
            foreach (var script in Scripts().Where(s => s.woken && !s.started && s.enabled))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var action in actions.ToArray()) action.Update();
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // a frame, by its fixed timestep.
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
        }
    }
}
