// Stand-in for Unity's Time (engine not rebuilt): game time stepped by the frame loop, 1/30 s a frame, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_LevelLoadTime;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = EngineLoop.FrameTime;
        public static float fixedTime { get { return time; } }
        /// <summary>
        /// Here it counts stepped frames, not the real clock Unity reads; smoothDeltaTime above is
        /// likewise unsmoothed.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }
}
