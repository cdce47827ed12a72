// Stand-in for the Unity engine (UnityEngine), not the real engine: objects, components and the
// script lifecycle, kept plain, only what the game's scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : false;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj) => World.Destroy(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.persistent = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = World.Copy(source, position, rotation);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>Gives a fresh copy made by Instantiate state of its own.</summary>
        internal virtual void Copied() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;
        internal bool persistent;
        public Transform transform;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            inScene = !World.makingPrefab;
            if (inScene) World.objects.Add(this);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && inScene && !destroyed
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) World.Awaken(this);
            if (was && !activeInHierarchy) World.Sleep(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (activeInHierarchy && !World.building) World.Awaken(this);
            return c;
        }

        public static GameObject Find(string name) =>
            World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) =>
            World.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition
                : parentT.position + Vector3.Scale(parentT.localScale, localPosition);
            set => localPosition = parentT == null ? value
                : Vector3.Scale(value - parentT.position, new Vector3(1 / parentT.localScale.x, 1 / parentT.localScale.y, 1));
        }

        // Moves in the object's own axes, as the engine's default Space.Self.
        public void Translate(Vector3 translation) => position += rotation * translation;

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    /// <summary>The base of the game's scripts: coroutines, invokes and the lifecycle flags.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal List<Routine> routines = new List<Routine>();
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Launch(routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            Launch((IEnumerator)World.FindMethod(GetType(), methodName).Invoke(this, null), methodName);

        Coroutine Launch(IEnumerator body, string name)
        {
            var r = new Routine { owner = this, body = body, name = name };
            routines.Add(r);
            r.Step();
            return new Coroutine();
        }

        /// <summary>Stops the coroutines started by this name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var r in routines.Where(r => r.name == methodName)) r.done = true;
        }

        internal void StopAllCoroutines() { foreach (var r in routines) r.done = true; routines.Clear(); }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            routines.Add(new Routine { owner = this, method = methodName, wakeAt = Time.time + time, repeat = repeatRate });

        public void CancelInvoke(string methodName)
        {
            foreach (var r in routines.Where(r => r.method == methodName)) r.done = true;
            routines.RemoveAll(r => r.method == methodName);
        }

        static string lastError;

        internal void Send(string message, object arg = null)
        {
            MethodInfo m = World.FindMethod(GetType(), message);
            if (m == null) return;
            // As in the engine, an exception in a script's message is logged (a repeat once) and
            // the game goes on: a script reading an object destroyed under it, say.
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                string error = GetType().Name + "." + message + ": " + e.InnerException?.Message;
                if (error != lastError) Console.Error.WriteLine(lastError = error);
            }
        }
    }

    public class Coroutine { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>One running coroutine, or one pending Invoke when method is set.</summary>
    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public string name, method;
        public float repeat;
        public double wakeAt;
        public bool done;

        public void Step()
        {
            if (method != null)
            {
                World.FindMethod(owner.GetType(), method).Invoke(owner, null);
                if (repeat >= 0) wakeAt = Time.time + repeat; else done = true;
                return;
            }
            // The scripts only wait for seconds; anything else waits for the next frame.
            if (!body.MoveNext()) { done = true; return; }
            wakeAt = Time.time + (body.Current is WaitForSeconds w ? w.seconds : World.FrameStep);
        }

        public bool Ready(double now) => !done && now >= wakeAt - 1e-5;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
