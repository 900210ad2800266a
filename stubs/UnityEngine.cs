// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game
// scripts and the host (example/) call. The host builds the scene, sends the engine's messages
// and sets what the engine would measure each frame (Time.deltaTime, the mouse button pressed).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1F)
        {
        }
    }

    public class GameObject
    {
        /// <summary>
        /// The objects of the scene now built. The host clears it to build a new scene and walks it
        /// to send the engine's messages.
        /// </summary>
        public static readonly List<GameObject> scene = new List<GameObject>();

        public string name;
        public string tag = "Untagged";
        private bool active = true;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.FirstOrDefault(gameObject => gameObject.active && gameObject.tag == tag);
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on every component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(component, value == null ? null : new object[] { value });
                }
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector2 position;
    }

    public class RectTransform : Transform
    {
    }

    public static class Screen
    {
        public static int sleepTimeout = -2;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> store = new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return store.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return store.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            store[key] = value;
        }

        public static void DeleteAll()
        {
            store.Clear();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Time
    {
        /// <summary>Set by the host before each frame.</summary>
        public static float deltaTime;
    }

    public static class Input
    {
        /// <summary>Set by the host: the mouse button pressed this frame, -1 for none.</summary>
        public static int buttonDownThisFrame = -1;

        public static bool GetMouseButtonDown(int button)
        {
            return button == buttonDownThisFrame;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(1F, 1F, 1F);
    }
}
