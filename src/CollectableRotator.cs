/*
 * Spins the object each frame about all three axes at 15, 30 and 45 degrees per second.
 */
using UnityEngine;

public class CollectableRotator : MonoBehaviour {
	void Update () {
		transform.Rotate (new Vector3 (15, 30, 45) * Time.deltaTime);
	}
}
