// Stand-in for small UnityEngine services (Unity can't run here): Debug (log to the console; the drawing
// calls draw nothing), Screen and SystemInfo (values the host sets), SleepTimeout, Application.Quit (sets
// Host.QuitCalled) and the Space enum.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope { get; set; } = true;
	}

	public static class Application
	{
		public static void Quit() { Host.QuitCalled = true; }
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}
}
