// Stand-in for the Unity engine's player loop: the life cycle, called by name as Unity does
// (Awake and OnEnable on activation, Start on the next frame, Update each frame, coroutines), the
// loaded scene and the kept objects, and the host's side: scene builders, prefabs, keys and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 16f;
        /// <summary>The host's scene builders, by scene name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>False once Application.Quit was called.</summary>
        public static bool running = true;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly HashSet<Behaviour> awoken = new HashSet<Behaviour>(), started = new HashSet<Behaviour>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Adds an asset for Resources.Load; a GameObject leaves the scene, as a prefab.</summary>
        public static T AddAsset<T>(string path, T asset) where T : Object
        {
            if (asset is GameObject prefab) roots.Remove(prefab);
            Resources.assets[path] = asset;
            return asset;
        }

        public static void Press(KeyCode key) { keysPressed.Add(key); }

        /// <summary>The objects of the loaded scene and the kept ones, parents first: the active ones, or all.</summary>
        public static IEnumerable<GameObject> Objects(bool includeInactive = false)
        {
            return roots.ToList().SelectMany(root => Tree(root, includeInactive));
        }
        static IEnumerable<GameObject> Tree(GameObject go, bool includeInactive)
        {
            if (!go || !(includeInactive || go.activeSelf)) yield break;
            yield return go;
            foreach (Transform child in go.transform)
            {
                foreach (GameObject descendant in Tree(child.gameObject, includeInactive)) yield return descendant;
            }
        }

        /// <summary>One frame: the pending Starts, then the host's input (taps are handled there, as
        /// Unity's event system does before the scripts' Updates), the Updates, the coroutines, and
        /// the objects destroyed during the frame.</summary>
        public static void Frame(Action input = null)
        {
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            Time.time += frameTime;

            List<Behaviour> live = Objects().SelectMany(go => go.components).OfType<Behaviour>().ToList();
            foreach (Behaviour b in live)
            {
                if (Runs(b) && started.Add(b)) Call(b, "Start");
            }
            input?.Invoke();
            foreach (Behaviour b in live)
            {
                if (Runs(b) && started.Contains(b)) Call(b, "Update");
            }
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> co in coroutines.ToList())
            {
                WWW www = co.Value.Current as WWW;
                if (!co.Key || (www == null || www.isDone) && !co.Value.MoveNext()) coroutines.Remove(co);
            }
            foreach (Object obj in toDestroy.ToList()) DestroyNow(obj);
            toDestroy.Clear();
        }
        static bool Runs(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>Sends the message to every active object, as Unity does for pause and quit.</summary>
        public static void SendToAll(string message, object arg = null)
        {
            foreach (GameObject go in Objects().ToList()) go.SendMessage(message, arg);
        }

        /// <summary>Destroys every object, the kept ones too, and starts the clock again: for tests.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            kept.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            keysPressed.Clear();
            awoken.Clear();
            started.Clear();
            Time.time = 0f;
            running = true;
        }

        internal static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToList())
            {
                if (!kept.Contains(root)) DestroyNow(root);
            }
            scenes[name]();
        }

        internal static void Wake(Component component)
        {
            Behaviour b = component as Behaviour;
            if (b is null) return;
            if (awoken.Add(b)) Call(b, "Awake");
            if (b && b.enabled) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component component in go.components.ToList())
            {
                if (!go) return;
                if (active) Wake(component);
                else if (component is Behaviour b && b.enabled && awoken.Contains(b)) Call(b, "OnDisable");
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        /// <summary>Calls the method by name, private ones too; like Unity, an exception is logged and the frame goes on.</summary>
        internal static void Call(Component component, string message, object arg = null)
        {
            MethodInfo method;
            var key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (!go) return;
            if (go.activeInHierarchy) Activate(go, false);
            go.transform.SetParent(null, true);
            roots.Remove(go);
            kept.Remove(go);
            MarkDestroyed(go);
        }
        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }

        /// <summary>Instantiate: a deep copy whose references inside the copied tree point to the copies;
        /// public fields are copied, and events start without runtime listeners.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, copies);
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            // The copy's root stays inactive until all is copied, so that Awake sees the copied fields.
            GameObject go = new GameObject(original.name) { tag = original.tag, active = parent != null && original.activeSelf };
            copies[original] = go;
            copies[original.transform] = go.transform;
            go.transform.position = original.transform.position;
            go.transform.localScale = original.transform.localScale;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                copies[component] = copy;
            }
            foreach (Transform child in original.transform) CopyTree(child.gameObject, go.transform, copies);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = field.GetValue(from);
                Object copy;
                if (value is Object obj && copies.TryGetValue(obj, out copy)) value = copy;
                else if (value is Events.UnityEventBase) value = Activator.CreateInstance(value.GetType());
                field.SetValue(to, value);
            }
        }
    }
}
