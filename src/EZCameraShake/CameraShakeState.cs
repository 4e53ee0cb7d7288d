/*
 * Lists the phases that a camera shake instance can be in.
 */
using UnityEngine;

namespace EZCameraShake
{
	/// <summary>
	/// Describes the state of the camera shake instance.
	/// </summary>
	public enum CameraShakeState
	{
		FadingIn,
		FadingOut,
		Sustained,
		Inactive
	}
}
