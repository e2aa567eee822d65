// Stand-in for UnityEngine: cameras, renderers, materials, textures and meshes. They keep the state the game sets; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        RGB565 = 4,
        ARGB4444 = 5,
        Default = 7
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool useOcclusionCulling { get; set; } = true;

        // The pre-4.0 names.
        public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
        public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
        public float far { get { return farClipPlane; } set { farClipPlane = value; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> r = new List<Camera>();
                foreach (GameObject go in PlayerLoop.SceneObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    foreach (Component c in go.m_Components)
                    {
                        Camera cam = c as Camera;
                        if ((object)cam != null && cam.enabled) r.Add(cam);
                    }
                }
                r.Sort((a, b) => a.depth.CompareTo(b.depth));
                return r.ToArray();
            }
        }

        private Vector2 TargetSize
        {
            get
            {
                RenderTexture t = targetTexture;
                if ((object)t != null) return new Vector2(t.width, t.height);
                return new Vector2(Screen.width, Screen.height);
            }
        }

        public Rect pixelRect
        {
            get
            {
                Vector2 s = TargetSize;
                Rect r = rect;
                return new Rect(r.x * s.x, r.y * s.y, r.width * s.x, r.height * s.y);
            }
            set
            {
                Vector2 s = TargetSize;
                rect = new Rect(value.x / s.x, value.y / s.y, value.width / s.x, value.height / s.y);
            }
        }

        public float aspect
        {
            get { Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; }
        }

        // Half the view's height and width at distance z in front of the camera.
        private Vector2 HalfExtents(float z)
        {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            Vector2 half = HalfExtents(local.z);
            if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3((local.x / half.x + 1f) * 0.5f, (local.y / half.y + 1f) * 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            Vector2 half = HalfExtents(position.z);
            Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            return t.position + t.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = pixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width == 0f ? 0f : (position.x - p.x) / p.width, p.height == 0f ? 0f : (position.y - p.y) / p.height, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic) return new Ray(near, transform.forward);
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        public void CopyFrom(Camera other)
        {
            if ((object)other == null) return;
            fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane;
            orthographic = other.orthographic; orthographicSize = other.orthographicSize; depth = other.depth;
            cullingMask = other.cullingMask; clearFlags = other.clearFlags;
            rect = other.rect; targetTexture = other.targetTexture;
            layerCullDistances = (float[])other.layerCullDistances.Clone();
            Transform t = transform, o = other.transform;
            t.position = o.position;
            t.rotation = o.rotation;
        }

        internal override void OnCloned() { layerCullDistances = (float[])layerCullDistances.Clone(); }
    }

    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private bool[] m_Owned = new bool[0];
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) { m_Materials = new Material[1]; m_Owned = new bool[1]; }
                m_Materials[0] = value;
                m_Owned[0] = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set
            {
                m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
                m_Owned = new bool[m_Materials.Length];
            }
        }

        // Reading material(s) gives this renderer its own copies, as the engine does.
        private Material Own(int i)
        {
            if (!m_Owned[i])
            {
                Material shared = m_Materials[i];
                Material own = (object)shared == null ? new Material((Shader)null) : (Material)Instantiate(shared);
                if ((object)shared != null) own.name = shared.name + " (Instance)";
                m_Materials[i] = own;
                m_Owned[i] = true;
            }
            return m_Materials[i];
        }

        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) { m_Materials = new Material[1]; m_Owned = new bool[1]; }
                return Own(0);
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Own(i);
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        internal override void OnCloned()
        {
            m_Materials = (Material[])m_Materials.Clone();
            m_Owned = new bool[m_Materials.Length];
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref m_Positions, Math.Max(0, count)); }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length) throw new UnityException("LineRenderer.SetPosition index out of bounds!");
            m_Positions[index] = position;
        }

        /// <summary>
        /// The widths are dropped in this stub, unlike Unity, which keeps them for drawing the
        /// line.
        /// </summary>
        public void SetWidth(float start, float end) { }

        internal override void OnCloned()
        {
            base.OnCloned();
            m_Positions = (Vector3[])m_Positions.Clone();
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any non-empty name gives a shader in this stub, made on the first call and the same
        /// object after that. Unity gives null for a shader it does not have.
        /// </summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                s_Shaders[name] = s;
            }
            return s;
        }

        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        private Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Shader shader { get; set; }

        // The stand-in shader has a single pass.
        public int passCount { get { return (object)shader == null ? 0 : 1; } }

        public Material(Shader shader) { this.shader = shader; }

        /// <summary>
        /// The shader source is ignored in this stub, so shader stays null and passCount is 0.
        /// Unity builds a shader from the text.
        /// </summary>
        public Material(string contents) { }

        internal Material() { }

        // A property is there once it has been given a value.
        public bool HasProperty(string propertyName) { return m_Properties.ContainsKey(propertyName); }

        private T Get<T>(string name, T fallback)
        {
            object v;
            return m_Properties.TryGetValue(name, out v) && v is T ? (T)v : fallback;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public void SetColor(string propertyName, Color color) { m_Properties[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
        public void SetTexture(string propertyName, Texture texture) { m_Properties[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Properties[propertyName + "_ST.offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST.offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_Properties[propertyName + "_ST.scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST.scale", Vector2.one); }

        internal override void OnCloned() { m_Properties = new Dictionary<string, object>(m_Properties); }
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        internal override int RuntimeMemorySize { get { return m_Width * m_Height * 4; } }
    }

    public sealed class Texture2D : Texture
    {
        private Color32[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color32[Math.Max(0, width * height)];
        }

        internal Texture2D() : this(0, 0) { }

        public void SetPixel(int x, int y, Color color)
        {
            // Coordinates outside the texture are dropped in this stub, while Unity clamps or
            // repeats them by the wrap mode.
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }

        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

        public void SetPixels32(Color32[] colors)
        {
            Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
        }

        public void Apply() { }

        public bool Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color32[Math.Max(0, width * height)];
            return true;
        }

        // Nothing is rendered, so what is read from the screen or a render target is blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.clear);
        }

        public byte[] EncodeToPNG() { return ImageCodec.EncodePng(m_Width, m_Height, m_Pixels); }
        /// <summary>
        /// This stub returns PNG bytes and ignores quality, unlike Unity, which encodes a JPEG.
        /// </summary>
        public byte[] EncodeToJPG(int quality) { return EncodeToPNG(); }

        public bool LoadImage(byte[] data)
        {
            int w, h;
            Color32[] pixels;
            if (!ImageCodec.TryDecodePng(data, out w, out h, out pixels))
            {
                // What is not a PNG this stand-in can read becomes the engine's 8x8 error texture.
                Resize(8, 8);
                for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color32(255, 0, 255, 255);
                return false;
            }
            m_Width = w;
            m_Height = h;
            m_Pixels = pixels;
            return true;
        }

        internal override void OnCloned() { m_Pixels = (Color32[])m_Pixels.Clone(); }
    }

    public sealed class RenderTexture : Texture
    {
        public int depth { get; set; }
        public bool isPowerOfTwo { get; set; }
        public bool useMipMap { get; set; }

        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        public bool Create() { return true; }
        public void Release() { }

        /// <summary>
        /// Each call makes a new texture in this stub, and ReleaseTemporary keeps nothing for
        /// reuse. Unity hands out released temporaries again from a pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
        public static void ReleaseTemporary(RenderTexture temp) { if ((object)temp != null) temp.Release(); }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public int vertexCount { get { return m_Vertices.Length; } }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
            normals = new Vector3[0];
        }

        internal override void OnCloned() { m_Vertices = (Vector3[])m_Vertices.Clone(); }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private bool m_OwnsMesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_OwnsMesh = false; } }

        // Reading the mesh gives this filter its own copy, as the engine does.
        public Mesh mesh
        {
            get
            {
                if (!m_OwnsMesh)
                {
                    m_Mesh = (object)m_Mesh == null ? new Mesh() : (Mesh)Instantiate(m_Mesh);
                    m_OwnsMesh = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_OwnsMesh = true; }
        }

        internal override void OnCloned() { m_OwnsMesh = false; }
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size) { }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
