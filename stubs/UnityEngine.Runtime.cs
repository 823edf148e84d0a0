// Stand-in for the game engine's runtime services: time, input, screen, log, inspector attributes, saved
// preferences (kept in memory for the run), the application, bundled resources, web requests and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { F, Mouse0, Mouse1 }

    // A key or button pressed by the host is down for exactly one frame.
    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

        internal static void Press(KeyCode key) => pressed.Add(key);

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, while Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        // For the host: the saved keys in order, and a value as text.
        public static IEnumerable<string> AllKeys() => values.Keys.OrderBy(k => k, StringComparer.Ordinal).ToList();
        public static string Describe(string key) => values.TryGetValue(key, out object v) ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
    }

    public enum RuntimePlatform { WindowsEditor, OSXPlayer, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    // The player settings (identifier, version, product name) are the host's to set.
    public static class Application
    {
        static string dataPath;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string identifier { get; set; } = string.Empty;
        public static string version { get; set; } = string.Empty;
        public static string productName { get; set; } = string.Empty;

        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    // A new temporary folder for each process, deleted by Reset, so saved files do
                    // not last between runs as they do in Unity's persistentDataPath.
                    dataPath = Path.Combine(Path.GetTempPath(), "engine-data-" + Environment.ProcessId);
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        /// <summary>
        /// Only prints the address here, while Unity opens it with the system browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static int loadedLevel => Engine.ActiveSceneIndex;
        public static void LoadLevel(int index) => Engine.RequestLoad(index, null);
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);

        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            if (dataPath != null && Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
            dataPath = null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Reads a bundled resource from the Resources folder beside the program.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(folder)) return null;
            string file = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            if (file == null) return null;
            byte[] bytes = File.ReadAllBytes(file);
            // Every file comes back here as a TextAsset of UTF-8 text, whatever its kind, while
            // Unity loads images, prefabs and other assets as their own types.
            return new TextAsset { name = Path.GetFileName(path), text = WWW.Decode(bytes) };
        }
    }

    // Fetches its address (file:// or http://) in the background; a coroutine that yields it resumes once it is done.
    public class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task<byte[]> fetch;

        public WWW(string url)
        {
            fetch = Task.Run(() => Fetch(url));
        }

        public byte[] bytes => fetch.IsCompletedSuccessfully ? fetch.Result : new byte[0];
        public string text => Decode(bytes);
        public string error => !fetch.IsCompleted ? null : fetch.IsCompletedSuccessfully ? null : fetch.Exception.InnerException.Message;

        internal void WaitUntilDone() => ((IAsyncResult)fetch).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(30));

        static async Task<byte[]> Fetch(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) throw new InvalidOperationException("Malformed URL: '" + url + "'");
            if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
            if (uri.Scheme != "http" && uri.Scheme != "https") throw new InvalidOperationException("Unsupported URL: " + url);
            using (HttpResponseMessage response = await client.GetAsync(uri))
            {
                if (!response.IsSuccessStatusCode) throw new InvalidOperationException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        internal static string Decode(byte[] bytes)
        {
            string text = Encoding.UTF8.GetString(bytes);
            return text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // A scene loads at the end of the frame; the async form first reports progress for a few frames.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName), null);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(Engine.SceneIndex(sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestLoad(sceneBuildIndex, operation);
            return operation;
        }
    }
}
