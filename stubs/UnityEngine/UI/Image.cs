// Stand-in for Unity UI's Image and RawImage: the picture shown and how much of it is filled.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite;

        /// <summary>The filled part, kept within 0..1.</summary>
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}
