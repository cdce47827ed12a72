// Stand-in for the Unity engine (UnityEngine), not the real engine: time, input, saved prefs,
// the application, and the components whose state is only stored (nothing is drawn or heard;
// a played clip is printed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static double now;
        public static float timeScale = 1;
        /// <summary>
        /// Unity returns fixedDeltaTime for this inside FixedUpdate; this stub has one frame-step
        /// value for every caller.
        /// </summary>
        public static float deltaTime { get; private set; }
        public static float time => (float)now;
        internal static void Reset() { now = 0; timeScale = 1; deltaTime = 0; }
        internal static void NextFrame()
        {
            deltaTime = World.FrameStep * timeScale;
            now += deltaTime;
        }
    }

    public static class Input
    {
        static readonly HashSet<string> pending = new HashSet<string>(), down = new HashSet<string>();
        internal static void Reset() { pending.Clear(); down.Clear(); }
        internal static void NextFrame() { down.Clear(); down.UnionWith(pending); pending.Clear(); }
        /// <summary>Host side: the key is down in the next frame.</summary>
        public static void PressKey(string name) => pending.Add(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
    }

    /// <summary>Ints kept in a text file, one "key=value" a line; FilePath is a setting.</summary>
    public static class PlayerPrefs
    {
        public static string FilePath = Environment.GetEnvironmentVariable("BRAWLER_PREFS") ?? "playerprefs.txt";
        static Dictionary<string, int> values;

        internal static void Reload()
        {
            values = new Dictionary<string, int>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.IndexOf('='))] = int.Parse(line.Substring(line.IndexOf('=') + 1));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            if (values == null) Reload();
            return values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            if (values == null) Reload();
            values[key] = value;
        }

        public static void Save()
        {
            if (values == null) Reload();
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
            foreach (var p in values) World.Print("saved " + p.Key + "=" + p.Value);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            World.QuitRequested = true;
            World.Print("quit");
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        /// <summary>
        /// Empty here, unlike Unity, which writes the message to the console.
        /// </summary>
        public static void Log(object message) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => World.Print("sound " + clip.name);
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal override void Copied() => parameters = new Dictionary<string, object>();
        /// <summary>
        /// Stays true until overwritten, unlike Unity, where a trigger resets once a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        public static Camera main =>
            World.All<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        internal bool Sees(Vector3 p) =>
            Math.Abs(p.x - transform.position.x) <= orthographicSize * aspect && Math.Abs(p.y - transform.position.y) <= orthographicSize;
    }

    /// <summary>Sends OnBecameVisible / OnBecameInvisible as its position enters or leaves the main camera's view.</summary>
    public class Renderer : Behaviour
    {
        public Material material = new Material();
        bool seen;
        static readonly List<Renderer> watched = new List<Renderer>();

        internal override void Copied() { material = new Material { color = material.color }; seen = false; }
        internal static void Reset() => watched.Clear();

        internal static void CheckVisibility()
        {
            Camera cam = Camera.main;
            watched.RemoveAll(r => r.destroyed || !r.gameObject.activeInHierarchy);
            foreach (var r in World.All<Renderer>().Where(r => r.enabled && !watched.Contains(r))) watched.Add(r);
            foreach (var r in watched.ToList())
            {
                // Only the main camera and the object's pivot point count here; Unity uses the
                // renderer's bounds against any camera, the scene view included.
                bool now = r.enabled && cam != null && cam.Sees(r.transform.position);
                if (now == r.seen) continue;
                r.seen = now;
                foreach (var mb in r.gameObject.components.OfType<MonoBehaviour>().ToList())
                    mb.Send(now ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }
}
