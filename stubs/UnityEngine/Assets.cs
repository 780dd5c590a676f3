// Stand-in for Unity's asset types (Sprite, Texture, Texture2D, Font, Material, AudioClip, AnimationClip, RuntimeAnimatorController, TextAsset): blank, named.
namespace UnityEngine
{
    /// <summary>
    /// Empty here; Unity's Sprite also carries its texture, rect and pivot.
    /// </summary>
    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class Material : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }
}
