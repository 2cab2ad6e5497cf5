// Stand-in for Unity's renderers and art assets (no Unity here): Renderer/SkinnedMeshRenderer hold material and sorting order; Material, Texture, Texture2D, Sprite, AudioClip are blank placeholders with names and sizes.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;
        public int sortingOrder;
    }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object { }

    public class Texture : Object
    {
        public int width = 256, height = 256;
    }

    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 256, 256);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }
}
