// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI and the
// Android bridge), with only the members that src/, example/ and tests/ call. Each effect a player
// would see prints one line; Player is the player loop that the host (example/) drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Removal happens at once and only for a GameObject; a component passed here throws on the
        /// cast. Unity destroys either kind at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Player.objects.Remove((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        /// <summary>
        /// Components on inactive GameObjects are found here too, where Unity's FindObjectOfType
        /// skips them.
        /// </summary>
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) =>
            Player.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!Player.loading) Console.WriteLine(name + (value ? " shown" : " hidden"));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);

        /// <summary>
        /// Due times follow the wall clock and are checked only when Player.Frame runs after a
        /// press, where Unity counts scaled game time every frame.
        /// </summary>
        public void Invoke(string methodName, float time) =>
            Player.invokes.Add((this, methodName, DateTime.Now.AddSeconds(time)));

        public bool IsInvoking(string methodName) =>
            Player.invokes.Any(i => i.target == this && i.method == methodName);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>Kept as key=value lines in PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            var all = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2))
                    all[pair[0].Trim()] = pair[1].Trim();
            return all;
        }

        public static int GetInt(string key) => Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value.ToString();
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => File.Delete(path);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine("URL opened: " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            quitting?.Invoke();
        }

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    /// <summary>The Android device: a call on a Java object prints it.</summary>
    public class AndroidJavaObject
    {
        protected readonly string name;

        public AndroidJavaObject(string name) { this.name = name; }

        public void Call(string methodName, params object[] args) =>
            Console.WriteLine("Android call: " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(name + "." + fieldName);
    }

    /// <summary>
    /// The player loop. Scenes holds the builders of the scenes by build index (any other index is
    /// empty); Load replaces the scene at once; Frame runs what is due after a button press.
    /// </summary>
    public static class Player
    {
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, DateTime due)> invokes =
            new List<(MonoBehaviour, string, DateTime)>();
        static List<Action> events = new List<Action>();
        internal static bool loading;
        internal static int? pendingScene;

        /// <summary>Runs the action in the next frame, as an SDK raises its events.</summary>
        internal static void NextFrame(Action action) => events.Add(action);

        public static void Load(int index)
        {
            objects.RemoveAll(o => !o.kept);
            var kept = objects.ToList();
            loading = true;
            if (Scenes.TryGetValue(index, out Action build)) build();
            loading = false;
            var added = objects.Except(kept).SelectMany(o => o.components).ToList();
            added.ForEach(c => Call(c, "Awake"));
            added.Where(c => objects.Contains(c.gameObject)).ToList().ForEach(c => Call(c, "Start"));
            Console.WriteLine("Scene " + index + " loaded: " + string.Join(", ", objects.Select(o => o.name)));
        }

        public static void Frame()
        {
            foreach (var due in invokes.Where(i => i.due <= DateTime.Now).ToList())
            {
                invokes.Remove(due);
                if (objects.Contains(due.target.gameObject)) Call(due.target, due.method);
            }
            var raised = events;
            events = new List<Action>();
            raised.ForEach(e => e());
            if (pendingScene is int index)
            {
                pendingScene = null;
                Load(index);
            }
        }

        static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect in the frame after the current button press.</summary>
        public static void LoadScene(int sceneBuildIndex) => Player.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        bool isInteractable = true;

        public bool interactable
        {
            get => isInteractable;
            set
            {
                isInteractable = value;
                if (!Player.loading) Console.WriteLine(gameObject.name + " interactable: " + value);
            }
        }
    }
}
