// Stand-in for Unity's engine (not rebuilt): Time (scaled frame time, fixed step).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        internal static float delta;
        internal static bool inFixed;
        static float scale = 1f;

        public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
        public static float time { get { return (float)timeD; } }
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void BeginFrame(float frame)
        {
            delta = frame * scale;
            timeD += delta;
        }

        internal static void ResetTime()
        {
            timeD = 0; delta = 0f; inFixed = false; scale = 1f; fixedDeltaTime = 0.02f;
        }
    }
}
