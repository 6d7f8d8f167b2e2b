// Stands in for the Unity engine: rendering state is kept, not drawn, so that a run can read back
// the colours, floats, textures, keywords and sprites that the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static Dictionary<string, float> globalFloats = new Dictionary<string, float>();
        static Dictionary<string, Color> globalColors = new Dictionary<string, Color>();
        static HashSet<string> globalKeywords = new HashSet<string>();

        internal static void Reset() { globalFloats.Clear(); globalColors.Clear(); globalKeywords.Clear(); }
        /// <summary>
        /// Every call gives a new Shader here and never null, whereas Unity's Shader.Find returns
        /// null for a name that has no shader and gives the same object each time for the same
        /// name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static void SetGlobalFloat(string name, float value) { globalFloats[name] = value; }
        public static float GetGlobalFloat(string name) { return globalFloats.TryGetValue(name, out float v) ? v : 0; }
        public static void SetGlobalColor(string name, Color value) { globalColors[name] = value; }
        public static Color GetGlobalColor(string name) { return globalColors.TryGetValue(name, out Color v) ? v : default(Color); }
        public static void EnableKeyword(string keyword) { globalKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { globalKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return globalKeywords.Contains(keyword); }
    }

    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        HashSet<string> keywords = new HashSet<string>();
        public Texture2D mainTexture;
        public Vector2 mainTextureOffset;

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            keywords = new HashSet<string>(source.keywords);
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color v) ? v : default(Color); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
    }

    /// <summary>Keeps no pixels; a sprite takes its size from its rect.</summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { name = "Texture2D"; }
    }

    public class Sprite : Object
    {
        Rect rect;
        Vector2 pivot;
        float pixelsPerUnit;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite { rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
        }

        /// <summary>In the sprite's own units, pivot at the origin.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size);
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial;
        [System.NonSerialized] bool instanced;

        /// <summary>The renderer's own copy of its material, made on first use, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
                    sharedMaterial.name += " (Instance)";
                    instanced = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>World bounds of the sprite, scaled by the transform.</summary>
        public Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Bounds b = sprite.bounds;
                Vector3 s = transform.lossyScale;
                Vector3 size = Vector3.Scale(b.size, s);
                return new Bounds(transform.position + Vector3.Scale(b.center, s), new Vector3(System.Math.Abs(size.x), System.Math.Abs(size.y), 0));
            }
        }
    }

    /// <summary>A pixel-perfect camera: one world unit a screen pixel, the screen centre on the camera.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Color backgroundColor;
        public float depth;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + position.x - Screen.width / 2f, p.y + position.y - Screen.height / 2f, p.z + position.z);
        }
    }

    /// <summary>Plays nothing; it keeps the name of the state last played.</summary>
    public class Animator : Behaviour
    {
        public string playingState { get; private set; }
        public void Play(string stateName) { playingState = stateName; }
    }
}
