// A plain stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that the
// scripts in src/ call, and the few that a host needs to run them. It draws nothing; UnityPlayer runs
// the scenes, the frames and the Android activity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones the original's GameObject with all its components, as a prefab is instantiated, and
        /// returns the clone of the original.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Component
        {
            GameObject copy = new GameObject(original.gameObject.name + "(Clone)");
            T result = null;
            foreach (Component part in original.gameObject.components)
            {
                Component clone = copy.Attach((Component)part.MemberwiseClone());
                if (part == original)
                {
                    result = (T)clone;
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps the target's GameObject alive when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject root = target is Component part ? part.gameObject : (GameObject)target;
            root.kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            UnityPlayer.StartCoroutine(this, routine);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool destroyed;

        /// <summary>
        /// Makes a live object in the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            UnityPlayer.objects.Add(this);
        }

        /// <summary>
        /// Adds a component. The host's setup, where given, fills its fields before its Awake, as a
        /// scene's saved values are.
        /// </summary>
        public T AddComponent<T>(Action<T> setup = null) where T : Component, new()
        {
            T part = new T();
            setup?.Invoke(part);
            return (T)Attach(part);
        }

        internal Component Attach(Component part)
        {
            part.gameObject = this;
            components.Add(part);
            if (part is MonoBehaviour behaviour)
            {
                UnityPlayer.Call(behaviour, "Awake");
            }
            return part;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(part => part is T);
        }

        public static GameObject Find(string name)
        {
            return UnityPlayer.objects.Find(live => live.name == name);
        }
    }

    public class Texture : Object
    {
    }

    public class RectTransform : Component
    {
        public Vector3 localPosition;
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
    }

    public static class GUI
    {
        /// <summary>
        /// True when the host's pending click, in pixels from the top left, falls inside the button.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return UnityPlayer.click is Vector3 at && at.x >= position.x && at.x < position.x + position.width
                && at.y >= position.y && at.y < position.y + position.height;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Ends the old scene's objects, except those given to DontDestroyOnLoad, and lays out the
        /// build list's scene at that index.
        /// </summary>
        public static void LoadLevel(int index)
        {
            foreach (GameObject old in UnityPlayer.objects.ToArray())
            {
                if (!old.kept)
                {
                    old.destroyed = true;
                    UnityPlayer.objects.Remove(old);
                }
            }
            loadedLevel = index;
            UnityPlayer.scenes[index].layout?.Invoke();
        }

        public static void LoadLevel(string name)
        {
            int index = Array.FindIndex(UnityPlayer.scenes, scene => scene.name == name);
            if (index < 0)
            {
                Debug.Log("LoadLevel: the build list has no scene named " + name);
                return;
            }
            LoadLevel(index);
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return UnityPlayer.width; }
        }

        public static int height
        {
            get { return UnityPlayer.height; }
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        LandscapeLeft = 3,
        LandscapeRight
    }

    public static class Input
    {
        public static DeviceOrientation deviceOrientation
        {
            get { return UnityPlayer.orientation; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return UnityPlayer.keyDown == key;
        }
    }

    /// <summary>
    /// Keeps its values in a plain text file, one key and value a line, that the first read loads and
    /// Save writes. PLAYERPREFS names the file; without it, .playerprefs in the user's home folder.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] pair = line.Split('\t', 2);
                            values[pair[0]] = pair[1];
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Drops what was read, so the next read loads the file again, as a new launch does.
        /// </summary>
        internal static void Reload()
        {
            values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            Values.TryGetValue(key, out string text);
            int.TryParse(text, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
    }

    public static class Debug
    {
        /// <summary>
        /// Prints the message on a line of standard output.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// A Java object. The only one that the scripts reach is the app's activity: Call prints each call
    /// as "native: Method arg1 arg2 …" and keeps it, in order, in calls. It answers nothing.
    /// </summary>
    public class AndroidJavaObject
    {
        public readonly List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            string call = string.Join(" ", args.Prepend(methodName));
            calls.Add(call);
            Console.WriteLine("native: " + call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        /// <summary>
        /// com.unity3d.player.UnityPlayer's currentActivity is the activity's stand-in; no other field
        /// is known.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)UnityPlayer.currentActivity;
            }
            Debug.Log("GetStatic: no field " + className + "." + fieldName);
            return default(T);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }

    public class Text : MonoBehaviour
    {
    }
}
