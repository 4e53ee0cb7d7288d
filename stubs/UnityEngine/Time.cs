// Stand-in for UnityEngine.Time (Unity can't run here): game time as the host's frames advance it.
// deltaTime is the frame's time scaled by timeScale, and fixedDeltaTime inside FixedUpdate.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow;
		internal static float delta;
		internal static bool inFixed;
		internal static int frames;

		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			now = fixedNow = 0;
			delta = 0f;
			inFixed = false;
			frames = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}
}
