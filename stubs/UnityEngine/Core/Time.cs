// Stand-in for the Unity engine: Time, advanced by the host's fixed step per frame under timeScale.
namespace UnityEngine
{
	public static class Time
	{
		static float frameDelta;
		static float lastRealtime;
		internal static bool inFixedStep;

		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>Unity's real-time clock moves on while a frame runs: each reading comes the least step after the one
		/// before, from the frame's start on.</summary>
		public static float realtimeSinceStartup { get { return lastRealtime = System.MathF.BitIncrement(System.Math.Max(lastRealtime, unscaledTime)); } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		internal static float levelLoadTime;
		public static float fixedTime { get { return time; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
		public static int frameCount { get; private set; }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;

		internal static void BeginFrame()
		{
			unscaledDeltaTime = Host.FrameTime;
			frameDelta = Host.FrameTime * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += frameDelta;
			frameCount++;
		}

		internal static void Reset()
		{
			time = unscaledTime = frameDelta = unscaledDeltaTime = levelLoadTime = lastRealtime = 0f;
			frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
		}
	}
}
