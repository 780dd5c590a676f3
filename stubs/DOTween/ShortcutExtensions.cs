// Stand-in for DOTween's shortcut extensions: DO... tweens of Transform positions, scales and rotations and of UI Graphic colours.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float f) => a + (b - a) * f;
        static float Lerp(float a, float b, float f) => a + (b - a) * f;

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(t, duration, () => from = t.position, f => t.position = Lerp(from, endValue, f));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(t, duration, () => from = t.localPosition, f => t.localPosition = Lerp(from, endValue, f));
        }

        /// <summary>
        /// The snapping argument is ignored here, so x moves smoothly; in DOTween, true rounds each
        /// value to a whole number.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(t, duration, () => from = t.localPosition.x, f => { Vector3 p = t.localPosition; p.x = Lerp(from, endValue, f); t.localPosition = p; });
        }

        /// <summary>
        /// As with DOLocalMoveX, snapping is ignored here, though DOTween rounds to whole numbers
        /// when it is true.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(t, duration, () => from = t.localPosition.y, f => { Vector3 p = t.localPosition; p.y = Lerp(from, endValue, f); t.localPosition = p; });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(t, duration, () => from = t.localScale, f => t.localScale = Lerp(from, endValue, f));
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(t, duration, () => from = t.localScale.x, f => { Vector3 s = t.localScale; s.x = Lerp(from, endValue, f); t.localScale = s; });
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(t, duration, () => from = t.localScale.y, f => { Vector3 s = t.localScale; s.y = Lerp(from, endValue, f); t.localScale = s; });
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, false, endValue, duration, mode);

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, true, endValue, duration, mode);

        /// <summary>Turns the Euler angles by endValue (LocalAxisAdd) or to endValue the short way round (Fast).</summary>
        static Tweener Rotate(Transform t, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = default, by = endValue;
            return new Tweener(t, duration, () =>
            {
                from = local ? t.localEulerAngles : t.eulerAngles;
                if (mode == RotateMode.Fast) by = new Vector3(Turn(from.x, endValue.x), Turn(from.y, endValue.y), Turn(from.z, endValue.z));
            }, f =>
            {
                if (local) t.localEulerAngles = from + by * f;
                else t.eulerAngles = from + by * f;
            });
        }

        static float Turn(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            Color from = default;
            return new Tweener(g, duration, () => from = g.color, f => g.color = new Color(Lerp(from.r, endValue.r, f), Lerp(from.g, endValue.g, f), Lerp(from.b, endValue.b, f), Lerp(from.a, endValue.a, f)));
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(g, duration, () => from = g.color.a, f => { Color c = g.color; c.a = Lerp(from, endValue, f); g.color = c; });
        }
    }
}
