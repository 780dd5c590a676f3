// Stand-in for Unity UI's Text: the string shown and its font settings.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public Font font;
        public TextAnchor alignment;
        public int resizeTextMaxSize = 40, resizeTextMinSize = 10;
        public bool resizeTextForBestFit;
    }
}
