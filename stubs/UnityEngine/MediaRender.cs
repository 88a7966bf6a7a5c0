// Stand-in for UnityEngine's render holders (Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, Mesh, Material, Shader, Texture, Texture2D, RenderTexture, ParticleSystem, Collider, BoxCollider): plain values, no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        public int renderQueue { get; internal set; } = 2000;

        // Shaders are known by name only; each name gives one shared instance.
        public static Shader Find(string name)
        {
            // Unity returns null for a name no shader has, but here any name gives a shader and
            // caches it.
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s) || s == null)
            {
                s = new Shader();
                s.name = name;
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        int m_PropsOwner;
        int m_RenderQueue = -1;

        // A copy made by Instantiate gets its own property values.
        Dictionary<string, object> m_Properties
        {
            get
            {
                if (m_PropsOwner != GetInstanceID())
                {
                    m_Props = new Dictionary<string, object>(m_Props);
                    m_PropsOwner = GetInstanceID();
                }
                return m_Props;
            }
        }

        // A material starts with the main colour (white) and main texture slots, as the usual shaders have.
        public Material(Shader shader)
        {
            this.shader = shader;
            m_Properties["_Color"] = Color.white;
            m_Properties["_MainTex"] = null;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            m_RenderQueue = source.m_RenderQueue;
            foreach (KeyValuePair<string, object> p in source.m_Properties)
            {
                m_Properties[p.Key] = p.Value;
            }
            name = source.name;
        }

        public Shader shader { get; set; }

        // -1 means the shader's queue.
        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public bool HasProperty(string propertyName)
        {
            // Here only properties that were set on this material count, whereas Unity asks the
            // shader whether it declares the property.
            return m_Properties.ContainsKey(propertyName);
        }

        T Get<T>(string propertyName)
        {
            object v;
            if (m_Properties.TryGetValue(propertyName, out v) && v is T)
            {
                return (T)v;
            }
            return default(T);
        }

        public void SetColor(string propertyName, Color value) { m_Properties[propertyName] = value; }
        public Color GetColor(string propertyName) { return Get<Color>(propertyName); }
        public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
        public void SetTexture(string propertyName, Texture value) { m_Properties[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName); }
    }

    public class Renderer : Component
    {
        Material[] m_SharedMaterials = new Material[0];
        int m_InstancedFor;     // instance id of the renderer that made its own copies (a clone must make its own)

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                if (m_SharedMaterials.Length == 0)
                {
                    m_SharedMaterials = new Material[1];
                }
                m_SharedMaterials[0] = value;
            }
        }

        // The renderer's own copies of its materials, made on first use as Unity does (one default material if none).
        public Material material
        {
            get
            {
                Instance();
                return m_SharedMaterials[0];
            }
            set { sharedMaterial = value; m_InstancedFor = GetInstanceID(); }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_SharedMaterials.Clone();
            }
            set { m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; m_InstancedFor = GetInstanceID(); }
        }

        void Instance()
        {
            if (m_SharedMaterials.Length == 0)
            {
                m_SharedMaterials = new[] { new Material(Shader.Find("Standard")) };
            }
            if (m_InstancedFor != GetInstanceID())
            {
                Material[] copies = new Material[m_SharedMaterials.Length];
                for (int i = 0; i < copies.Length; i++)
                {
                    if (m_SharedMaterials[i] != null)
                    {
                        copies[i] = new Material(m_SharedMaterials[i]);
                        copies[i].name = m_SharedMaterials[i].name + " (Instance)";
                    }
                }
                m_SharedMaterials = copies;
                m_InstancedFor = GetInstanceID();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        int[] m_Triangles = new int[0];

        public Mesh()
        {
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; }
        }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set
            {
                int[] t = value ?? new int[0];
                foreach (int i in t)
                {
                    if (i < 0 || i >= m_Vertices.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                        return;
                    }
                }
                m_Triangles = (int[])t.Clone();
            }
        }

        // Each vertex gets the normalised sum of the (area-weighted) normals of the triangles using it.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i];
                int b = m_Triangles[i + 1];
                int c = m_Triangles[i + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            m_Normals = n;
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get
            {
                // Unlike Unity, which gives the filter its own copy of a shared mesh on first
                // access, this returns the shared mesh itself, so edits reach every filter that
                // shares it.
                if (sharedMesh == null)
                {
                    sharedMesh = new Mesh();
                }
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public enum TextureFormat
    {
        RGBA32 = 4
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        int m_Width;
        int m_Height;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            // The format and mipmap arguments are ignored, whereas Unity creates the texture in
            // that format, with mipmaps when asked.
            m_Width = width;
            m_Height = height;
        }

        public override int width { get { return m_Width; } set { throw new Exception("not implemented"); } }
        public override int height { get { return m_Height; } set { throw new Exception("not implemented"); } }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
    }

    // Particles are never simulated: the system only keeps its settings.
    public sealed class ParticleSystem : Component
    {
        public float time { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public float duration { get; set; } = 5f;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }
}
