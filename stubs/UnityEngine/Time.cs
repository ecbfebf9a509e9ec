// Stand-in for the Unity engine: Time, following the simulated frames of Engine (not the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, realNow;  // scaled and unscaled seconds, kept in double

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)realNow; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float scaled, float unscaled)
		{
			frameCount++;
			deltaTime = scaled;
			unscaledDeltaTime = unscaled;
			now += scaled;
			realNow += unscaled;
		}

		internal static void Reset()
		{
			now = realNow = 0;
			deltaTime = unscaledDeltaTime = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
