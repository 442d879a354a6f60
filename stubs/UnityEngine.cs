// Stand-in for the Unity engine, which is not on this machine: only the members that the garage
// scripts and the example call. Objects and saved values live in memory; turning an object on runs
// OnEnable of the scripts on it and on its active children, as the engine does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class GameObject
    {
        public readonly string name;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            // Unlike Unity, adding a component here runs neither Awake nor OnEnable, even on an
            // active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // Unity sends no OnEnable when a parent is inactive, but this stub does. Switching off
            // sends no OnDisable here, unlike Unity.
            bool enabling = value && !activeSelf;
            activeSelf = value;
            if (enabling)
                Enable();
        }

        void Enable()
        {
            SendMessage("OnEnable");
            foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf))
                child.gameObject.Enable();
        }

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Transform
    {
        public GameObject gameObject { get; internal set; }
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Unlike Unity, the child is not removed from an earlier parent, and it does not record
        /// its new one.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public class Material
    {
        public Color color;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Input
    {
        /// <summary>The key that the host says went down this frame, or null.</summary>
        public static string keyDown;

        public static bool GetKeyDown(string name) => name == keyDown;
    }
}
