// Stand-in for Unity's Screen and ScreenCapture: a phone screen's size, and, with no renderer here, a blank PNG image of that size as the capture.
using System.IO;
using BigGustave;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes the screen to the file as a PNG image; nothing is drawn, so the image is blank.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, PngBuilder.Create(Screen.width, Screen.height, false).Save());
        }
    }
}
