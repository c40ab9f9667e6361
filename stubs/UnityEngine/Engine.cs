// Stand-in for the Unity engine's player loop, scenes, time, input, prefs and logging: only the
// members that the game's scripts call, and the few (class Engine) that a host needs to play the
// engine player's part. No rendering, physics simulation or sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: the build list of scenes, loading, frames, keys, touches.</summary>
    public static class Engine
    {
        class Wait { public double due; public Action call; }

        /// <summary>The loaded scene's objects.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;
        static (string name, Action build)[] scenes = new (string, Action)[0];
        static readonly List<Wait> waits = new List<Wait>();
        static double clock;
        static bool building;
        internal static int loadedLevel = -1, pending = -1;

        /// <summary>The build list: index i builds scene i, as the editor wired it.</summary>
        public static void SetScenes(params (string name, Action build)[] buildList) { scenes = buildList; }

        internal static int IndexOf(string sceneName) { return Array.FindIndex(scenes, s => s.name == sceneName); }

        /// <summary>Unloads the scene in play, builds scene index, and calls OnEnable of its active behaviours.</summary>
        public static void Load(int index)
        {
            pending = -1;
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            waits.Clear();
            loadedLevel = index;
            building = true;
            scenes[index].build();
            building = false;
            Debug.Log("Loaded scene " + index + " \"" + scenes[index].name + "\"");
            foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Send(b, "OnEnable");
        }

        /// <summary>One frame of that many real seconds: Start where due, Update, timers and coroutines, then a pending load.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Send(b, "Update");
            foreach (Wait w in waits.ToArray())
                if (w.due <= clock + 1e-5) { waits.Remove(w); w.call(); }
            if (pending >= 0) Load(pending);
        }

        /// <summary>Presses a key for one frame and releases it the next.</summary>
        public static void Press(KeyCode key, float frame)
        {
            Input.down.Add(key);
            Frame(frame);
            Input.down.Clear();
            Input.up.Add(key);
            Frame(frame);
            Input.up.Clear();
        }

        /// <summary>Holds these fingers until the next call; none lifts them all.</summary>
        public static void Hold(params Vector2[] fingers)
        {
            Input.fingers.Clear();
            Input.fingers.AddRange(fingers);
        }

        internal static void Schedule(float delay, Action call)
        {
            waits.Add(new Wait { due = clock + delay, call = call });
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>SetActive(true) in the running scene: OnEnable of the behaviours that it activates.</summary>
        internal static void Enabled(GameObject go)
        {
            if (building || go.destroyed) return;
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b) && IsUnder(b.transform, go.transform)) Send(b, "OnEnable");
        }

        static bool IsUnder(Transform t, Transform top)
        {
            for (; t != null; t = t.parent) if (ReferenceEquals(t, top)) return true;
            return false;
        }

        /// <summary>Calls a message by name, private ones too; an exception is logged, as the engine does.</summary>
        internal static bool Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length
                    && m.GetParameters().Zip(args, (p, a) => p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
            if (method == null) return false;
            try { method.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.InnerException.Message); }
            return true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch { public Vector2 position; }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly List<Vector2> fingers = new List<Vector2>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static int touchCount { get { return fingers.Count; } }
        public static Touch GetTouch(int index) { return new Touch { position = fingers[index] }; }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static void LoadLevel(int index) { Engine.pending = index; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            if (file != null) File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>The host's call: keeps the prefs in this file, reading what it holds.</summary>
        public static void KeepIn(string path)
        {
            file = path;
            if (File.Exists(path))
                foreach (string[] pair in File.ReadAllLines(path).Select(line => line.Split('=')))
                    ints[pair[0]] = int.Parse(pair[1]);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(string sceneName) { Engine.pending = Engine.IndexOf(sceneName); }
    }
}
