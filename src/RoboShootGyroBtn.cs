/*
 * Fires RoboShootG repeatedly while this UI element is held, hiding the laser line shortly after
 * each shot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RoboShootGyroBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	bool canShoot;
	float timer;

	public void OnPointerDown (PointerEventData eventData) {
		canShoot = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		canShoot = false;
	}

	void Update () {
		// The timer keeps running while released, so the first press after 0.3 s or more fires at
		// once.
		timer += Time.deltaTime;
		// A time scale of zero blocks firing.
		if (timer >= RoboShootG.instance.timeBetweenBullets && Time.timeScale != 0 && canShoot) {
			RoboShootG.instance.Shoot ();
			timer = 0f;
		}
		if (timer >= RoboShootG.instance.timeBetweenBullets * RoboShootG.instance.effectsDisplayTime) {
			RoboShootG.instance.DisableEffects ();
		}
	}
}
