// Stand-in for the camera shake asset's EZCameraShake.CameraShaker: Instance is the shaker that
// woke last; ShakeOnce only counts the shake, the camera is not moved.
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		public int ShakeCount { get; private set; }

		void Awake()
		{
			Instance = this;
		}

		public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			ShakeCount++;
		}
	}
}
