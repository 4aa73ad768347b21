// Stand-in for Unity's engine (not rebuilt): Time (scaled frame time, fixed step).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD;
        internal static float delta, unscaledDelta;
        internal static bool inFixed;
        static float scale = 1f;

        public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float time { get { return (float)timeD; } }
        public static float unscaledTime { get { return (float)unscaledD; } }
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get { return EngineHost.frameCount; } }

        internal static void BeginFrame(float frame)
        {
            unscaledDelta = frame;
            delta = frame * scale;
            timeD += delta;
            unscaledD += frame;
        }

        internal static void ResetTime()
        {
            timeD = unscaledD = 0; delta = unscaledDelta = 0f; inFixed = false; scale = 1f; fixedDeltaTime = 0.02f;
        }
    }
}
