/*
 * Stand-in for the Unity engine (UnityEngine): not Unity, only the members this project calls,
 * with the lifecycle run as Unity runs it. Awake then OnEnable when a component's object first
 * becomes active in the hierarchy, OnEnable again on each later activation, OnDisable when it
 * leaves; Start once before its first frame; Update each frame; Invoke by method name on simulated
 * time. Engine.Tick is the frame pump that the host program calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Clones the component's whole object (children included) at the scene root.</summary>
        public static T Instantiate<T>(T original) where T : Component
        {
            GameObject copy = Clone(original.gameObject, null);
            // MemberwiseClone copies the fields as they are, so a copied component still points at
            // objects inside the original tree. Unity remaps such references to the matching
            // copies.
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : ""));
            copy.activeSelf = source.activeSelf;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.SetParent(parent);
            foreach (Component c in source.components)
            {
                Component cc = (Component)c.MemberwiseClone();
                cc.awoken = cc.started = cc.enabledNow = false;
                copy.Attach(cc);
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Only a GameObject is destroyed here, and a component passed in is left as it is, while
        /// Unity removes it. The object is deactivated and detached at once, where Unity destroys
        /// after the current frame's update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.Deactivate();
                go.transform.SetParent(null);
                go.MarkDestroyed();
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; }
        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                c.Enable();
            }
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            if (!value)
            {
                Deactivate();
            }
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Activate();
            }
        }

        internal void Activate()
        {
            foreach (Component c in components.ToList())
            {
                if (activeInHierarchy) c.Enable();
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy) child.gameObject.Activate();
            }
        }

        internal void Deactivate()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToList())
            {
                c.Disable();
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Deactivate();
            }
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(t => t.gameObject.MarkDestroyed());
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, enabledNow;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.live.Add(this);
                Send("Awake");
            }
            if (!enabledNow && gameObject.activeInHierarchy)
            {
                enabledNow = true;
                Send("OnEnable");
            }
        }

        internal void Disable()
        {
            if (enabledNow)
            {
                enabledNow = false;
                Send("OnDisable");
            }
        }

        internal void Send(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null)
            {
                m.Invoke(this, null);
            }
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Engine.now + (long)Math.Round(time * 1000) });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(p => p.target == this && p.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>The frame pump: the host calls Tick to run frames on simulated time.</summary>
    public static class Engine
    {
        internal class Pending { public MonoBehaviour target; public string method; public long due; }
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static long now;
        const long FrameMs = 20;

        /// <summary>Runs frames of 20 ms until the given time has passed; Tick(0) runs one frame of no time.</summary>
        public static void Tick(float seconds)
        {
            long end = now + (long)Math.Round(seconds * 1000);
            do
            {
                // Frames are a fixed 20 ms with a shorter last one: Tick(0.05) runs 20, 20 and 10
                // ms. In Unity, frame times follow real time.
                long step = Math.Min(FrameMs, end - now);
                now += step;
                Time.deltaTime = step / 1000f;
                Frame();
            } while (now < end);
        }

        static void Frame()
        {
            live.RemoveAll(c => c.destroyed);
            foreach (Component c in live.ToList())
            {
                if (!c.started && c.enabledNow)
                {
                    c.started = true;
                    c.Send("Start");
                }
            }
            foreach (Component c in live.ToList())
            {
                if (c.started && c.enabledNow) c.Send("Update");
            }
            Pending due;
            while ((due = invokes.Where(p => p.due <= now).OrderBy(p => p.due).FirstOrDefault()) != null)
            {
                invokes.Remove(due);
                if (!due.target.destroyed) due.target.Send(due.method);
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            // Unlike Unity's SetParent, which keeps the world position by default, this keeps
            // localPosition and localScale unchanged.
            if (newParent != null && !newParent.gameObject.activeInHierarchy)
            {
                gameObject.Deactivate();
            }
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            if (!was && gameObject.activeInHierarchy)
            {
                gameObject.Activate();
            }
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return string.Format("({0}, {1}, {2})", x, y, z); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Console.WriteLine("Error: " + string.Format(format, args));
        }
    }

    public static class Time
    {
        public static float time { get { return Engine.now / 1000f; } }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min (inclusive) to max (exclusive).</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>Keeps its values in PlayerPrefs.txt in the working directory, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>
        /// Each Set writes the whole file at once. Unity keeps the values in memory and writes them
        /// on PlayerPrefs.Save or on quit.
        /// </summary>
        static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    /// <summary>Reads text files from the Resources folder beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            T asset = new T();
            asset.name = Path.GetFileName(path);
            asset.text = File.ReadAllText(file);
            return asset;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing and only logs the clip name; Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Only logs; Unity switches the animator to that state.
        /// </summary>
        public void Play(string stateName)
        {
            Debug.Log("Animation: " + name + " plays " + stateName);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
