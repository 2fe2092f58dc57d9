// A stand-in for the Unity engine: only the members that src/ and example/Program.cs call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform;
        private List<Component> components = new List<Component>();

        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.parent = parent;
            parent?.children.Add(transform);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Calls the method, private or public, on each enabled behaviour, as the engine sends its messages.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Behaviour behaviour in GetComponents<Behaviour>().Where(b => b.enabled))
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A missing method is skipped silently, whereas Unity's SendMessage by default
                // logs an error when no receiver exists.
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // The object's own first, then its children's, depth-first in the order they were added.
        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// A plain field: children do not move with their parent here, unlike Unity.
        /// </summary>
        public Transform parent;
        public List<Transform> children = new List<Transform>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color cyan => new Color(0, 1, 1, 1);
        public static Color blue => new Color(0, 0, 1, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    // Set by the host each frame.
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledTime;
    }

    public enum KeyCode
    {
        R
    }

    // Axes and buttons resolved from ProjectSettings/InputManager.asset, copied beside the build's output.
    public static class Input
    {
        private static Dictionary<string, Dictionary<string, string>> axes = ReadAxes();
        private static HashSet<string> held = new HashSet<string>();
        private static HashSet<string> before = new HashSet<string>();
        private static bool mouseHeld;
        private static bool mouseBefore;
        private static Vector3 lastPosition;
        public static Vector3 mousePosition;

        // Called by the host each frame.
        public static void SetFrame(IEnumerable<string> keys, bool mouse, Vector3 position)
        {
            before = held;
            held = new HashSet<string>(keys);
            mouseBefore = mouseHeld;
            mouseHeld = mouse;
            lastPosition = mousePosition;
            mousePosition = position;
        }

        private static Dictionary<string, Dictionary<string, string>> ReadAxes()
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> axis = null;
            foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "InputManager.asset")))
            {
                if (line.StartsWith("  - "))
                {
                    axis = new Dictionary<string, string>();
                }
                string[] pair = line.TrimStart(' ', '-').Split(':', 2);
                if (axis != null && pair.Length == 2)
                {
                    axis[pair[0]] = pair[1].Trim();
                    if (pair[0] == "m_Name")
                    {
                        result[axis["m_Name"]] = axis;
                    }
                }
            }
            return result;
        }

        private static Dictionary<string, string> Axis(string name, string kind)
        {
            return axes.TryGetValue(name, out var axis) ? axis : throw new ArgumentException("Input " + kind + " " + name + " is not setup.");
        }

        private static bool Held(Dictionary<string, string> axis, string button) => held.Contains(axis.GetValueOrDefault(button, ""));

        private static bool Down(string key) => held.Contains(key) && !before.Contains(key);

        public static bool GetButton(string buttonName)
        {
            Dictionary<string, string> axis = Axis(buttonName, "Button");
            return Held(axis, "positiveButton") || Held(axis, "negativeButton");
        }

        public static bool GetButtonDown(string buttonName)
        {
            Dictionary<string, string> axis = Axis(buttonName, "Button");
            return Down(axis.GetValueOrDefault("positiveButton", "")) || Down(axis.GetValueOrDefault("negativeButton", ""));
        }

        public static bool GetKeyDown(KeyCode key) => Down(key.ToString().ToLower());

        public static float GetAxis(string axisName)
        {
            Dictionary<string, string> axis = Axis(axisName, "Axis");
            if (axis["type"] == "1")
            {
                return (mousePosition.x - lastPosition.x) * float.Parse(axis["sensitivity"], CultureInfo.InvariantCulture);
            }
            // Gives the raw -1, 0 or 1 at once, with no smoothing. Unity's GetAxis eases keyboard
            // axes toward their target.
            return (Held(axis, "positiveButton") ? 1 : 0) - (Held(axis, "negativeButton") ? 1 : 0);
        }

        /// <summary>
        /// The button number is ignored; every button reads the single mouse flag. In Unity each
        /// button is tracked separately.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;

        public static bool GetMouseButtonDown(int button) => mouseHeld && !mouseBefore;

        public static bool GetMouseButtonUp(int button) => !mouseHeld && mouseBefore;
    }

    // Kept in memory for the run, so scores survive a scene reload.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => values[key] = value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the host, which builds the named scene anew.
        public static Action<string> host;

        public static void LoadScene(string sceneName) => host(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action calls;

            public void AddListener(Action call) => calls += call;

            public void Invoke() => calls?.Invoke();
        }
    }

    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
}
