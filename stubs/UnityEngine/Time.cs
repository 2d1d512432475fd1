// Stand-in for the engine's Time: the clock that the host's frame loop moves on.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        public static float smoothDeltaTime
        {
            get { return deltaTime; }
        }
    }
}
