// Stand-in for Unity's rendering types (Renderer and its kinds, Material, MaterialPropertyBlock, Shader, textures, Sprite,
// Mesh, TextAsset, Graphics; engine not rebuilt): they keep their state and draw nothing.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly List<string> s_Names = new List<string>();

        // There are no shader files here: every shader name resolves to one Shader object made on first request.
        public static Shader Find(string name)
        {
            // Unity's Find returns null for a name that matches no shader; in this stub only a
            // null or empty name gives null.
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s) || s == null) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
        /// <summary>
        /// IDs here count up from 0 in the order names are first asked for, so a name's ID depends
        /// on call order. An ID not made here, such as a negative one, maps to "#" plus its number.
        /// </summary>
        public static int PropertyToID(string name)
        {
            int id;
            if (!s_Ids.TryGetValue(name, out id)) { s_Ids[name] = id = s_Names.Count; s_Names.Add(name); }
            return id;
        }
        internal static string IDToName(int id) { return id >= 0 && id < s_Names.Count ? s_Names[id] : "#" + id; }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        Material m_PropsOwner;     // Instantiate copies fields memberwise: a copy takes its own table on first use
        internal Renderer m_Renderer;  // the renderer whose own instance this is (Renderer.material)

        public Material() { m_PropsOwner = this; }
        public Material(Shader shader) : this() { this.shader = shader; }
        public Material(Material source) : this()
        {
            name = source.name; shader = source.shader; renderQueue = source.renderQueue; enableInstancing = source.enableInstancing;
            m_Props = new Dictionary<string, object>(source.Props);
        }
        Dictionary<string, object> Props
        {
            get { if (!ReferenceEquals(m_PropsOwner, this)) { m_Props = new Dictionary<string, object>(m_Props); m_PropsOwner = this; } return m_Props; }
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public bool enableInstancing { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string name, T fallback) { object v; return Props.TryGetValue(name, out v) && v is T ? (T)v : fallback; }
        /// <summary>
        /// Only properties set on this material count here. Unity's HasProperty also reports
        /// properties that the shader declares but that were never set, so a name that is never set
        /// gives false in this stub even where Unity would give true.
        /// </summary>
        public bool HasProperty(string name) { return Props.ContainsKey(name); }
        public bool HasProperty(int id) { return HasProperty(Shader.IDToName(id)); }
        public void SetColor(string name, Color value) { Props[name] = value; }
        public void SetColor(int id, Color value) { SetColor(Shader.IDToName(id), value); }
        public Color GetColor(string name) { return Get(name, new Color(0f, 0f, 0f, 0f)); }
        public Color GetColor(int id) { return GetColor(Shader.IDToName(id)); }
        public void SetFloat(string name, float value) { Props[name] = value; }
        public void SetFloat(int id, float value) { SetFloat(Shader.IDToName(id), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int id) { return GetFloat(Shader.IDToName(id)); }
        public void SetInt(string name, int value) { SetFloat(name, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetVector(string name, Vector4 value) { Props[name] = value; }
        public void SetVector(int id, Vector4 value) { SetVector(Shader.IDToName(id), value); }
        public Vector4 GetVector(string name) { return Get(name, new Vector4(0f, 0f, 0f, 0f)); }
        public Vector4 GetVector(int id) { return GetVector(Shader.IDToName(id)); }
        public void SetTexture(string name, Texture value) { Props[name] = value; }
        public void SetTexture(int id, Texture value) { SetTexture(Shader.IDToName(id), value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public Texture GetTexture(int id) { return GetTexture(Shader.IDToName(id)); }
        public void CopyPropertiesFromMaterial(Material mat) { m_Props = new Dictionary<string, object>(mat.Props); m_PropsOwner = this; }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public bool isEmpty { get { return m_Props.Count == 0; } }
        public void Clear() { m_Props.Clear(); }
        public void SetColor(string name, Color value) { m_Props[name] = value; }
        public void SetColor(int id, Color value) { m_Props[Shader.IDToName(id)] = value; }
        public void SetFloat(string name, float value) { m_Props[name] = value; }
        public void SetFloat(int id, float value) { m_Props[Shader.IDToName(id)] = value; }
        public void SetVector(string name, Vector4 value) { m_Props[name] = value; }
        public Color GetColor(string name) { object v; return m_Props.TryGetValue(name, out v) && v is Color ? (Color)v : new Color(0f, 0f, 0f, 0f); }
        public float GetFloat(string name) { object v; return m_Props.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public Vector4 GetVector(string name) { object v; return m_Props.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : new Vector4(0f, 0f, 0f, 0f); }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        MaterialPropertyBlock m_Block;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity's isVisible is true only while some camera renders the object. This stub has no
        /// cameras, so it is just enabled plus the GameObject being active in the hierarchy.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// Unity's bounds enclose the rendered geometry in world space. This stub takes the
        /// transform's position as centre and lossyScale as size, so an object at (2,0,0) with
        /// scale (1,1,1) spans x from 1.5 to 2.5 whatever mesh or sprite it shows.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        // As in Unity: material/materials hand back this renderer's own copies (made on first use), shared* the assets.
        Material Own(int i)
        {
            Material m = m_Materials[i];
            if (m != null && !ReferenceEquals(m.m_Renderer, this))
            {
                m = new Material(m) { name = m.name + " (Instance)" };
                m.m_Renderer = this;
                m_Materials[i] = m;
            }
            return m;
        }
        void Assign(Material[] mats)
        {
            m_Materials = mats == null ? new Material[0] : (Material[])mats.Clone();
            foreach (Material m in m_Materials) if (m != null && (object)m.m_Renderer == null) m.m_Renderer = this;
        }
        public Material material
        {
            get { return m_Materials.Length == 0 ? null : Own(0); }
            set { Material[] mats = m_Materials.Length == 0 ? new Material[1] : (Material[])m_Materials.Clone(); mats[0] = value; Assign(mats); }
        }
        public Material[] materials
        {
            get { for (int i = 0; i < m_Materials.Length; i++) Own(i); return (Material[])m_Materials.Clone(); }
            set { Assign(value); }
        }
        public Material sharedMaterial
        {
            get { return m_Materials.Length == 0 ? null : m_Materials[0]; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; else m_Materials = (Material[])m_Materials.Clone(); m_Materials[0] = value; }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            m_Block = new MaterialPropertyBlock();
            if (properties != null) m_Block.m_Props = new Dictionary<string, object>(properties.m_Props);
        }
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.m_Props = m_Block == null ? new Dictionary<string, object>() : new Dictionary<string, object>(m_Block.m_Props);
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];
        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Vector3[] p = new Vector3[Mathf.Max(0, value)]; System.Array.Copy(m_Positions, p, Mathf.Min(p.Length, m_Positions.Length)); m_Positions = p; }
        }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
        public void SetPositions(Vector3[] positions) { positionCount = positions.Length; for (int i = 0; i < positions.Length; i++) SetPosition(i, positions[i]); }
        public int GetPositions(Vector3[] positions) { int n = Mathf.Min(positions.Length, m_Positions.Length); System.Array.Copy(m_Positions, positions, n); return n; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        bool m_Created;
        public int depth { get; set; }
        public static RenderTexture active { get; set; }
        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public bool Create() { m_Created = true; return true; }
        public void Release() { m_Created = false; }
        public bool IsCreated() { return m_Created; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public class TextAsset : Object
    {
        readonly string m_Text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; }
        public string text { get { return m_Text; } }
        public byte[] bytes { get { return Encoding.UTF8.GetBytes(m_Text); } }
        public override string ToString() { return m_Text; }
    }

    public static class Graphics
    {
        // Nothing is rendered, so a blit has nothing visible to copy.
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        // The sprite's rectangle in its texture as (xMin, yMin, xMax, yMax) in 0..1 texture coordinates.
        public static Vector4 GetInnerUV(Sprite sprite)
        {
            // Unity's inner UVs leave out the sprite's border. Sprites in this stub have no
            // border, so this returns the whole sprite rectangle, or the full 0..1 range when
            // there is no texture or it has no size.
            if (sprite == null || sprite.texture == null || sprite.texture.width == 0 || sprite.texture.height == 0) return new Vector4(0f, 0f, 1f, 1f);
            float w = sprite.texture.width, h = sprite.texture.height;
            Rect r = sprite.rect;
            return new Vector4(r.xMin / w, r.yMin / h, r.xMax / w, r.yMax / h);
        }
    }
}
