// Stand-in for the Unity engine: what a thing looks like. Nothing is drawn; the values are kept
// for the scripts and the host to read.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        internal Renderer owner;

        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        Material current;
        public bool enabled = true;

        /// <summary>The renderer's own copy of its material, made on first use, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (current != null && current.owner != this)
                    current = new Material(current) { name = current.name + " (Instance)", owner = this };
                return current;
            }
            set { current = value; }
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public LightType type = LightType.Point;
        public LightShadows shadows;
        public float range = 10;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

        /// <summary>The camera on the object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    /// <summary>Text placed in viewport space by its transform's x and y.</summary>
    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }
}
