/*
 * Runs the bomb's pickup, countdown, explosion and defuse display each frame from flags held on
 * the shared RoboTriggerController and RoboGameManager singletons. Touching the bomb while it is
 * unplanted marks it collected for the player or an AI and hides the bomb after its pickup sound.
 * Once either side plants it, Update blinks the emission, counts down timeRemaining and runs a
 * five-second AI defuse timer. It explodes at zero unless a defuse flag is set. A defuse flag
 * instead runs the defused display.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class BombController : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the last BombController to wake is the one reached through it.
	/// </summary>
	public static BombController instance;
	public AudioSource audioEffect;
	public AudioSource audioPickUp;
	public Text timeText;
	public Text plantDefuseTimeText;
	[HideInInspector]
	public float timeRemaining = 30f;

	Renderer rend;
	bool emissionOn;
	float timer;
	/// <summary>
	/// Seconds the AI must keep defusing without a break; Update resets it to 5 whenever
	/// aiBombDefusing is false.
	/// </summary>
	float aiDiffusingTime = 5f;
	/// <summary>
	/// The emission keyword flips once per 0.25 s, so a full on/off blink takes 0.5 s.
	/// </summary>
	float timebetweenEffects = 0.25f;

	void Awake () {
		instance = this;
		rend = GetComponentInChildren<Renderer> ();
		rend.material.EnableKeyword ("_EMISSION");
		emissionOn = true;
	}

	void Update () {
		timer += Time.deltaTime;
		if (RoboTriggerController.instance.bombPlanted || RoboGameManager.instance.aiBombPlanted) {
			timeText.color = Color.white;
			audioEffect.mute = false;
			if (timer >= timebetweenEffects) {
				if (emissionOn) {
					rend.material.DisableKeyword ("_EMISSION");
					emissionOn = false;
				} else {
					rend.material.EnableKeyword ("_EMISSION");
					emissionOn = true;
				}
				timer = 0f;
			}
			timeRemaining -= Time.deltaTime;
			// Whole minutes and the remainder as seconds, for example 75.4 gives "01" and "15".
			string minutes = ((int)timeRemaining / 60).ToString ("00");
			string seconds = (timeRemaining % 60).ToString ("00");
			timeText.text = "Time Bomb " + minutes + ":" + seconds;
			if (RoboGameManager.instance.aiBombDefusing) {
				plantDefuseTimeText.enabled = true;
				aiDiffusingTime -= Time.deltaTime;
				plantDefuseTimeText.text = "Defusing: " + aiDiffusingTime.ToString ("00");
			} else {
				aiDiffusingTime = 5f;
				plantDefuseTimeText.text = string.Empty;
			}
			// Reaching zero marks the AI defuse complete, which blocks the explosion below and
			// starts OnBombDiffuse further down.
			if (aiDiffusingTime <= 0) {
				aiDiffusingTime = 0f;
				RoboGameManager.instance.aiBombDiffused = true;
			}
			if (timeRemaining <= 0f) {
				// The explosion and DisableBomb happen only if neither side has defused;
				// deactivating the object also stops this Update.
				if (!RoboTriggerController.instance.bombDefused && !RoboGameManager.instance.aiBombDiffused) {
					RoboGameManager.instance.bombExploded = true;
					ObjectsPooler.instance.InstantiateAndDeactivatePooledObject 
					("Explosion", transform.position, Quaternion.identity, 1);
					DisableBomb ();
				}
			}
		} else {
			audioEffect.mute = true;
		}

		if (RoboTriggerController.instance.bombDefused || RoboGameManager.instance.aiBombDiffused) {
			// The coroutine runs on RoboGameManager, not on this object, so its three-second wait
			// keeps going after DisableBomb deactivates the bomb.
			RoboGameManager.instance.StartCoroutine (OnBombDiffuse ());
		}
	}

	IEnumerator OnBombDiffuse () {	
		DisableBomb ();
		audioEffect.mute = true;
		rend.material.DisableKeyword ("_EMISSION");
		emissionOn = false;
		timeRemaining = 60;
		timeText.color = Color.green;
		timeText.text = "Bomb Diffused";
		yield return new WaitForSeconds (3f);
		timeText.text = string.Empty;
	}

	void OnTriggerEnter (Collider other) {
		// A pickup counts only before either side has planted the bomb.
		if (other.CompareTag ("Player") && !RoboTriggerController.instance.bombPlanted &&
			!RoboGameManager.instance.aiBombPlanted) {
			RoboTriggerController.instance.bombCollected = true;
			BombPlantButton plantButton = other.GetComponentInChildren<BombPlantButton> ();
			plantButton.canPlant = true;
			StartCoroutine (BombPickUp ()); 
		} 
		if (other.CompareTag ("RoboAI") || other.CompareTag ("RoboAIGS")) {
			RoboStateController aiState = other.GetComponent<RoboStateController> ();
			if (!RoboTriggerController.instance.bombPlanted &&
				!RoboGameManager.instance.aiBombPlanted) {
				RoboGameManager.instance.aiBombCollected = true;
				aiState.bombCollected = true; 
				StartCoroutine (BombPickUp ());
			} 
		}
	}

	public void DisableBomb () {
		gameObject.SetActive (false);
	}

	IEnumerator BombPickUp () {
		audioPickUp.Play ();
		yield return new WaitForSeconds (0.75f);
		DisableBomb ();
	}
}
