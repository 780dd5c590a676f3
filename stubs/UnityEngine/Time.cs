// Stand-in for Unity's Time: the frame clock, advanced by the player loop's fixed step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            now += step;
            deltaTime = step;
            frameCount++;
        }
    }
}
