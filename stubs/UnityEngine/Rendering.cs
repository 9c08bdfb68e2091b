// Stand-in for Unity's cameras, renderers, materials, textures, audio and animator (no Unity runs here,
// nothing is drawn or heard): cameras project points for real, textures keep blank pixels of their size and
// encode real PNGs, audio sources keep their state, and the art is blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary>A perspective camera: projects between the world and the screen from its transform and fieldOfView.</summary>
    public sealed class Camera : Behaviour
    {
        internal static readonly List<Camera> s_All = new List<Camera>();

        public Camera() { s_All.Add(this); }

        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;

        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                s_All.RemoveAll(c => c.m_Destroyed);
                foreach (var c in s_All)
                    if (c.enabled && c.m_GameObject.activeInHierarchy && c.m_GameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        float PixelWidth { get { return Screen.width * rect.width; } }

        float PixelHeight { get { return Screen.height * rect.height; } }

        float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float z = Mathf.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            float aspect = PixelWidth / PixelHeight;
            float nx = local.x / (z * TanHalf * aspect), ny = local.y / (z * TanHalf);
            return new Vector3((nx + 1) * 0.5f * PixelWidth + rect.x * Screen.width, (ny + 1) * 0.5f * PixelHeight + rect.y * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = PixelWidth / PixelHeight;
            float nx = (position.x - rect.x * Screen.width) / PixelWidth * 2 - 1;
            float ny = (position.y - rect.y * Screen.height) / PixelHeight * 2 - 1;
            var local = new Vector3(nx * position.z * TanHalf * aspect, ny * position.z * TanHalf, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }

        /// <summary>Nothing is drawn here.</summary>
        public void Render() { }

        public void RenderWithShader(Shader shader, string replacementTag) { }
    }

    public static class Graphics
    {
        /// <summary>Nothing is drawn here.</summary>
        public static void Blit(Texture source, RenderTexture dest) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public sealed class Shader : Object
    {
        /// <summary>Every shader a placeholder asks for is there.</summary>
        public bool isSupported { get { return true; } }
    }

    /// <summary>A material: a shader and named properties.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Shader shader;

        internal Material() { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
            name = source.name;
        }

        internal override Object CloneAsset() { return new Material(this); }

        T Get<T>(string key, T fallback) { return m_Properties.TryGetValue(key, out var v) ? (T)v : fallback; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string key) { return Get(key, Color.white); }

        public void SetColor(string key, Color value) { m_Properties[key] = value; }

        public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { m_Properties["_MainTex"] = value; } }

        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public void SetFloat(string key, float value) { m_Properties[key] = value; }

        public void SetTexture(string key, Texture value) { m_Properties[key] = value; }

        public void SetTextureOffset(string key, Vector2 value) { m_Properties[key + "_ST_Offset"] = value; }

        public Vector2 GetTextureOffset(string key) { return Get(key + "_ST_Offset", Vector2.zero); }
    }

    public class Texture : Object
    {
        [SerializeField] internal int m_Width = 2, m_Height = 2;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }

        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    /// <summary>A texture of blank pixels of its size; EncodeToPNG writes a real PNG of them.</summary>
    public sealed class Texture2D : Texture
    {
        internal Texture2D() { }

        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

        /// <summary>
        /// The format and mipChain arguments are ignored, so every texture here is encoded as 8-bit
        /// RGB.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        public void Apply() { }

        /// <summary>Reads back the screen, which is blank here.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>Takes the size of a PNG image; the pixels stay blank.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is accepted here, while Unity's LoadImage also reads JPG data, which
            // gives false in this stub.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            var row = new byte[1 + m_Width * 3];
            for (int y = 0; y < m_Height; y++) raw.Write(row, 0, row.Length);
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BigEndian(header, 0, m_Width);
            BigEndian(header, 4, m_Height);
            header[8] = 8;
            // Every texture is written as RGB without alpha whatever its format, while Unity's
            // EncodeToPNG keeps the alpha channel for formats that have one.
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            BigEndian(b, 0, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xffffffff;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, (int)~crc);
            s.Write(b, 0, b.Length);
        }
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }

        /// <summary>
        /// Each call makes a new texture, while Unity's GetTemporary may hand back one that was
        /// released earlier.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) { return new RenderTexture(width, height, depthBuffer); }

        public static void ReleaseTemporary(RenderTexture temp) { temp.m_Destroyed = true; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// The rect and pivot are ignored, and the sprite keeps only its texture and a name.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture == null ? "" : texture.name }; }
    }

    public sealed class Mesh : Object { }

    public sealed class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;

        public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }

    /// <summary>Draws nothing here; keeps its material.</summary>
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_SharedMaterial;
        Material m_Instance;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; m_Instance = null; } }

        /// <summary>This renderer's own copy of its material, made on first use as in Unity.</summary>
        public Material material
        {
            get
            {
                if (m_Instance == null)
                {
                    // The copy keeps the shared material's name unchanged, while Unity adds "
                    // (Instance)" to the copy's name.
                    m_Instance = m_SharedMaterial == null ? new Material((Shader)null) : new Material(m_SharedMaterial);
                    m_SharedMaterial = m_Instance;
                }
                return m_Instance;
            }
            set { sharedMaterial = value; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    /// <summary>A trail of the positions its object passed through in the last `time` seconds.</summary>
    public sealed class TrailRenderer : Renderer
    {
        static readonly List<TrailRenderer> s_All = new List<TrailRenderer>();
        readonly List<KeyValuePair<Vector3, float>> m_Points = new List<KeyValuePair<Vector3, float>>();

        public float time = 5f;

        public TrailRenderer()
        {
            if (s_All.Count == 0) Engine.FrameEnd += Record;
            s_All.Add(this);
        }

        static void Record()
        {
            s_All.RemoveAll(t => t.m_Destroyed);
            foreach (var t in s_All)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                t.m_Points.RemoveAll(p => Time.time - p.Value > t.time);
                var now = t.transform.position;
                if (t.m_Points.Count == 0 || t.m_Points[t.m_Points.Count - 1].Key != now)
                    t.m_Points.Add(new KeyValuePair<Vector3, float>(now, Time.time));
            }
        }

        public int positionCount { get { return m_Points.Count; } }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < m_Points.Count; i++)
                m_Points[i] = new KeyValuePair<Vector3, float>(positions[i], m_Points[i].Value);
        }
    }

    public sealed class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays nothing aloud here; keeps what it was told, and the host's `show` lists what plays.</summary>
    public sealed class AudioSource : Behaviour
    {
        internal static readonly List<AudioSource> s_All = new List<AudioSource>();
        /// <summary>The names of the sources played since the host last looked.</summary>
        internal static readonly List<string> s_Played = new List<string>();
        internal bool m_Playing;
        float m_Started;

        public AudioSource() { s_All.Add(this); }

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float spatialBlend;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public float dopplerLevel = 1f;

        public void Play()
        {
            m_Playing = true;
            m_Started = Time.time;
            s_Played.Add(name);
        }

        public void Stop() { m_Playing = false; }

        /// <summary>Playing from Play until Stop, while active; a clip that does not loop ends after its length (no clip: at once).</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || !isActiveAndEnabled) return false;
                // A looping source counts as playing here even with no clip, while in Unity a
                // source without a clip never plays.
                return loop || (clip != null && Time.time - m_Started < clip.length);
            }
        }
    }

    /// <summary>Keeps the animator's bool parameters.</summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        public bool GetBool(string name) { return m_Bools.TryGetValue(name, out var v) && v; }
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public sealed class AssetBundle : Object { }
}

namespace UnityEngine.U2D
{
    /// <summary>A sprite atlas from a blank placeholder file: each sprite asked for is a blank sprite of that name.</summary>
    public sealed class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> m_Sprites = new Dictionary<string, Sprite>();

        public Sprite GetSprite(string name)
        {
            // Any name gives a sprite here, and the same one on each call for that name. Unity's
            // GetSprite gives null for a name the atlas does not hold and returns a new clone on
            // each call.
            if (!m_Sprites.TryGetValue(name, out var s))
            {
                s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
                s.name = name;
                m_Sprites[name] = s;
            }
            return s;
        }
    }
}
