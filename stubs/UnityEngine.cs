// Stand-in for the Unity engine: what the game's scripts call, and the engine's part that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Removes the object and its children at once, unlike Unity, which destroys at the end of
        /// the frame; a component passed here fails the cast, whereas Unity removes just that
        /// component.
        /// </summary>
        public static void Destroy(Object obj) => ((GameObject)obj).Kill();
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T[] FindObjectsOfType<T>() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new();
        internal List<Component> components = new();
        internal bool kept;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake runs at once even on an inactive object, unlike Unity, which waits until the
            // object becomes active.
            component.Call("Awake");
            return component;
        }

        internal void Kill()
        {
            all.Remove(this);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;
        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            IEnumerable<T> Under(GameObject g) => includeInactive || g.activeInHierarchy
                ? g.components.OfType<T>().Concat(g.transform.children.SelectMany(c => Under(c.gameObject))) : new T[0];
            return Under(gameObject).ToArray();
        }

        // Calls the named engine message, found up the class hierarchy, public or not.
        internal void Call(string message)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null) { m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new();
        public Transform parent { get; private set; }

        /// <summary>
        /// The old parent keeps this child in its list, unlike Unity, where reparenting removes it
        /// there.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Coroutine { }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Runs the whole routine at once and ignores what it yields, unlike Unity, which
            // resumes it across frames.
            while (routine.MoveNext()) { }
            return new Coroutine();
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public void Play() => Debug.Log("Play " + clip.name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum SystemLanguage { English }

    public static class Application
    {
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
        public static event Action quitting;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() { Debug.Log("Quit"); quitting?.Invoke(); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;

        // One engine frame: Start on each live component not started yet, then Update on each.
        public static void Frame(float seconds)
        {
            deltaTime = seconds * timeScale;
            List<MonoBehaviour> Live() => Object.FindObjectsOfType<MonoBehaviour>().ToList();
            for (List<MonoBehaviour> fresh; (fresh = Live().FindAll(m => !m.started)).Count > 0;)
                foreach (MonoBehaviour m in fresh)
                    if (m.gameObject.activeInHierarchy) { m.started = true; m.Call("Start"); }
            foreach (MonoBehaviour m in Live()) if (m.gameObject.activeInHierarchy) m.Call("Update");
        }
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Vector2
    {
        public float x, y;
        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which saves them between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
    }

    // Sign-in and leaderboards: keeps each leaderboard's best score in memory.
    public static class Social
    {
        static readonly Dictionary<string, long> best = new();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (var b in best) Debug.Log("Leaderboard " + b.Key + ": " + b.Value);
        }
    }

    // A real HTTP GET, or POST with postData; HttpClient takes the http_proxy setting.
    public class WWW
    {
        public string text, error;
        public byte[] bytes;

        public WWW(string url, byte[] postData = null)
        {
            // The request completes inside the constructor and blocks the caller, unlike Unity's
            // WWW, which downloads in the background until it is yielded on.
            try
            {
                using HttpClient http = new HttpClient();
                HttpResponseMessage r = (postData == null ? http.GetAsync(url) : http.PostAsync(url, new ByteArrayContent(postData))).Result;
                bytes = r.Content.ReadAsByteArrayAsync().Result;
                text = Encoding.UTF8.GetString(bytes);
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Button : Component { public Events.UnityEvent onClick = new(); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static readonly Dictionary<object, (string name, Action build)> scenes = new();
        static Scene active;

        public static void Register(string name, int index, Action build) => scenes[name] = scenes[index] = (name, build);
        public static void LoadScene(string name) => Load(scenes[name]);
        public static void LoadScene(int index) => Load(scenes[index]);
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Loading happens at once, unlike Unity's LoadScene, which completes in the next frame.
        /// </summary>
        static void Load((string name, Action build) scene)
        {
            foreach (GameObject g in GameObject.all.ToArray())
                if (!g.kept && g.transform.parent == null) g.Kill();
            active = new Scene { name = scene.name };
            scene.build();
        }
    }
}
