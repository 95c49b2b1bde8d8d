// Stand-in for UnityEngine.Time (Unity engine): the clock of the host's frame loop.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since the first frame.</summary>
        public static float time { get; internal set; }

        /// <summary>Scaled seconds of the current frame.</summary>
        public static float deltaTime { get; internal set; }
    }
}
