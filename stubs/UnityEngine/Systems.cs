// Stand-in for Unity's engine services: Application, PlayerPrefs, Input, devices, WWW, cameras,
// physics parts, Animator, audio, materials, textures and GL. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Fixed to the working directory here; in Unity it is a per-application folder on the
        /// device.
        /// </summary>
        public static string persistentDataPath = ".";
        public static string dataPath = ".";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(int index) { Player.pending = new AsyncOperation(index); }
        public static AsyncOperation LoadLevelAsync(int index) { return Player.pending = new AsyncOperation(index) { started = Player.frame }; }
        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Player.SceneIndex(name)); }
        /// <summary>
        /// Only prints the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Player.Out.WriteLine("OpenURL " + url); }
        public static void Quit() { Player.Out.WriteLine("Application.Quit"); Player.quit = true; }
    }

    // A background load: progress grows with the frames that pass, up to 0.9 after 9 frames.
    public class AsyncOperation
    {
        internal readonly int scene;
        internal int? started;
        internal AsyncOperation(int scene) { this.scene = scene; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
        public float progress
        {
            get { return isDone ? 1 : started == null ? 0.9f : Math.Min(0.9f, (Player.frame - started.Value) * 0.1f); }
        }
    }

    public sealed class WaitForEndOfFrame { }

    public static class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Read()
        {
            return System.IO.File.Exists(File)
                ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            return Read().TryGetValue(key, out v) ? int.Parse(v) : defaultValue;
        }
        /// <summary>
        /// Each SetInt rewrites a text file at once; Unity keeps prefs in platform storage and
        /// writes them on Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static KeyCode? keyDown;
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
        public static LocationService location = new LocationService();
    }

    public class LocationService
    {
        public LocationInfo lastData;
        /// <summary>
        /// Start does nothing here, and lastData changes only through the console's gps command; in
        /// Unity, Start switches the device's location service on.
        /// </summary>
        public void Start() { }
    }

    public struct LocationInfo { public float latitude, longitude; }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return System.IO.File.Exists("/etc/machine-id") ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }
        public static string deviceModel { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, unlike Unity, where it is the current window or display size.
        /// </summary>
        public static int width { get { return 480; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        /// <summary>
        /// The encoding is ignored here; Unity encodes the field's value with it.
        /// </summary>
        public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
    }

    // Real HTTP: GET, or POST of the form's fields. A frame that resumes a coroutine waiting on
    // it waits for the answer.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        internal readonly Task<HttpResponseMessage> request;
        public WWW(string url) { request = client.GetAsync(url); }
        public WWW(string url, WWWForm form) { request = client.PostAsync(url, new FormUrlEncodedContent(form.fields)); }
        public string error
        {
            get
            {
                try { request.Wait(); }
                catch (AggregateException e) { return e.InnerException.Message; }
                HttpResponseMessage r = request.Result;
                return r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase;
            }
        }
        public string text
        {
            get { try { return request.Result.Content.ReadAsStringAsync().Result; } catch (AggregateException) { return ""; } }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera current;
        public static Camera main
        {
            get { return Player.AllActive().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        public Rect rect = new Rect(0, 0, 1, 1);
        public float fieldOfView = 60;
        // Screen units are world units: a ray along +z through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
        }
    }

    public class Collider : Component { public bool isTrigger; }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box is centred on the transform's position, with no center offset, rotation or
        /// scale; Unity's BoxCollider takes all three into account.
        /// </summary>
        internal bool Overlaps(BoxCollider o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
        }
    }

    public static class Physics
    {
        // The nearest box in front of the ray's origin that the ray (along +z) passes through.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (BoxCollider box in Player.Active<BoxCollider>()
                         .Where(b => Math.Abs(b.transform.position.x - ray.origin.x) * 2 <= b.size.x
                                  && Math.Abs(b.transform.position.y - ray.origin.y) * 2 <= b.size.y
                                  && b.transform.position.z + b.size.z / 2 >= ray.origin.z)
                         .OrderBy(b => b.transform.position.z))
            {
                // Only hit.collider is set; Unity also fills point, normal and distance.
                hit.collider = box;
                return true;
            }
            return false;
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal bool Overlaps(BoxCollider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y;
        }
    }

    /// <summary>
    /// No gravity acts here: velocity changes only through AddForce and collisions, whereas a Unity
    /// Rigidbody2D falls by default.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public void AddForce(Vector2 force) { velocity = velocity + force * (Time.deltaTime / mass); }
    }

    public class Collision2D { public GameObject gameObject { get; internal set; } }

    public class Animator : Behaviour
    {
        internal readonly List<string> bools = new List<string>();
        public bool GetBool(string name) { return bools.Contains(name); }
        public void SetBool(string name, bool value)
        {
            bools.Remove(name);
            if (value) bools.Add(name);
        }
        // The current state is the bool set true most recently and still true.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = bools.Count == 0 ? "idle" : bools[bools.Count - 1] };
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return name == "Base Layer." + state || name == state; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void PlayOneShot(AudioClip clip)
        {
            isPlaying = true;
            Player.Out.WriteLine("Sound " + clip.name + " at volume " + volume);
        }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        /// <summary>
        /// SetPass always returns true and SetTexture ignores its arguments; in Unity, SetPass
        /// activates the pass for rendering and SetTexture assigns the texture to the property.
        /// </summary>
        public bool SetPass(int pass) { return true; }
        public void SetTexture(string propertyName, Texture texture) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[1];
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] rgb;
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            rgb = new byte[width * height * 3];
        }
        public int GetNativeTextureID() { return GetHashCode(); }
        // The screen is black: the pixels read are zero.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { Array.Clear(rgb); }
        /// <summary>
        /// Compress and Apply do nothing, so the pixels stay uncompressed RGB bytes; Unity
        /// compresses the texture and uploads it to the GPU.
        /// </summary>
        public void Compress(bool highQuality) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                raw.Write(rgb, y * width * 3, width * 3);
            }
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width);
            BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8;
            ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            s.Write(head);
            s.Write(data);
            s.Write(tail);
        }
    }

    public struct WebCamDevice
    {
        public string name;
        public bool isFrontFacing;
    }

    // One front-facing camera of the requested size; while playing it has a new frame every frame.
    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "front", isFrontFacing = true } }; } }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            width = requestedWidth;
            height = requestedHeight;
        }
        public bool isPlaying { get; private set; }
        public int videoRotationAngle { get { return 0; } }
        public bool didUpdateThisFrame { get { return isPlaying; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Every pixel is set to the same grey; Unity returns the camera's image. A null array
        /// throws here, where Unity allocates a new one.
        /// </summary>
        public Color32[] GetPixels32(Color32[] colors)
        {
            Array.Fill(colors, new Color32(128, 128, 128, 255));
            return colors;
        }
    }

    // Draws nothing; counts the lines drawn in a frame.
    public static class GL
    {
        public const int LINES = 1;
        static int vertices;
        internal static int lines;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { vertices = 0; }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { vertices++; }
        public static void End() { lines += vertices / 2; }
    }
}
