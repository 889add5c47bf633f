// A stand-in for the Unity engine, which is not rebuilt here: only the members that src/ and the console host call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.GetComponent<Transform>(); } }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        // The angles turned so far, added up.
        public float angleX, angleY, angleZ;

        /// <summary>
        /// Unity composes a rotation and reports angles wrapped to 0 to 360. This stub only adds
        /// the three numbers, so they grow without bound.
        /// </summary>
        public void Rotate(float x, float y, float z)
        {
            angleX += x;
            angleY += y;
            angleZ += z;
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public class GameObject
    {
        // Every object of the loaded scene, in the order they were made.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public bool active { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            active = true;
            all.Add(this);
            AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the method of that name, public or not, on each script of this object.
        public void SendMessage(string methodName, object value)
        {
            // Unity's SendMessage logs an error when no component has the method; here an object
            // with no receiver is passed over silently.
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (c is MonoBehaviour && m != null)
                    m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        // The finders see active objects only.
        public static GameObject Find(string name)
        {
            return all.Find(g => g.active && g.name == name);
        }

        /// <summary>
        /// Unity throws when the tag is not defined in the project; this stub returns null for any
        /// tag that no active object has.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.Find(g => g.active && g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.FindAll(g => g.active && g.tag == tag).ToArray();
        }
    }

    public static class PlayerPrefs
    {
        // Kept in memory, sorted by key.
        internal static readonly SortedDictionary<string, object> stored = new SortedDictionary<string, object>();

        public static int GetInt(string key)
        {
            object value;
            return stored.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            stored[key] = value;
        }

        public static string GetString(string key)
        {
            object value;
            return stored.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static void SetString(string key, string value)
        {
            stored[key] = value;
        }

        public static bool HasKey(string key)
        {
            return stored.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            stored.Clear();
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        // The key that is down during this frame, set by the host.
        internal static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static int loadedLevel;
        // What the host acts on when a command ends: the scene asked for, by name or number, and a quit.
        internal static object levelToLoad;
        internal static bool quitting;

        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void LoadLevel(int index)
        {
            levelToLoad = index;
        }

        public static void Quit()
        {
            quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
