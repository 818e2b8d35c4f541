// Stand-in for Unity's core services: Debug (to the console and Application.logMessageReceived),
// Application, PlayerPrefs (a file under persistentDataPath), SystemInfo, JsonUtility (public and
// [SerializeField] fields; null strings, arrays and lists as empty ones), Resources (blank
// placeholders named after their path, data files and ScriptableObject assets from a Resources/
// folder), Input state and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Logging goes to the console and to Application's log event. PlayerPrefs holds its values in
    /// a static dictionary that stays empty until the internal Load reads the JSON file, so Load
    /// must run before the first Get. Resources and JsonUtility share one field-based Newtonsoft
    /// setup for data and ScriptableObject files.
    /// </summary>
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static partial class Debug
    {
        /// <summary>Set by the host to keep the console quiet (tests).</summary>
        public static bool Silent;

        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            if (!Silent) Console.WriteLine($"[{type}] {text}");
            string stack = type == LogType.Error || type == LogType.Exception ? Environment.StackTrace : "";
            Application.RaiseLog(text, stack, type);
        }

        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, WebGLPlayer = 17, Android = 11, IPhonePlayer = 8 }
    public enum SystemLanguage { English = 10, Japanese = 22 }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string text, string stack, LogType type) => logMessageReceived?.Invoke(text, stack, type);

        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game");
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// These are fixed values, whereas Unity reports the real running platform, whether the
        /// player is the editor, and the version set in the player settings.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// This is always English here, whereas Unity reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        /// <summary>Pages are not opened here: the address is recorded in Host.OpenedURLs.</summary>
        public static void OpenURL(string url) => Host.OpenedURLs.Add(url);
        /// <summary>The live scripts get OnApplicationQuit, as when the player quits.</summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) Host.Message(b, "OnApplicationQuit", null);
        }
        /// <summary>
        /// The exit code is dropped, whereas Unity's Quit(int) passes it on as the process exit
        /// status.
        /// </summary>
        public static void Quit(int exitCode) => Quit();
    }

    public static partial class SystemInfo
    {
        /// <summary>Stable for this machine, as the player's is.</summary>
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
        /// <summary>
        /// This is a fixed name, whereas Unity reports the device's model.
        /// </summary>
        public static string deviceModel => "Headless";
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    public static partial class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            var stored = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath));
            foreach (var pair in stored)
            {
                values[pair.Key] = pair.Value is long l ? (object)(int)l : pair.Value is double d ? (float)d : pair.Value;
            }
        }

        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        /// <summary>
        /// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// Save or a normal quit.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public static partial class JsonUtility
    {
        sealed class FieldsResolver : DefaultContractResolver
        {
            /// <summary>
            /// Every instance field that passes this filter is taken whatever its type, so a
            /// Dictionary field is serialized here by Newtonsoft, whereas Unity's JsonUtility skips
            /// dictionaries.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                    .Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                Type type = property.PropertyType;
                if (type == typeof(string) || type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    property.ValueProvider = new NoNulls(property.ValueProvider, type);
                return property;
            }
        }

        /// <summary>As in Unity, a null string, array or list is written and read as an empty one.</summary>
        sealed class NoNulls : IValueProvider
        {
            readonly IValueProvider field;
            readonly Type type;
            public NoNulls(IValueProvider field, Type type) { this.field = field; this.type = type; }
            object Empty() => type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type);
            public object GetValue(object target) => field.GetValue(target) ?? Empty();
            public void SetValue(object target, object value) => field.SetValue(target, value ?? Empty());
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
        public static object FromJson(string json, Type type) => JsonConvert.DeserializeObject(json, type, settings);
        public static void FromJsonOverwrite(string json, object target) => JsonConvert.PopulateObject(json, target, settings);
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
    }

    public static partial class Resources
    {
        /// <summary>Folders holding the shipped Resources/ data: the build copies the game's beside the program.</summary>
        public static readonly List<string> Folders = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };

        /// <summary>Data files (text, JSON) come from a Resources/ folder; art is a blank placeholder.</summary>
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (Host.Prefabs.TryGetValue(path, out GameObject prefab) && type.IsInstanceOfType(prefab)) return prefab;
            string file = Folders.SelectMany(f => Directory.Exists(Path.GetDirectoryName(Path.Combine(f, path)))
                    ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(f, path)), Path.GetFileName(path) + ".*") : new string[0])
                .FirstOrDefault();
            if (file != null && (type == typeof(TextAsset) || type == typeof(Object) && Path.GetExtension(file) is ".json" or ".txt"))
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            if (file != null && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var asset = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
                asset.name = Path.GetFileName(path);
                return asset;
            }
            // A missing asset gives a blank instance named after the path, whereas Unity's
            // Resources.Load gives null. Here null comes only for abstract types, bare Object,
            // Component types and types without a parameterless constructor.
            if (type.IsAbstract || type == typeof(Object) || type.GetConstructor(Type.EmptyTypes) == null || typeof(Component).IsAssignableFrom(type)) return null;
            var placeholder = (Object)Activator.CreateInstance(type);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }
        static string loadedFor;
        static readonly Dictionary<string, Object[]> loaded = new Dictionary<string, Object[]>();

        /// <summary>
        /// The ScriptableObject assets of a Resources/ folder: each JSON file names its class in
        /// "m_Script" and holds its fields. As in the player, a loaded asset is one shared object,
        /// for the session (a host reset to a new data folder starts a new one).
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (loadedFor != Application.persistentDataPath) { loaded.Clear(); loadedFor = Application.persistentDataPath; }
            // Only JSON files whose "m_Script" names a ScriptableObject class are returned,
            // whereas Unity's LoadAll returns every asset of the asked type in the folder.
            if (!loaded.TryGetValue(path, out Object[] assets))
                loaded[path] = assets = Folders.Select(f => Path.Combine(f, path)).Where(Directory.Exists)
                    .SelectMany(d => Directory.GetFiles(d, "*.json").OrderBy(f => f)).Select(LoadAsset).Where(a => a != null).ToArray();
            return assets.OfType<T>().ToArray();
        }

        static Object LoadAsset(string file)
        {
            string json = File.ReadAllText(file);
            string script = Newtonsoft.Json.Linq.JObject.Parse(json).Value<string>("m_Script") ?? "";
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null && typeof(ScriptableObject).IsAssignableFrom(t));
            if (type == null) return null;
            var asset = ScriptableObject.CreateInstance(type);
            JsonUtility.FromJsonOverwrite(json, asset);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public partial class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public byte[] bytes => Encoding.UTF8.GetBytes(text);
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    /// <summary>Honoured by the stand-in loop: lower orders are woken and updated first.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order) { this.order = order; }
        public int order { get; }
    }
}
