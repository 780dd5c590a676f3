// Stand-in for Unity UI's Selectable, Button, Slider, ScrollRect and InputField: controls that keep their values.
namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        float current, min, max = 1f;

        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        /// <summary>The value, kept within minValue..maxValue.</summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 velocity;
        public float decelerationRate = 0.135f;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class GridLayoutGroup : Behaviour
    {
    }
}
