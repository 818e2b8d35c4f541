// Stand-in for Unity's renderers and materials (Renderer, MeshRenderer, SpriteRenderer,
// LineRenderer, Material, UnityEngine.Rendering's SortingGroup, LayerMask): nothing draws; they
// hold what the code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();

        /// <summary>
        /// Unity has no parameterless Material constructor; it needs a shader or a material to
        /// copy.
        /// </summary>
        public Material() { name = "Default-Material"; }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => textures["_MainTex"] = value; }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
        public void SetMatrix(string name, Matrix4x4 value) => matrices[name] = value;
        public Matrix4x4 GetMatrix(string name) => matrices.TryGetValue(name, out Matrix4x4 m) ? m : default;
    }

    public partial class Renderer : Component
    {
        Material[] materialList;

        public bool enabled { get; set; } = true;
        /// <summary>One blank material until the code (or the host, as the scene would) sets others.</summary>
        public Material[] materials { get => materialList ??= new[] { new Material() }; set => materialList = value; }
        public Material material { get => materials[0]; set => materials[0] = value; }
        /// <summary>
        /// material and sharedMaterial are the same object here; Unity's material getter gives the
        /// renderer its own copy on first use.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class LineRenderer : Renderer
    {
        readonly System.Collections.Generic.Dictionary<int, Vector3> positions = new System.Collections.Generic.Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions.TryGetValue(index, out Vector3 p) ? p : Vector3.zero;
    }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public static partial class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        public static int NameToLayer(string layerName) => System.Array.IndexOf(builtIn, layerName);
    }
}

namespace UnityEngine.Rendering
{
    public partial class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
