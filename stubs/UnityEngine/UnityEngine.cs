// Stand-in for the Unity engine, written from the calls of the scripts under src/ and of the host that drives them.
// It is not Unity: no collision detection (the host sends the collisions), no gravity, no rotation, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public enum KeyCode { Space }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Here deltaTime is a plain field that Engine.Frame sets; Unity's Time.deltaTime is
        /// read-only.
        /// </summary>
        public static float deltaTime;
    }

    public static class Input
    {
        internal static string[] held = { }, heldBefore = { };
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());
        public static bool GetKeyUp(KeyCode key) => heldBefore.Contains(key.ToString().ToLower()) && !GetKey(key);
    }

    public class Transform
    {
        Transform parent;
        Vector3 localPosition;
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        /// <summary>
        /// Here right and up are fixed world axes; in Unity they turn with the object's rotation.
        /// </summary>
        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => new Vector3(0, 1, 0);
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            this.parent = parent;
            if (worldPositionStays) position = world;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>
    /// Here isVisible is a settable field that starts true; Unity's Renderer.isVisible is read-only
    /// and reflects whether a camera renders the object.
    /// </summary>
    public class SpriteRenderer : Component
    {
        public bool isVisible = true;
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class GameObject
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; } = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            // A method name that no script defines is skipped silently here; by default Unity's
            // SendMessage logs an error when no receiver is found.
            foreach (var script in components.OfType<MonoBehaviour>()) script.Call(methodName, value);
        }
    }

    // The host's one call: one frame of the engine, in Unity's order (Start, then physics, then Update).
    public static class Engine
    {
        public static void Frame(float deltaTime, params string[] keys)
        {
            Time.deltaTime = deltaTime;
            Input.heldBefore = Input.held;
            Input.held = keys;
            var components = GameObject.scene.SelectMany(o => o.components).ToList();
            foreach (var script in components.OfType<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var body in components.OfType<Rigidbody2D>())
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * deltaTime;
            foreach (var script in components.OfType<MonoBehaviour>()) script.Call("Update");
        }
    }
}
