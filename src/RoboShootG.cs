/*
 * Fires one laser shot on request. It plays the sound and particles and draws a line from gunEnd.
 * It raycasts up to range against the "Shootable" layer and damages whatever damage components the
 * hit collider carries. A hit spawns a pooled spark at the impact point; a miss ends the line at
 * full range. Another script decides when to call Shoot and DisableEffects.
 */
using UnityEngine;

public class RoboShootG : MonoBehaviour
{
	public static RoboShootG instance;
	public int damagePerShot = 10;
	public float timeBetweenBullets = 0.3f;
	public float range = 100f;
	public float effectsDisplayTime = 0.2f;
	public GameObject gunEnd;
	public AudioClip laserShoot;

	LineRenderer gunLine;
	AudioSource effectsAudio;
	ParticleSystem particles;
	RaycastHit shootHit;
	Ray shootRay = new Ray ();
	int shootableMask;

	void Awake () {
		instance = this;
		shootableMask = LayerMask.GetMask ("Shootable");
		gunLine = GetComponentInChildren <LineRenderer> ();
		effectsAudio = GetComponent<AudioSource> ();
		particles = GetComponentInChildren<ParticleSystem> ();
	}

	public void DisableEffects () {
		gunLine.enabled = false;
	}

	public void Shoot () {
		effectsAudio.clip = laserShoot;
		effectsAudio.Play ();
		// Stopping before Play restarts the particle burst even if the last one is still running.
		particles.Stop ();
		particles.Play ();
		gunLine.enabled = true;
		gunLine.SetPosition (0, gunEnd.transform.position);
		shootRay.origin = gunEnd.transform.position;
		shootRay.direction = gunEnd.transform.forward;

		// Each of the three component checks runs on its own, so a collider carrying several of
		// them is damaged by each of them.
		if (Physics.Raycast (shootRay, out shootHit, range, shootableMask)) {
			CylinderExplode cylinderScript = shootHit.collider.GetComponent<CylinderExplode> ();
			if (cylinderScript != null) {
				cylinderScript.Damage (damagePerShot);
			}
			TurretHealth turretScript = shootHit.collider.GetComponent<TurretHealth> ();
			if (turretScript != null) {
				turretScript.Damage (damagePerShot);
			}
			RoboHealth roboScript = shootHit.collider.GetComponent<RoboHealth> ();
			if (roboScript != null) {
				roboScript.TakeDamage (damagePerShot);
			}
			gunLine.SetPosition (1, shootHit.point);
			ObjectsPooler.instance.InstantiateAndDeactivatePooledObject 
			("Spark", shootHit.point, Quaternion.FromToRotation (Vector3.forward, shootHit.normal), 1);
		} else {
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
		}
	}
}
