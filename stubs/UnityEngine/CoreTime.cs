// Stand-in for UnityEngine's Time: simulated clock advanced by EngineHost.Frame (scaled, unscaled and fixed-step time).
namespace UnityEngine
{
    public static class Time
    {
        private static float s_Time;
        private static float s_DeltaTime;
        private static float s_UnscaledTime;
        private static float s_FixedTime;
        private static float s_FixedDeltaTime = 0.02f;
        private static float s_TimeScale = 1f;
        private static int s_FrameCount;
        private static bool s_InFixedStep;

        public static float time
        {
            get { return s_InFixedStep ? s_FixedTime : s_Time; }
        }

        public static float deltaTime
        {
            get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value > 0f ? value : 0.0001f; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        // Unscaled simulated time, so runs are reproducible.
        public static float realtimeSinceStartup
        {
            get { return s_UnscaledTime; }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        internal static void BeginFrame(float dt)
        {
            if (dt < 0f)
            {
                dt = 0f;
            }
            s_FrameCount++;
            s_UnscaledTime += dt;
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        // Advances the fixed clock one step if it is behind the frame clock; true while steps remain.
        internal static bool NextFixedStep()
        {
            // There is no cap like Unity's maximum delta time, so one long frame runs every fixed
            // step the fixed clock is behind.
            if (s_FixedTime + s_FixedDeltaTime > s_Time + 1e-5f)
            {
                s_InFixedStep = false;
                return false;
            }
            s_FixedTime += s_FixedDeltaTime;
            s_InFixedStep = true;
            return true;
        }

        internal static void EndFixedSteps()
        {
            s_InFixedStep = false;
        }

        internal static void ResetState()
        {
            s_Time = 0f;
            s_DeltaTime = 0f;
            s_UnscaledTime = 0f;
            s_FixedTime = 0f;
            s_FixedDeltaTime = 0.02f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            s_InFixedStep = false;
        }
    }
}
