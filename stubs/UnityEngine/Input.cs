// Stand-in for UnityEngine.Input, KeyCode and Gyroscope (Unity can't run here): input as a device whose
// state the host sets - keys pressed through Host.PressKey are down for the next frame only, axes set by
// Host.SetAxis stay until changed, and the gyro's values have public setters.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Space = 32,
		R = 114
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		public Quaternion attitude { get; set; } = Quaternion.identity;
	}

	public static class Input
	{
		static HashSet<KeyCode> queued = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Gyroscope gyroscope = new Gyroscope();

		public static Gyroscope gyro { get { return gyroscope; } }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		internal static void Press(KeyCode key) { queued.Add(key); }
		internal static void SetAxisValue(string axis, float value) { axes[axis] = value; }

		internal static void BeginFrame()
		{
			down = queued;
			queued = new HashSet<KeyCode>();
		}

		internal static void EndFrame() { down.Clear(); }

		internal static void Reset()
		{
			queued.Clear();
			down.Clear();
			axes.Clear();
			gyroscope = new Gyroscope();
		}
	}
}
