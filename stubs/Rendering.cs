// Stand-in for the Unity engine's rendering types. Nothing is drawn: textures hold pixels,
// materials hold their properties, and every line the engine would draw is kept in LineLog.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// Textures keep a flat pixel array indexed y × width + x and sample it with Repeat or Clamp
    /// wrapping. Materials keep their colours, floats, textures, tags and keywords in dictionaries,
    /// which are copied when a material is instanced. Gizmos, Debug.DrawLine and Graphics.DrawMesh
    /// all append world-space segments to the one static LineLog list. Renderers hand out copies of
    /// their material arrays, and the first read of materials swaps in per-renderer instances until
    /// sharedMaterials is set again.
    /// </summary>
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum RenderTextureFormat { ARGB32 = 0 }
    public enum VRTextureUsage { None, OneEye, TwoEyes }

    /// <summary>Stand-in only: one line the engine would have drawn.</summary>
    public struct DrawnLine
    {
        public Vector3 start, end;
        public Color color;
        public DrawnLine(Vector3 start, Vector3 end, Color color) { this.start = start; this.end = end; this.color = color; }
    }

    /// <summary>Stand-in only: the lines drawn by Gizmos, Debug.DrawLine and Graphics.DrawMesh.</summary>
    public static class LineLog
    {
        public static readonly List<DrawnLine> lines = new List<DrawnLine>();
        internal static void Add(Vector3 a, Vector3 b, Color c) => lines.Add(new DrawnLine(a, b, c));
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) => LineLog.Add(from, to, color);

        /// <summary>Three great circles, one about each axis.</summary>
        public static void DrawWireSphere(Vector3 center, float radius)
        {
            const int segments = 24;
            for (int axis = 0; axis < 3; axis++)
                for (int i = 0; i < segments; i++)
                    DrawLine(center + Circle(axis, i * 2 * Mathf.PI / segments) * radius, center + Circle(axis, (i + 1) * 2 * Mathf.PI / segments) * radius);
        }

        static Vector3 Circle(int axis, float a) =>
            axis == 0 ? new Vector3(0, Mathf.Cos(a), Mathf.Sin(a)) : axis == 1 ? new Vector3(Mathf.Cos(a), 0, Mathf.Sin(a)) : new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0);

        /// <summary>An icon is a picture, not a line: nothing is kept.</summary>
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
        /// <summary>
        /// In this stub the duration is ignored and the line stays in LineLog, unlike Unity, where
        /// the line shows for that many seconds, or for one frame when the duration is 0.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) => LineLog.Add(start, end, color);
    }

    /// <summary>
    /// Find gives null for any name but Standard in this stub, unlike Unity, which also finds any
    /// other shader present in the build by its name.
    /// </summary>
    public class Shader : Object
    {
        /// <summary>Only the built-in Standard shader exists here.</summary>
        public static Shader Find(string name) => name == "Standard" ? new Shader { objectName = name } : null;
    }

    public class Texture : Object
    {
        internal Color[] pixels;
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;

        protected void Allocate(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { Allocate(width, height); }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => pixels[Wrap(y, height) * width + Wrap(x, width)];

        int Wrap(int i, int size) => wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(i, 0, size - 1) : ((i % size) + size) % size;

        /// <summary>Blends the four texels nearest the uv, texel centres at (i + 0.5) / size.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            float fx = x - x0, fy = y - y0;
            var bottom = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            var top = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.LerpUnclamped(bottom, top, fy);
        }
    }

    public class Cubemap : Texture { }

    public struct RenderTextureDescriptor
    {
        public TextureDimension dimension { get; set; }
        public RenderTextureFormat colorFormat { get; set; }
        public int depthBufferBits { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public VRTextureUsage vrUsage { get; set; }
        public int volumeDepth { get; set; }
        public int msaaSamples { get; set; }
        public bool sRGB { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(RenderTextureDescriptor desc) { Allocate(desc.width, desc.height); }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, string> tags = new Dictionary<string, string>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public int renderQueue = (int)RenderQueue.Geometry;

        public Material(Shader shader)
        {
            this.shader = shader;
            objectName = shader?.name ?? "";
            colors["_Color"] = Color.white;
            textures["_MainTex"] = null;
        }

        public Material(Material source)
        {
            shader = source.shader;
            objectName = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            tags = new Dictionary<string, string>(source.tags);
            keywords = new HashSet<string>(source.keywords);
            renderQueue = source.renderQueue;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => textures["_MainTex"]; set => textures["_MainTex"] = value; }

        /// <summary>
        /// Every material in this stub reports _Color and _MainTex, plus anything set since,
        /// whatever its shader, unlike Unity, where HasProperty answers from the properties the
        /// shader declares.
        /// </summary>
        public bool HasProperty(string name) => colors.ContainsKey(name) || floats.ContainsKey(name) || textures.ContainsKey(name);
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.clear;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
        public void SetInt(string name, int value) => floats[name] = value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public void SetOverrideTag(string tag, string value) => tags[tag] = value;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        /// <summary>
        /// These three do nothing in this stub, unlike Unity, which computes the bounds, normals
        /// and tangents from the mesh's vertices and triangles.
        /// </summary>
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
        public void RecalculateTangents() { }
    }

    public static class Graphics
    {
        /// <summary>Keeps the mesh's triangle edges, placed in the world, in the material's colour.</summary>
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer)
        {
            var m = Matrix4x4.TRS(position, rotation, Vector3.one);
            for (int i = 0; i + 2 < mesh.triangles.Length; i += 3)
                for (int e = 0; e < 3; e++)
                    LineLog.Add(m.MultiplyPoint3x4(mesh.vertices[mesh.triangles[i + e]]),
                        m.MultiplyPoint3x4(mesh.vertices[mesh.triangles[i + (e + 1) % 3]]), material.color);
        }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set => sharedMaterials = new[] { value };
        }

        public Material[] sharedMaterials
        {
            get => (Material[])shared.Clone();
            set
            {
                shared = (Material[])value.Clone();
                instanced = false;
            }
        }

        /// <summary>The renderer's own copies of its materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    shared = shared.Select(m => m == null ? null : new Material(m) { objectName = m.name + " (Instance)" }).ToArray();
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
        }

        public Material material => materials.FirstOrDefault();
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public void AddPosition(Vector3 position) => points.Add(position);

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(points.Count, positions.Length);
            points.CopyTo(0, positions, 0, n);
            return n;
        }

        /// <summary>Sets the trail's existing points from the array, as many as both hold.</summary>
        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < Math.Min(points.Count, positions.Length); i++) points[i] = positions[i];
        }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>The camera rendering right now; none outside Render.</summary>
        public static Camera current { get; private set; }

        public bool CompareTag(string t) => gameObject.CompareTag(t);

        /// <summary>Clears the target texture to the background colour; nothing else is drawn.</summary>
        public void Render()
        {
            current = this;
            if (targetTexture != null)
                for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
            current = null;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetTrigger(string name) => parameters[name ?? ""] = true;
        public void ResetTrigger(string name) => parameters[name ?? ""] = false;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
    }
}

namespace UnityEngine.Rendering
{
    public enum TextureDimension { Unknown = -1, None = 0, Any = 1, Tex2D = 2 }
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
    public enum RenderQueue { Background = 1000, Geometry = 2000, AlphaTest = 2450, GeometryLast = 2500, Transparent = 3000, Overlay = 4000 }
}
