// Stand-in for the Unity engine (UnityEngine), which can't run here: objects, components and the
// engine services that the scripts call, with only the members they use. No physics, no rendering.
// The life cycle and the frame loop are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == compares as Unity does: a destroyed object equals null
    public class Object
    {
        static int nextInstanceID;
        readonly int instanceID = ++nextInstanceID;
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return instanceID; }

        static Object Alive(Object o) { return o is null || o.destroyed ? null : o; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o) is not null; }

        /// <summary>The first component of that type on an active object of the scene or the kept objects.</summary>
        public static Object FindObjectOfType(Type type)
        {
            return Engine.Objects().SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }
        /// <summary>
        /// Only a GameObject can be copied, since the argument is cast to one, and rotation is
        /// ignored; Unity clones any Object and applies the rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy((GameObject)original, position); }
        public static void Destroy(Object obj) { Engine.toDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// A component passed here fails the cast; Unity accepts it and keeps the component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { Engine.kept.Add((GameObject)target); }
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null) AddComponent(required.type);
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) Engine.Wake(component);
            return component;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy) Engine.Activate(this, !wasActive);
        }
        public bool CompareTag(string tag) { return this.tag == tag; }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Objects().FirstOrDefault(go => go.tag == tag); }

        /// <summary>Calls the method of that name, private ones too, on each component of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToList()) Engine.Call(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls neither OnEnable nor OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now, then resumes it once a frame (a WWW: once done).</summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    /// <summary>Enumerates its direct children. One position only: there is no local space here.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// worldPositionStays is ignored and the single position never changes, which matches Unity
        /// only when the argument is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this); else Engine.roots.Add(gameObject);
        }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This is the default value, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        /// <summary>
        /// Only logs: no force is applied, as there is no physics.
        /// </summary>
        public void AddRelativeForce(Vector2 force) { Debug.Log(name + " AddRelativeForce " + force); }
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class SpriteRenderer : Component { public Color color = new Color(1f, 1f, 1f); }
    public class CanvasGroup : Component { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    /// <summary>Plays nothing: it logs the clip that it would play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Stays true until Stop is called; in Unity it turns false once a clip that does not
            // loop has ended.
            isPlaying = true;
            Debug.Log(name + " plays " + clip?.name + (loop ? " (loop)" : "") + " at volume " + volume);
        }
        public void PlayOneShot(AudioClip clip) { Debug.Log(name + " plays " + clip?.name + " once at volume " + volume); }
        public void Stop() { isPlaying = false; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class HideInInspector : Attribute { }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    /// <summary>Writes to the console and to Application.logMessageReceived.</summary>
    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Logged(text, type);
        }
    }

    /// <summary>Kept in a file beside the running program, written at each Set.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs
        {
            get { return prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>(); }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static string GetString(string key) { return Prefs.GetValueOrDefault(key, ""); }
        /// <summary>
        /// Reads any stored string that parses as a number, so a value saved by SetString with "5"
        /// gives 5; Unity keeps ints and strings apart and gives the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Prefs.ContainsKey(key) && int.TryParse(Prefs[key], out value) ? value : defaultValue;
        }
        public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(prefs)); }
    }

    /// <summary>Files under the program's Resources/ folder, by extension, and the host's prefabs.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!assets.TryGetValue(path, out asset)) assets[path] = asset = LoadFile(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static Object LoadFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            Object asset;
            // Only these four extensions load, and any other gives null; Unity also imports files
            // such as .json, .bytes or .ogg.
            switch (Path.GetExtension(file))
            {
                case ".csv": case ".txt": asset = new TextAsset { text = File.ReadAllText(file) }; break;
                case ".wav": asset = new AudioClip(); break;
                case ".png": asset = new Sprite(); break;
                default: return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// A seed gives a different sequence than it does in Unity, whose generator differs.
        /// </summary>
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) { return minInclusive < maxExclusive ? random.Next(minInclusive, maxExclusive) : minInclusive; }
    }

    /// <summary>A fixed step a frame; nothing is scaled.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Engine.frameTime; } }
        public static float unscaledTime { get { return time; } }
        public static float unscaledDeltaTime { get { return deltaTime; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True in the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, unlike Unity's read-only width and height.
        /// </summary>
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Spanish, Unknown }

    /// <summary>The phone's: Android, unless a test sets the platform.</summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// The stack trace is always empty here; Unity passes the caller's trace.
        /// </summary>
        internal static void Logged(string text, LogType type) { logMessageReceived?.Invoke(text, "", type); }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isMobilePlatform { get { return true; } }
        /// <summary>
        /// A fixed value here; Unity gives the app's own bundle identifier.
        /// </summary>
        public static string identifier { get { return "com.example.game"; } }
        /// <summary>From the system's UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                // The enum has eight members against Unity's many more, so a language such as
                // Korean comes out Unknown here.
                string english = CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;
                return Enum.TryParse(english, out language) ? language : SystemLanguage.Unknown;
            }
        }
        /// <summary>
        /// Only logs here; Unity opens the address in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>Sends OnApplicationQuit, then ends the host's loop.</summary>
        public static void Quit()
        {
            Engine.SendToAll("OnApplicationQuit");
            Engine.running = false;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>A real HTTP POST with the form's fields; text is empty on failure.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly Task<string> request;

        public WWW(string url, WWWForm form) { request = Post(url, form); }
        static async Task<string> Post(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : "";
            }
            catch (Exception)
            {
                return "";
            }
        }
        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? request.Result : ""; } }
    }

    /// <summary>Stands in for the sign-in service's leaderboard.</summary>
    public static class Social
    {
        public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard shown"); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys what DontDestroyOnLoad did not keep, then has the host build the scene.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
