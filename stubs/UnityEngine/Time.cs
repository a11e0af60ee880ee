// Stand-in for the game engine's clock (not the engine itself): one simulated clock, 1/60 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time => EngineLoop.FrameCount * EngineLoop.FrameTime;
        public static float realtimeSinceStartup => time;
        public static float deltaTime => EngineLoop.FrameTime;
        public static float unscaledDeltaTime => EngineLoop.FrameTime;
        public static int frameCount => EngineLoop.FrameCount;
        public static float timeScale { get; set; } = 1;
    }
}
