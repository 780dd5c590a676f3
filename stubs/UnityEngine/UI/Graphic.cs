// Stand-in for Unity UI's Graphic and MaskableGraphic: colour, material, raycast flag and alpha fades kept as values.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        Color graphicColor = Color.white;
        float fadeFrom, fadeTo, fadeTime, fadeElapsed;

        public bool raycastTarget = true;

        public Color color { get { return graphicColor; } set { graphicColor = value; } }
        public Material material { get; set; }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        /// <summary>The alpha the last CrossFadeAlpha moves toward, reached after its duration (time of the player loop).</summary>
        public float crossFadeAlpha { get; private set; } = 1f;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = crossFadeAlpha;
            fadeTo = alpha;
            fadeTime = duration;
            fadeElapsed = 0;
            if (duration <= 0) { crossFadeAlpha = alpha; return; }
            PlayerLoop.tweenUpdate += FadeStep;
        }

        void FadeStep(float dt)
        {
            fadeElapsed += dt;
            crossFadeAlpha = fadeElapsed >= fadeTime || destroyed ? fadeTo : fadeFrom + (fadeTo - fadeFrom) * fadeElapsed / fadeTime;
            if (crossFadeAlpha == fadeTo) PlayerLoop.tweenUpdate -= FadeStep;
        }

        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }
}
