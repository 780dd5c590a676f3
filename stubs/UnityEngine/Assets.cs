// Stand-in for Unity's asset types (Sprite, Texture, Texture2D, Font, Material, AudioClip, AnimationClip, RuntimeAnimatorController, TextAsset): blank, named.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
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
