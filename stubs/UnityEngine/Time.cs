// Stand-in for UnityEngine.Time: the clocks, advanced by EngineHost.Frame with the delta the player measures.
namespace UnityEngine
{
    public static class Time
    {
        static float sDeltaTime;
        static float sUnscaledDeltaTime;
        internal static bool inFixedStep;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// This is fixed at 0.02 with no setter, unlike Unity, where fixedDeltaTime can be
        /// assigned.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : sDeltaTime; } }
        public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            sUnscaledDeltaTime = dt;
            sDeltaTime = dt * timeScale;
            unscaledTime += dt;
            time += sDeltaTime;
        }
    }
}
