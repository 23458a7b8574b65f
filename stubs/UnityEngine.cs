// Stand-in for the Unity engine's UnityEngine API (the engine is not rebuilt): only the members
// that the puppet's scripts call, plus what the Player needs to drive them. It draws nothing:
// the GUI calls write lines of text that the Player prints, and the Player sets Input and Time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Renderer renderer
        {
            get { return gameObject.renderer; }
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Only a flag in this stub. In Unity an inactive object's scripts get no Update, but here
        /// setting it stops no messages.
        /// </summary>
        public bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public Light light
        {
            get { return (Light)GetComponent(typeof(Light)); }
        }

        public Renderer renderer
        {
            get { return (Renderer)GetComponent(typeof(Renderer)); }
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// The host's way to attach a component, as the engine does when it loads a scene.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            // Reparenting keeps localPosition here, so the world position moves with the new
            // parent. Unity's parent setter instead keeps the world position and changes the local
            // one.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // World values add up the parents' local values and ignore their rotation.
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        /// <summary>
        /// Follows a path such as "pivot/yorick/jaw" through named children; null if a step is missing.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string step in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(child => child.gameObject.name == step);
            }
            return found;
        }
    }

    public class Light : Component
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        private Material[] slots = new Material[1];
        public bool enabled = true;

        public Material material
        {
            // Returns the shared slot itself. Unity's renderer.material hands out a copy made for
            // this renderer, so here a change also reaches every other holder of that Material.
            get { return slots[0]; }
            set { slots[0] = value; }
        }

        /// <summary>
        /// Hands out a copy, so a change to the array shows only once it is assigned back.
        /// </summary>
        public Material[] materials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class GUISkin : Object
    {
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public string name;
        public GUIStyleState normal = new GUIStyleState();

        public static implicit operator GUIStyle(string styleName)
        {
            return new GUIStyle { name = styleName };
        }
    }

    public class GUILayoutOption
    {
    }

    /// <summary>
    /// Empty in this stub, without Unity's x and y.
    /// </summary>
    public struct Vector2
    {
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height);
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

        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1, 1); } }
        public static Color yellow { get { return new Color(1, 1, 0, 1); } }
        public static Color cyan { get { return new Color(0, 1, 1, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
        }
    }

    public enum KeyCode
    {
        Escape,
        LeftShift,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow,
        Backslash,
        Slash,
        Question,
        Space,
        Return,
        S,
        D,
        F
    }

    /// <summary>
    /// The host fills keysHeld with the keys held this frame and keysDown with those that went down in it.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return keysHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>
        /// Takes a key's name such as "s", "space" or "return".
        /// </summary>
        public static bool GetKeyDown(string name)
        {
            // An unknown name throws ArgumentException from Enum.Parse, as Unity also throws. Only
            // this enum's member names work here, so Unity names such as "up" or "left shift"
            // fail.
            return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        }
    }

    /// <summary>
    /// Set by the host as its frames advance.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float realtimeSinceStartup;
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Clamp(float value, float min, float max)
        {
            // Math.Clamp throws when min exceeds max, where Unity's Clamp returns a value without
            // throwing.
            return Math.Clamp(value, min, max);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            // Gives Unity's result for a maxDelta of zero or more. A negative maxDelta makes
            // Math.Clamp throw here, where Unity moves away from the target.
            return current + Math.Clamp(target - current, -maxDelta, maxDelta);
        }
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        public static float value
        {
            // NextDouble never returns 1, while Unity's Random.value can.
            get { return (float)source.NextDouble(); }
        }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static bool showCursor = true;
    }

    /// <summary>
    /// Keeps the keys in memory. Save writes them to PlayerPrefs.txt beside the program, which the
    /// next start reads: one key a line, as name, type (i, f or s) and value, split by tabs.
    /// </summary>
    public static class PlayerPrefs
    {
        public static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static readonly Dictionary<string, object> values = Load();

        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> loaded = new Dictionary<string, object>();
            if (!File.Exists(file))
            {
                return loaded;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t', 3);
                if (parts[1] == "i")
                {
                    loaded[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else if (parts[1] == "f")
                {
                    loaded[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else
                {
                    loaded[parts[0]] = parts[2];
                }
            }
            return loaded;
        }

        public static void Save()
        {
            File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        private static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static float GetFloat(string key)
        {
            return Get(key, 0f);
        }

        public static string GetString(string key)
        {
            return Get(key, string.Empty);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// "materials/X" gives a Material named X when Resources/materials/X.mat ships beside the
        /// program, and null otherwise.
        /// </summary>
        public static Object Load(string path)
        {
            string asset = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".mat");
            return File.Exists(asset) ? new Material { name = Path.GetFileName(path) } : null;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Opens nothing here: the host prints and empties these lines.
        /// </summary>
        public static readonly List<string> opened = new List<string>();

        public static void OpenURL(string url)
        {
            opened.Add("open URL " + url);
        }
    }

    /// <summary>
    /// Immediate mode without a screen: each call of a pass adds a line to lines, which the host
    /// reads after the pass. Input the host queues (a click by label, a text, a slider value) is
    /// taken by the first control of the next pass that fits, and its queue is then emptied.
    /// </summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static readonly List<string> lines = new List<string>();
        public static string click;
        public static string text;
        public static int slider;
        public static float sliderValue;
        internal static int slidersDrawn;
        internal static string indent = string.Empty;
        public static GUISkin skin;
        public static Color color = Color.white;

        /// <summary>
        /// Called by the host before each pass.
        /// </summary>
        public static void BeginPass()
        {
            lines.Clear();
            slidersDrawn = 0;
            color = Color.white;
        }

        internal static void Add(string line)
        {
            lines.Add(indent + line);
        }

        internal static bool Clicked(string label)
        {
            if (click == null || Normalize(label) != Normalize(click))
            {
                return false;
            }
            click = null;
            return true;
        }

        private static string Normalize(string label)
        {
            return label.Trim(' ', '-').ToLowerInvariant();
        }

        internal static string Describe(string text, GUIStyle style)
        {
            string styleName = style == null ? null : "(" + style.name + ")";
            return text == string.Empty ? styleName : "\"" + text + "\"" + (styleName == null ? string.Empty : " " + styleName);
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Add("window " + id + " " + clientRect);
            indent = "  ";
            func(id);
            indent = string.Empty;
            return clientRect;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Add("label " + Describe(text, style) + string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", style.normal.textColor.a));
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Add("texture " + image.name + string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", color.a));
        }

        // Dragging, and clipping to a group, need a pointer and a screen; there is neither here.
        public static void DragWindow(Rect position)
        {
        }

        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }
    }

    public static class GUILayout
    {
        // Layout places controls on a screen; there is none here, so these only keep the calls' shape.
        public static void Space(float pixels)
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Label(text, null, options);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Add("label " + GUI.Describe(text, style));
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return Button(text, null, options);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Add("button " + GUI.Describe(text, style));
            return GUI.Clicked(text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            GUI.Add("toggle " + (value ? "[x] " : "[ ] ") + text);
            return GUI.Clicked(text) ? !value : value;
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            if (GUI.text != null)
            {
                text = GUI.text;
                GUI.text = null;
            }
            GUI.Add("text field \"" + text + "\"");
            return text;
        }

        /// <summary>
        /// Sliders are counted from 1 in each pass.
        /// </summary>
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            GUI.slidersDrawn++;
            if (GUI.slider == GUI.slidersDrawn)
            {
                value = Mathf.Clamp(GUI.sliderValue, leftValue, rightValue);
                GUI.slider = 0;
            }
            GUI.Add(string.Format(CultureInfo.InvariantCulture, "slider {0}: {1:0.###} ({2} to {3})", GUI.slidersDrawn, value, leftValue, rightValue));
            return value;
        }

        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
        {
            GUI.Add("toolbar " + string.Join(" | ", texts));
            for (int i = 0; i < texts.Length; i++)
            {
                if (GUI.Clicked(texts[i]))
                {
                    selected = i;
                }
            }
            return selected;
        }
    }
}
