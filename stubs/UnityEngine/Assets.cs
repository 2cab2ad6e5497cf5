// Stand-in for Unity's renderers and art assets (no Unity here): Renderer/MeshRenderer/SkinnedMeshRenderer hold material and sorting order; Material, Texture, Texture2D, Sprite, AudioClip are blank placeholders with names and sizes.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;
        public int sortingOrder;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object { }

    public class Texture : Object
    {
        public int width = 256, height = 256;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 256, 256);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect, name = texture ? texture.name : "" };
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }
}
