/*
 * Rotates this object from the device gyroscope and shows gyroInfo when no gyroscope is reported.
 */
using UnityEngine;

public class GyroControl : MonoBehaviour {

	public static GyroControl instance;
	private bool gyroEnable;
	private Gyroscope gyro;
	public GameObject cameraContainer;
	private Quaternion rot;
	public GameObject gyroInfo;

	void Start () {
		if (!SystemInfo.supportsGyroscope) {
			gyroInfo.SetActive (true);
		} else {
			gyroInfo.SetActive (false);
		}
		gyro = Input.gyro;
		gyro.enabled = true;
		// The container is pitched 90 degrees once; the per-frame rotation below is applied
		// locally beneath it.
		cameraContainer.transform.rotation = Quaternion.Euler (90f, 0, 0);
		// The quaternion (0, 0, 1, 0) is a 180-degree turn about the Z axis.
		rot = new Quaternion (0, 0, 1, 0);
	}

	void Update () {
		transform.localRotation = gyro.attitude * rot;
	}
}
