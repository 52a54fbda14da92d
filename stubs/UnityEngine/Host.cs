// Stand-in for the Unity player loop: the host API that the example and tests use in place of the
// engine (scenes by name, frames, time, the Android activity), and the engine's own work behind it:
// messages, coroutines, Invoke, Destroy and the field-by-field copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending { public MonoBehaviour mb; public string method; public float due; public Object obj; }

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Pending> destroys = new List<Pending>();
        internal static readonly List<Func<bool>> updaters = new List<Func<bool>>();
        internal static bool building;
        static string pendingScene;

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName = string.Empty;
        public static int Frame, ErrorCount;
        public static bool Verbose, QuitRequested;
        public static readonly List<AudioClip> Sounds = new List<AudioClip>();
        public static Func<Vector2, Vector2, RaycastHit2D> Raycast;
        // The Android activity: its launch intent's extras, the installed packages, the intents sent.
        public static readonly Dictionary<string, string> IntentExtras = new Dictionary<string, string>();
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();
        public static readonly List<object[]> SentIntents = new List<object[]>();

        public static void Reset()
        {
            foreach (GameObject g in all.ToArray()) Kill(g);
            all.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); updaters.Clear();
            Scenes.Clear(); Sounds.Clear(); IntentExtras.Clear(); InstalledPackages.Clear(); SentIntents.Clear();
            pendingScene = null; SceneName = string.Empty; Frame = ErrorCount = 0; QuitRequested = false; Raycast = null;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1;
            Input.Reset(); PlayerPrefs.DeleteAll(); SceneManagement.SceneManager.Reset();
        }

        /// <summary>Builds a scene now, as LoadScene does at the start of the next frame.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject g in all.Where(g => g.transform.parent == null && !g.kept).ToArray()) Kill(g);
            SceneName = scene;
            Action build;
            if (!Scenes.TryGetValue(scene, out build)) { Debug.LogError("Scene '" + scene + "' is not registered"); return; }
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject g in all.Where(g => g.transform.parent == null).ToArray()) AwakeTree(g);
            SceneManagement.SceneManager.Loaded();
        }

        internal static void RequestLoad(string scene) { pendingScene = scene; }

        /// <summary>
        /// Unlike Unity's frame, which also sends FixedUpdate, LateUpdate and other per-frame
        /// messages, a frame here sends only Start and Update before resuming coroutines.
        /// </summary>
        public static void Step(float dt = 1 / 60f)
        {
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; Load(s); }
            Frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour mb in live) if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "Update");
            foreach (Coroutine c in coroutines.ToArray()) if (coroutines.Contains(c) && c.Ready()) Resume(c);
            foreach (Pending p in invokes.Where(Due).ToArray())
                if (invokes.Remove(p) && p.mb) Call(p.mb, p.method);
            foreach (Func<bool> u in updaters.ToArray()) if (!u()) updaters.Remove(u);
            foreach (Pending p in destroys.Where(Due).ToArray()) { destroys.Remove(p); Kill(p.obj); }
            Input.EndFrame();
        }

        /// <summary>Runs frames until the given scaled time has passed (a bounded number of frames while time stands still).</summary>
        public static void Run(float seconds, float dt = 1 / 60f)
        {
            float end = Time.time + seconds;
            for (int n = (int)(seconds / dt * 4) + 4; !Reached(end) && n > 0; n--) Step(dt);
        }

        /// <summary>Runs frames until the condition holds or the real-time limit passes; true if it holds.</summary>
        public static bool RunUntil(Func<bool> condition, float realSeconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(realSeconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Step();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Time has reached t, give or take float rounding.</summary>
        internal static bool Reached(float t) { return Time.time >= t - 1e-5f; }
        static bool Due(Pending p) { return Reached(p.due); }

        static List<MonoBehaviour> Live() { return all.ToArray().SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList(); }
        static bool Runs(MonoBehaviour mb) { return mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        internal static GameObject Root(Object o)
        {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        /// <summary>
        /// Activation here sends no OnEnable or OnDisable, while Unity sends them each time an
        /// object's active state in the hierarchy changes.
        /// </summary>
        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (now && !was && !building) AwakeTree(g);
            if (was && !now) coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Awake is sent here without the OnEnable that Unity sends right after it to each enabled
        /// script.
        /// </summary>
        internal static void AwakeTree(GameObject g)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour mb in g.comps.OfType<MonoBehaviour>().ToArray())
                if (!mb.awoken && !mb.destroyed) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (Transform c in g.transform.children.ToArray()) AwakeTree(c.gameObject);
        }

        // ---- messages
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static MethodInfo Method(Type type, string name, bool withArg)
        {
            string key = type.FullName + "." + name + withArg;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] found = t.GetMethods(Declared).Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
                m = found.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? found.FirstOrDefault();
            }
            return methods[key] = m;
        }

        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name, arg != null);
            if (m == null || mb.destroyed) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            try
            {
                while (c.stack.Count > 0)
                {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext()) { c.stack.Pop(); continue; }
                    if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                    c.wait = top.Current;
                    c.frame = Frame;
                    c.until = Time.time + (top.Current is WaitForSeconds w ? w.seconds : 0);
                    return;
                }
            }
            catch (Exception e) { Debug.LogError(e); }
            c.stack.Clear();
            c.done = true;
            coroutines.Remove(c);
        }

        // ---- destroy
        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add(new Pending { obj = obj, due = Time.time + t });
        }

        /// <summary>
        /// Destroying here sends no OnDestroy, unlike Unity, which sends it to the destroyed
        /// object's scripts. A Transform is passed over silently, while Unity logs an error when
        /// asked to destroy one.
        /// </summary>
        static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToArray()) Kill(c.gameObject);
                foreach (Component c in g.comps) c.destroyed = true;
                g.destroyed = true;
                g.transform.SetParentRaw(null);
                all.Remove(g);
                coroutines.RemoveAll(c => c.owner.m_go == g);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.m_go.comps.Remove(c);
                coroutines.RemoveAll(x => x.owner == c);
            }
        }

        // ---- Instantiate: a copy of the hierarchy, field by field, references inside pointing at the copies
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<object, object> p in map.ToArray())
                    if (p.Key is Component && !(p.Key is Transform))
                        foreach (FieldInfo f in Fields(p.Key.GetType()))
                        {
                            object v;
                            if (Copy(f.FieldType, f.GetValue(p.Key), map, out v)) f.SetValue(p.Value, v);
                        }
            }
            finally { building = wasBuilding; }
            copy.name = source.name + "(Clone)";
            if (!building) AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, m_active = source.m_active };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            g.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.comps.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_go = g;
                g.comps.Add(n);
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map).transform.SetParentRaw(g.transform);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        /// <summary>The fields Unity serializes: public or [SerializeField], below the engine's base classes.</summary>
        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] r;
            if (fields.TryGetValue(type, out r)) return r;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
                list.AddRange(t.GetFields(Declared).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly));
            return fields[type] = list.ToArray();
        }

        static bool Copy(Type type, object value, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (value is Object) { object m; if (map.TryGetValue(value, out m)) result = m; return true; }
            if (value is UnityEvent ev) { result = ev.CopyFor(map); return true; }
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                IList source = (IList)value;
                IList list = type.IsArray ? Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < source.Count; i++)
                {
                    object v;
                    if (!Copy(element, source[i], map, out v)) return false;
                    if (type.IsArray) list[i] = v; else list.Add(v);
                }
                result = list;
                return true;
            }
            if (!type.IsValueType && !type.IsDefined(typeof(SerializableAttribute), false)) return false;
            result = type.IsValueType ? value : Activator.CreateInstance(type, true);
            // Only the public fields of a nested serializable class or struct are copied here,
            // while Unity also copies its [SerializeField] private fields.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object v;
                if (Copy(f.FieldType, f.GetValue(value), map, out v)) f.SetValue(result, v);
            }
            return true;
        }

        /// <summary>As Unity does for a new component: serialized events, arrays and lists are never null.</summary>
        internal static void InitSerialized(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
                if (f.GetValue(c) == null)
                {
                    Type t = f.FieldType;
                    if (t.IsArray && !typeof(Delegate).IsAssignableFrom(t.GetElementType())) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t == typeof(UnityEvent) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;

        internal bool Ready()
        {
            if (wait is Coroutine c) return c.done;
            if (wait is WWW www) return www.isDone;
            if (wait is WaitForSeconds) return Host.Frame > frame && Host.Reached(until);
            return Host.Frame > frame;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
