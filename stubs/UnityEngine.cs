// Stand-in for the Unity engine (UnityEngine): objects, lifecycle and the services the game calls; a host drives its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    // The host's side of the engine: loading a scene, stepping frames, unloading.
    public static class Engine
    {
        public static bool loading;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static HashSet<Object> kept = new HashSet<Object>();
        internal static List<(float time, Object owner, Action action)> timers = new List<(float, Object, Action)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Wakes what the scene holds once it is built, as a scene load does.
        public static void Awaken()
        {
            loading = false;
            foreach (GameObject root in roots.ToList())
            {
                if (root.activeSelf) root.Activate();
            }
        }

        public static void Prefab(GameObject go)
        {
            roots.Remove(go);
        }

        /// <summary>
        /// Each frame here calls only Start and Update on scripts, then due timers and tweens;
        /// Unity also calls FixedUpdate, LateUpdate and other frame messages.
        /// </summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (Rigidbody body in All<Rigidbody>().ToList()) body.Simulate(dt);
            List<MonoBehaviour> live = All<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.isActiveAndEnabled) Call(b, "Update");
            }
            while (true)
            {
                int next = -1;
                for (int i = 0; i < timers.Count; i++)
                {
                    if (timers[i].time <= Time.time + 1e-5f && (next < 0 || timers[i].time < timers[next].time)) next = i;
                }
                if (next < 0) break;
                var timer = timers[next];
                timers.RemoveAt(next);
                if (timer.owner is null || timer.owner != null) Guard(timer.action);
            }
            DG.Tweening.DOTween.Step(dt);
        }

        public static void Unload()
        {
            foreach (GameObject root in roots.ToList())
            {
                if (!kept.Contains(root)) Object.Destroy(root);
            }
            timers.RemoveAll(t => !(t.owner is MonoBehaviour b && kept.Contains(b.gameObject)));
            DG.Tweening.DOTween.Clear();
        }

        public static IEnumerable<T> All<T>() where T : class
        {
            return roots.ToList().SelectMany(r => r.Tree(false)).SelectMany(g => g.components.OfType<T>());
        }

        public static GameObject Find(string name)
        {
            List<GameObject> all = roots.ToList().SelectMany(r => r.Tree(true)).Where(g => g.name == name).ToList();
            return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            }
            return methods[(type, name, args)] = m;
        }

        internal static void Call(object target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name, args.Length);
            if (m != null) Guard(() => m.Invoke(target, args));
        }

        internal static void Later(float delay, Object owner, Action action)
        {
            timers.Add((Time.time + delay, owner, action));
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other is null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name, whereas Unity appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// With no delay the object is marked destroyed at once, so it compares equal to null
        /// straight after the call; Unity defers destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) return;
            if (t > 0f) { Engine.Later(t, null, () => Destroy(obj)); return; }
            if (obj.destroyed) return;
            obj.OnDestroyed();
        }

        internal virtual void OnDestroyed() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            Engine.kept.Add(target is Component c ? c.gameObject : target);
        }

        public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, (position, rotation));
        }

        /// <summary>
        /// Every instance field of each copied script is carried over, private and non-serialized
        /// ones included, and the copy keeps the original's name. Unity copies serialized fields
        /// only and appends "(Clone)" to the name.
        /// </summary>
        static T Clone<T>(T original, Transform parent, (Vector3, Quaternion)? place) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(map, parent);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            if (place.HasValue)
            {
                copy.transform.position = place.Value.Item1;
                copy.transform.rotation = place.Value.Item2;
            }
            if (copy.activeInHierarchy && !Engine.loading) copy.Activate();
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform;
        public int layer;

        /// <summary>
        /// Of the given types only RectTransform has an effect here, while Unity adds a component
        /// of each listed type.
        /// </summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (Engine.loading) return;
            if (!was && activeInHierarchy) Activate();
            if (was && !activeInHierarchy) Deactivate();
        }

        internal void Activate()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; Engine.Call(b, "Awake"); }
                if (b.enabled && activeInHierarchy) Engine.Call(b, "OnEnable");
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.active && activeInHierarchy) child.gameObject.Activate();
            }
        }

        internal void Deactivate()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken && b.enabled) Engine.Call(b, "OnDisable");
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.active) child.gameObject.Deactivate();
            }
        }

        internal IEnumerable<GameObject> Tree(bool inactive)
        {
            if (destroyed || (!active && !inactive)) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (GameObject g in child.gameObject.Tree(inactive)) yield return g;
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
        {
            GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[this] = copy;
            map[transform] = copy.transform;
            copy.active = active;
            copy.layer = layer;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.owner = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(map, copy.transform);
            return copy;
        }

        /// <summary>
        /// Scripts get OnDisable here but never OnDestroy, which Unity calls on each script of a
        /// destroyed object.
        /// </summary>
        internal override void OnDestroyed()
        {
            if (activeInHierarchy) Deactivate();
            foreach (GameObject g in Tree(true).ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            Engine.roots.Remove(this);
            transform.parentT?.children.Remove(transform);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.owner = this;
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy && !Engine.loading)
            {
                b.awoken = true;
                Engine.Call(b, "Awake");
                Engine.Call(b, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        // What physics and the host deliver: the message to every script on the object.
        public void SendMessage(string method, object value)
        {
            // A script without the named method is skipped silently here, unlike Unity, whose
            // default option logs an error when nothing receives the message.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.destroyed) Engine.Call(b, method, value);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) Engine.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return !destroyed && isEnabled && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.Later(time, this, () => Engine.Call(this, methodName));
        }

        /// <summary>
        /// Coroutine resumptions share this timer list with this behaviour as owner, so they are
        /// dropped too; Unity's CancelInvoke leaves coroutines running.
        /// </summary>
        public void CancelInvoke()
        {
            Engine.timers.RemoveAll(t => t.owner == this);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Resume(routine);
        }

        /// <summary>
        /// A yield other than WaitForSeconds, null included, resumes at the current time, so when
        /// started from Update it runs again within the same frame's timer pass; Unity waits for
        /// the next frame. Only destruction stops a routine here, whereas Unity also stops
        /// coroutines when the object is deactivated.
        /// </summary>
        void Resume(IEnumerator routine)
        {
            if (destroyed || !routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            Engine.Later(wait, this, () => Resume(routine));
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value); } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentT == null) Engine.roots.Remove(gameObject); else parentT.children.Remove(this);
            parentT = newParent;
            if (parentT == null) Engine.roots.Add(gameObject); else parentT.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentT == null ? p : parentT.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parentT != null) point = parentT.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (point - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        /// <summary>
        /// Returns the raw frame time, with no smoothing as Unity applies.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static Touch? finger;
        public static int touchCount { get { return finger.HasValue ? 1 : 0; } }
        /// <summary>
        /// The index is ignored, and at most one touch exists here.
        /// </summary>
        public static Touch GetTouch(int index) { return finger.Value; }

        // The host's finger: down at (or moved to) a screen point, and lifted.
        public static void Press(Vector2 position) { finger = new Touch { position = position }; }
        public static void Release() { finger = null; }
    }

    public static class Screen
    {
        static readonly string[] size = (Environment.GetEnvironmentVariable("SCREEN") ?? "1080x1920").Split('x');
        public static int width = int.Parse(size[0]);
        public static int height = int.Parse(size[1]);
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Resources
    {
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) { return assets.TryGetValue(path, out Object asset) ? asset : null; }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only prints a line, with no device vibration.
        /// </summary>
        public static void Vibrate() { Console.WriteLine("Handheld: vibrate"); }
    }

    public static class Animator
    {
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name) hash = (hash ^ c) * 16777619;
            return (int)hash;
        }
    }

    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BendyChases", "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(path))
                {
                    foreach (string line in System.IO.File.ReadAllLines(path))
                    {
                        string[] kv = line.Split('\t');
                        values[kv[0]] = kv[1];
                    }
                }
                return values;
            }
        }

        // Points the saved data at another file, as another device would have.
        public static void Use(string file) { path = file; values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        /// <summary>
        /// Ints and strings share one text store here, so a key set with SetString is parsed as a
        /// number. Unity keeps the types apart and returns the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        /// <summary>
        /// Every set rewrites the whole file at once, whereas Unity writes to disk on Save or when
        /// the application quits.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }

        public static void Save()
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            System.IO.File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written and read too, and private fields marked for serialization
        /// are not, unlike Unity's JsonUtility.
        /// </summary>
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return System.Text.Json.JsonSerializer.Deserialize<T>(json, options); }
    }

    public class Social
    {
        public static Social Active = new Social();

        public void ShowLeaderboardUI() { Console.WriteLine("Social: no signed-in user, no leaderboard"); }

        /// <summary>
        /// Always refuses and calls back false, where Unity passes the report to the active social
        /// platform.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: report " + score + " to " + board + " refused, no signed-in user");
            callback?.Invoke(false);
        }
    }
}
