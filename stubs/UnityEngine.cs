/*
 * Stand-in for the UnityEngine core types that the game calls (not Unity itself): objects,
 * GameObjects with their components and Transform tree, MonoBehaviour coroutines and Invoke,
 * Instantiate that copies a GameObject with its components, and plain value types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : Dead(this) && o == null; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unity delays destruction to the end of the frame; this stub destroys at once and sends
        /// no OnDestroy. A GameObject or Transform is first deactivated and detached, then every
        /// object and component in its tree is marked destroyed.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (Dead(o)) return;
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (o is GameObject || o is Transform)
            {
                go.SetActive(false);
                go.transform.SetParent(null);
                foreach (var c in go.AllInTree()) { c.destroyed = true; foreach (var k in c.components) { k.destroyed = true; if (k is MonoBehaviour m) Engine.behaviours.Remove(m); } }
            }
            else
            {
                o.destroyed = true;
                go.components.Remove((Component)o);
                if (o is MonoBehaviour m) Engine.behaviours.Remove(m);
            }
        }

        /// <summary>
        /// The delay is ignored, so the object is destroyed at once rather than after the given
        /// seconds.
        /// </summary>
        public static void Destroy(Object o, float delay) { Destroy(o); }
        public static void DontDestroyOnLoad(Object o) { }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        /// <summary>
        /// The rotation is ignored here, unlike Unity, which applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var t = Instantiate(original, null);
            GameObject.Of(t).transform.position = position;
            return t;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var t = Instantiate(original, parent);
            GameObject.Of(t).transform.position = position;
            return t;
        }

        /// <summary>Copies the GameObject tree with its components; references inside the tree point at the copies.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var src = GameObject.Of(original);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = src.CopyTree(map);
            foreach (var o in map.Values.OfType<Component>().ToList())
            {
                for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(o);
                        // Only a field that holds an object of the copied tree directly is
                        // redirected; arrays and lists inside a copy keep the original's
                        // references, where Unity remaps those too.
                        if (v != null && map.TryGetValue(v, out var mapped)) f.SetValue(o, mapped);
                    }
                }
            }
            copy.name = src.name + "(Clone)";
            // The copy keeps its world position, so with the original at local (1,0,0) and the
            // parent at (5,0,0) its localPosition becomes (-4,0,0); Unity's Instantiate(original,
            // parent) keeps the local values instead.
            copy.transform.SetParent(parent);
            foreach (var m in copy.AllInTree().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) { Engine.behaviours.Add(m); Engine.Wake(m); }
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        internal static GameObject Of(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            var tree = AllInTree().Where(g => g.activeSelf || g == this).ToList();
            if (was && !value)
            {
                Engine.Stopped(this);
                foreach (var m in tree.SelectMany(g => g.components).OfType<MonoBehaviour>()) if (m.awoken && m.enabled) Engine.Send(m, "OnDisable");
            }
            else if (!was && activeInHierarchy)
            {
                foreach (var m in tree.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                {
                    if (!m.awoken) Engine.Wake(m);
                    else if (m.enabled && !Engine.Loading) Engine.Send(m, "OnEnable");
                }
            }
        }

        internal IEnumerable<GameObject> AllInTree()
        {
            yield return this;
            foreach (var c in transform.children.ToList()) foreach (var g in c.gameObject.AllInTree()) yield return g;
        }

        internal GameObject CopyTree(Dictionary<object, object> map)
        {
            var g = new GameObject(name) { active = active, tag = tag };
            map[this] = g;
            g.components.Clear();
            foreach (var c in components)
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields.
                var k = (Component)c.Clone();
                k.gameObject = g;
                k.destroyed = false;
                if (k is Transform kt) { kt.children = new List<Transform>(); kt.parentT = null; g.transform = kt; }
                if (k is MonoBehaviour m) { m.awoken = false; m.started = false; }
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var ch in transform.children) ch.gameObject.CopyTree(map).transform.SetParent(g.transform, false);
            return g;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            if (c is MonoBehaviour m) { Engine.behaviours.Add(m); Engine.Wake(m); }
            return c;
        }

        public Component AddComponent(Type t)
        {
            var c = Attach((Component)Activator.CreateInstance(t));
            if (c is MonoBehaviour m) { Engine.behaviours.Add(m); Engine.Wake(m); }
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component[] GetComponents() { return components.ToArray(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return AllInTree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        public bool CompareTag(string t) { return tag == t; }

        public static GameObject Find(string name)
        {
            // Matches by name only among active objects; Unity also reads a name containing a
            // slash as a path through the hierarchy.
            return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal object Clone() { return MemberwiseClone(); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string t) { return gameObject.tag == t; }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return on && gameObject.activeInHierarchy; } }
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Run(routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Run((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null), methodName);
        }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Run((IEnumerator)Engine.FindMethod(GetType(), methodName, 1).Invoke(this, new[] { value }), methodName);
        }

        Coroutine Run(IEnumerator body, string name)
        {
            var r = new Routine { owner = this, body = body, name = name };
            // Unity logs an error and starts nothing on an inactive object; here a routine already
            // marked done is returned silently.
            if (!gameObject.activeInHierarchy) { r.done = true; return r; }
            Engine.routines.Add(r);
            r.Step();
            return r;
        }

        public void StopCoroutine(string methodName) { Stop(r => r.name == methodName); }
        public void StopCoroutine(IEnumerator routine) { Stop(r => r.body == routine); }
        public void StopCoroutine(Coroutine routine) { Stop(r => r == routine); }
        public void StopAllCoroutines() { Stop(r => true); }
        void Stop(Func<Routine, bool> which)
        {
            foreach (var r in Engine.routines) if (r.owner == this && which(r)) r.done = true;
        }

        public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time, -1)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(Later(methodName, time, repeatRate)); }
        public void CancelInvoke() { Stop(r => r.name == "invoke"); }
        public void CancelInvoke(string methodName) { Stop(r => r.name == "invoke:" + methodName); }
        public bool IsInvoking(string methodName) { return Engine.routines.Any(r => r.owner == this && !r.done && r.name == "invoke:" + methodName); }

        IEnumerator Later(string methodName, float time, float repeat)
        {
            Engine.routines[Engine.routines.Count - 1].name = "invoke:" + methodName;
            yield return new WaitForSeconds(time);
            do
            {
                Engine.Send(this, methodName);
                if (repeat >= 0) yield return new WaitForSeconds(repeat);
            } while (repeat >= 0);
        }

        public static void print(object message) { }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        public void SetSiblingIndex(int index) { if (parentT == null) return; parentT.children.Remove(this); parentT.children.Insert(Math.Min(index, parentT.children.Count), this); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            // Only the parent's position is added; parent rotation and scale are ignored, unlike
            // Unity, which transforms localPosition by the full parent matrix.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (!was && gameObject.activeInHierarchy && !Engine.Loading)
            {
                foreach (var m in gameObject.GetComponentsInChildren<MonoBehaviour>()) if (!m.awoken) Engine.Wake(m);
            }
        }

        public Transform Find(string n)
        {
            foreach (var c in children) if (c.name == n) return c;
            return null;
        }
        public void Translate(Vector3 v) { localPosition += v; }
        public void Rotate(Vector3 v) { eulerAngles += v; }
        public void LookAt(Transform t) { }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Reads and writes localPosition directly, whereas in Unity anchoredPosition is measured
        /// from the anchors and can differ from it.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta;
        public void SetSizeWithCurrentAnchors(Axis axis, float size) { if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float h = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
        /// <summary>
        /// Equals deltaTime, so timeScale has no effect on either; in Unity deltaTime is scaled and
        /// unscaledDeltaTime is not.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float realtimeSinceStartup { get { return time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { }
        public static void LogWarning(object message) { }
        public static void LogError(object message) { }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float v) { return Math.Abs(v); }
        public static int Abs(int v) { return Math.Abs(v); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Clamp(float v, float min, float max) { return Math.Clamp(v, min, max); }
        public static int Clamp(int v, int min, int max) { return Math.Clamp(v, min, max); }
        public static float Clamp01(float v) { return Math.Clamp(v, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout;
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool Quitted;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate;
        public static string version = "1.0";
        public static string identifier = "game";
        public static void OpenURL(string url) { OpenedUrls.Add(url); }
        public static void Quit() { Quitted = true; }
    }

    public enum KeyCode { Escape, Space, Return }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                // Creates a camera when none exists, where Unity returns null unless an enabled
                // camera is tagged MainCamera.
                if (mainCamera == null) mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
                return mainCamera;
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
    }
}
