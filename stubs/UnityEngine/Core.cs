// Stand-in for the Unity engine (UnityEngine), which is not available here: time, input, the application,
// PlayerPrefs (a file under persistentDataPath), resources and asset bundles, audio, textures and the camera.
// Nothing is drawn: a render gives a blank image, which EncodeToPNG writes as a real PNG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Reset() { deltaTime = 0; time = 0; frameCount = 0; }
        internal static void Advance()
        {
            frameCount++;
            // deltaTime is a fixed 1/targetFrameRate, or 1/30 when unset, in this stub; Unity
            // measures the real time between frames.
            deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            time += deltaTime;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
            Application.Raise(e.Message, e.StackTrace, LogType.Exception);
        }

        static void Write(LogType type, object message)
        {
            if (!unityLogger.logEnabled) return;
            // Messages reach the console only when CATLIGHT_LOG is 1, and logMessageReceived gets
            // an empty stack trace; Unity prints every message and passes its stack trace.
            if (Environment.GetEnvironmentVariable("CATLIGHT_LOG") == "1") Console.Error.WriteLine(type + ": " + message);
            Application.Raise(message?.ToString(), string.Empty, type);
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Arabic, ChineseSimplified, ChineseTraditional, English, Hindi, Japanese, Korean, Spanish, Unknown }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>URLs the game asked to open (a phone would open them in the browser or store).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>
        /// Always Android and always reachable over a local network in this stub, whatever the
        /// machine; Unity reports the real platform and connection.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; private set; }
        /// <summary>
        /// dataPath lies under persistentDataPath here, unlike Unity, where it is the game's own
        /// data folder.
        /// </summary>
        public static string dataPath => Path.Combine(persistentDataPath, "App", "Data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        public static SystemLanguage systemLanguage
        {
            get
            {
                var code = (Environment.GetEnvironmentVariable("CATLIGHT_SYSTEM_LANGUAGE") ?? CultureInfo.CurrentUICulture.Name).ToLowerInvariant();
                if (code.StartsWith("ja")) return SystemLanguage.Japanese;
                if (code.StartsWith("zh-tw") || code.StartsWith("zh-hant")) return SystemLanguage.ChineseTraditional;
                if (code.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
                if (code.StartsWith("hi")) return SystemLanguage.Hindi;
                if (code.StartsWith("ko")) return SystemLanguage.Korean;
                if (code.StartsWith("es")) return SystemLanguage.Spanish;
                if (code.StartsWith("ar")) return SystemLanguage.Arabic;
                // Any language not tested above gives English here; Unity reports the device's
                // language, or Unknown.
                return SystemLanguage.English;
            }
        }

        /// <summary>
        /// The URL is only recorded; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => OpenedURLs.Add(url);

        internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        /// <summary>persistentDataPath is a setting: CATLIGHT_DATA, else ~/.local/share/CatLight.</summary>
        internal static void Reset(string path)
        {
            persistentDataPath = path ?? Environment.GetEnvironmentVariable("CATLIGHT_DATA")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CatLight");
            Directory.CreateDirectory(persistentDataPath);
            targetFrameRate = -1;
            OpenedURLs.Clear();
            logMessageReceived = null;
        }

        static Application() => Reset(null);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static bool fullScreen { get; set; }
        /// <summary>
        /// The new size takes effect at once and the refresh rate is ignored; in Unity the switch
        /// happens when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full, int rate = 0) { width = w; height = h; fullScreen = full; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public enum KeyCode { None = 0, Mouse0 = 323, Mouse1 = 324 }

    /// <summary>The pointer, fed by the host (the example or a test) as a device would.</summary>
    public static class Input
    {
        static bool held, wasHeld, down, up;
        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>Host: the pointer is at position, pressed or not, from the next frame on.</summary>
        public static void SetPointer(Vector2 position, bool pressed) { mousePosition = position; held = pressed; }

        /// <summary>
        /// Only button 0 and KeyCode.Mouse0 are ever reported here; every other button or key reads
        /// as not pressed.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 && down;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && up;
        public static bool GetKey(KeyCode key) => key == KeyCode.Mouse0 && held;

        internal static void BeginFrame() { down = held && !wasHeld; up = !held && wasHeld; }
        internal static void EndFrame() => wasHeld = held;
        internal static void Reset() { held = wasHeld = down = up = false; mousePosition = Vector3.zero; multiTouchEnabled = true; }
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store = new Store();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Reload() => store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        static PlayerPrefs() => Reload();

        public static bool HasKey(string key) => store.Strings.ContainsKey(key) || store.Floats.ContainsKey(key) || store.Ints.ContainsKey(key);
        public static void DeleteKey(string key) { store.Strings.Remove(key); store.Floats.Remove(key); store.Ints.Remove(key); }
        public static void DeleteAll() => store = new Store();
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        public static void SetString(string key, string value) { DeleteKey(key); store.Strings[key] = value; }
        public static string GetString(string key, string defaultValue = "") => store.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value) { DeleteKey(key); store.Floats[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) => store.Floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { DeleteKey(key); store.Ints[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) => store.Ints.TryGetValue(key, out var v) ? v : defaultValue;
    }

    /// <summary>Resources: the assets the scene stand-in registers by path, and text files in the game's
    /// Resources folder (copied beside the program) as TextAssets.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Scene stand-in: makes an asset loadable by its Resources path.</summary>
        public static void Add(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var a)) return a as T;
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) } as T;
        }

        /// <summary>
        /// Nothing is unloaded here, and the operation is already done; Unity unloads unused assets
        /// over time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
        internal static void Clear() => assets.Clear();
    }

    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        readonly Dictionary<string, Object> contents = new Dictionary<string, Object>();

        /// <summary>Scene stand-in: makes a bundle of placeholder assets loadable by its file name.</summary>
        public static AssetBundle Register(string bundleName, IEnumerable<Object> assets)
        {
            var bundle = new AssetBundle { name = bundleName };
            foreach (var a in assets) bundle.contents[a.name] = a;
            return bundles[bundleName] = bundle;
        }

        /// <summary>
        /// No file is read: the bundle registered under the path's file name is returned, else
        /// null; Unity loads the bundle from the file.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => bundles.TryGetValue(Path.GetFileName(path), out var b) ? b : null;
        public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest(contents.Values.ToArray());
        public AssetBundleRequest LoadAssetAsync(string assetName) => new AssetBundleRequest(contents.TryGetValue(assetName, out var a) ? new[] { a } : new Object[0]);
        public T LoadAsset<T>(string assetName) where T : Object => contents.TryGetValue(assetName, out var a) ? a as T : null;
        internal static void Clear() => bundles.Clear();
    }

    public class AssetBundleRequest : AsyncOperation
    {
        /// <summary>
        /// Loads are finished as soon as they are requested, unlike Unity, where they complete
        /// later.
        /// </summary>
        internal AssetBundleRequest(Object[] assets) { allAssets = assets; isDone = true; }
        public Object asset => allAssets.FirstOrDefault();
        public Object[] allAssets { get; }
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public byte[] bytes { get; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        /// <summary>
        /// A new source loops by default in this stub, unlike Unity, where loop starts false.
        /// </summary>
        public bool loop = true;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;
        /// <summary>Every clip started on this source, in order (what a listener would hear).</summary>
        [NonSerialized] public List<string> Played = new List<string>();

        public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length / Math.Max(pitch, 0.01f));
        /// <summary>
        /// No sound plays: Play and PlayOneShot only record the clip's name, and PlayOneShot
        /// ignores volumeScale.
        /// </summary>
        public void Play() { playing = true; startedAt = Time.time; if (clip != null) Played.Add(clip.name); }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip shot) { if (shot != null) Played.Add(shot.name); }
        public void PlayOneShot(AudioClip shot, float volumeScale) => PlayOneShot(shot);
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ETC2_RGBA8 = 47 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// ReadPixels and Apply do nothing, so no pixels are copied from the active RenderTexture
        /// as in Unity.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            // Only PNG data is accepted, and only its width and height are read; no pixels are
            // decoded, and JPG data, which Unity loads, returns false.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>A real PNG of this size; nothing is drawn, so the picture is blank (black).</summary>
        public byte[] EncodeToPNG()
        {
            using var raw = new MemoryStream();
            var row = new byte[1 + width * 3];
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            using var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width); BigEndian(header, 4, (uint)height);
            // Color type 2 is RGB without alpha, so every texture, RGBA32 included, encodes as
            // opaque black; Unity encodes the texture's own pixels.
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (var b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            s.Write(tail);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D(64, 64);
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? string.Empty; }
        /// <summary>
        /// A property never set reads as 0 here; Unity returns the shader's default.
        /// </summary>
        public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0f;
        public void SetFloat(string property, float value) => floats[property] = value;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public Material material
        {
            // The shared material itself is returned, so changes through material reach every
            // renderer sharing it; Unity gives each renderer its own copy on first access.
            get => sharedMaterial ??= new Material(Shader.Find("Sprites/Default"));
            set => sharedMaterial = value;
        }
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        /// <summary>How many particles were emitted so far (nothing is drawn).</summary>
        [NonSerialized] public int Emitted;
        public void Emit(int count) => Emitted += count;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public float orthographicSize = 9.6f;

        /// <summary>The first live camera (the scene's main camera).</summary>
        public static Camera main => Player.FindAll<Camera>().FirstOrDefault(c => c.enabled);

        /// <summary>
        /// Render does nothing, so targetTexture stays blank; Unity draws the scene into it.
        /// </summary>
        public void Render() { }

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        /// <summary>
        /// Every camera is treated as orthographic and unrotated over the whole screen; Unity also
        /// applies perspective, rotation and the viewport.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam ? cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint;
    }

    /// <summary>WWW over real HTTP, polled through isDone.</summary>
    public class WWW : IDisposable
    {
        readonly Task<byte[]> download;
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        public WWW(string url)
        {
            this.url = url;
            download = http.GetByteArrayAsync(url);
        }

        public string url { get; }
        public bool isDone => download.IsCompleted;
        public string error => !download.IsCompleted ? null : download.IsFaulted ? download.Exception.InnerException?.Message ?? "error" : null;
        public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public Texture2D texture
        {
            get
            {
                // The picture is not decoded: a PNG gives only its size, and other data leaves the
                // texture 8 by 8.
                var t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);
        public void Dispose() { }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class Font : Object { }
}
