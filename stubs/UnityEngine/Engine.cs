// Stand-in for the rest of UnityEngine that the scripts call: input set by the host, screen,
// application, logging, in-memory PlayerPrefs, audio and physics components (data only, no
// simulation), WWW over real HTTP, the Android bridge to Host's activity, UnityEvent,
// SceneManager and UI.Text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum KeyCode { C, Escape }
    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        public static Vector3 mousePosition;

        static string Name(KeyCode k) { return k.ToString().ToLowerInvariant(); }

        /// <summary>Host: press or release a key ("a", "left", "escape") or a mouse button ("mouse0").</summary>
        public static void Set(string key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }
        public static void Set(KeyCode key, bool pressed) { Set(Name(key), pressed); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }

        public static bool GetKey(string k) { return held.Contains(k); }
        public static bool GetKeyDown(string k) { return down.Contains(k); }
        public static bool GetKeyUp(string k) { return up.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return GetKeyDown(Name(k)); }
        public static bool GetKeyUp(KeyCode k) { return GetKeyUp(Name(k)); }
        public static bool GetMouseButton(int b) { return GetKey("mouse" + b); }
        public static bool GetMouseButtonDown(int b) { return GetKeyDown("mouse" + b); }
        public static bool GetMouseButtonUp(int b) { return GetKeyUp("mouse" + b); }
    }

    public static class Screen
    {
        /// <summary>
        /// Setting orientation only stores the value; nothing rotates, unlike in Unity.
        /// </summary>
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>The scripts run in the Android player, not the editor.</summary>
        public static bool isEditor { get { return false; } }
        public static void LoadLevel(string name) { Host.RequestLoad(name); }
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Cursor { public static bool visible = true; }

    public static class Debug
    {
        /// <summary>
        /// Unity always logs; here Log and LogWarning print only when Host.Verbose is set, and
        /// LogError always prints and adds to Host.ErrorCount.
        /// </summary>
        public static void Log(object message) { if (Host.Verbose) System.Console.WriteLine(message); }
        public static void LogWarning(object message) { if (Host.Verbose) System.Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Host.ErrorCount++; System.Console.Error.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        /// <summary>
        /// Values live in memory for this process only, whereas Unity's PlayerPrefs persist between
        /// runs.
        /// </summary>
        public static string GetString(string key, string defaultValue = "") { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public class ScriptableObject : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas Unity clears it when the clip ends; PlayOneShot
        /// ignores volumeScale.
        /// </summary>
        public void Play() { isPlaying = true; Host.Sounds.Add(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { Host.Sounds.Add(c); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the screen position unchanged, where Unity maps it through the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Renderer : Behaviour { public int sortingOrder; }
    public class MeshRenderer : Renderer { }
    public class Collider2D : Behaviour { public Vector2 offset; }
    public class Collider : Behaviour { }
    public class Rigidbody2D : Component { public Vector2 velocity; public float gravityScale = 1; public bool isKinematic; }
    public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }

    /// <summary>What the host passes with OnCollisionEnter / OnCollisionStay.</summary>
    public class Collision
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        /// <summary>No hit unless the host's Host.Raycast says otherwise.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Host.Raycast != null ? Host.Raycast(origin, direction) : default(RaycastHit2D); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public class ContextMenu : Attribute { public ContextMenu(string name) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string path) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
    }

    /// <summary>A real HTTP request, GET or (with a form) POST; text is the body, or empty on any failure.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> task;

        public WWW(string url, WWWForm form = null)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    return r.IsSuccessStatusCode ? await r.Content.ReadAsStringAsync() : string.Empty;
                }
                catch (Exception) { return string.Empty; }
            });
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return isDone ? task.Result : string.Empty; } }
    }

    /// <summary>Reaches Host's stand-in Android activity: launch intent extras, installed packages, sent intents.</summary>
    public class AndroidJavaObject
    {
        readonly Func<string, object[], object> call;
        internal AndroidJavaObject(Func<string, object[], object> call) { this.call = call; }
        public T Call<T>(string method, params object[] args) { return (T)call(method, args); }
        public void Call(string method, params object[] args) { call(method, args); }
        public T GetStatic<T>(string field) { return (T)call(field, null); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject extras = new AndroidJavaObject((m, a) => Host.IntentExtras[(string)a[0]]);
        static readonly AndroidJavaObject intent = new AndroidJavaObject((m, a) => m == "hasExtra" ? Host.IntentExtras.ContainsKey((string)a[0]) : (object)extras);
        /// <summary>
        /// Any method on the package manager answers by its first argument: a non-null object when
        /// Host.InstalledPackages contains it, otherwise null.
        /// </summary>
        static readonly AndroidJavaObject packages = new AndroidJavaObject((m, a) => Host.InstalledPackages.Contains((string)a[0]) ? new AndroidJavaObject((x, y) => null) : null);
        static readonly AndroidJavaObject activity = new AndroidJavaObject((m, a) =>
        {
            if (m == "SendActionIntent") Host.SentIntents.Add(a);
            return m == "getIntent" ? intent : m == "getPackageManager" ? packages : null;
        });

        /// <summary>
        /// Only currentActivity of com.unity3d.player.UnityPlayer answers; any other class or
        /// static field gives null, whereas Unity reaches the real Java class.
        /// </summary>
        public AndroidJavaClass(string className) : base((m, a) => className == "com.unity3d.player.UnityPlayer" && m == "currentActivity" ? activity : null) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }

        /// <summary>Instantiate's copy: listeners on objects inside the copied hierarchy are rebound to their copies.</summary>
        internal UnityEvent CopyFor(Dictionary<object, object> map)
        {
            UnityEvent e = new UnityEvent();
            foreach (UnityAction c in calls)
            {
                object target;
                e.calls.Add(c.Target != null && map.TryGetValue(c.Target, out target) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, c.Method) : c);
            }
            return e;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { }
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>Raised by Host.Load once the scene is built and awake, before its Start.</summary>
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>As in Unity, the scene is swapped at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
        internal static void Loaded() { if (sceneLoaded != null) sceneLoaded(new Scene(), LoadSceneMode.Single); }
        internal static void Reset() { sceneLoaded = null; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = string.Empty; }
}
