/*
 * Drives a collectable drop pod. It shows a looping three-ring build-up animation, colours the pod
 * after a one-second delay, and counts a pickup when the player touches it. The colour index comes
 * from RandomEmissionMap and selects matching entries in two six-entry arrays. The pickup goes to
 * GSTaskManager in build scenes 1 and 2 and to LevelTaskManager in any other scene.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DropPodController : MonoBehaviour {
	public AudioSource audioPickUp;
	public Image ring1, ring2, ring3;
	float effectTime = 0.33f;
	Color[] dropPodColors, DropPodEmissionColors;

	public DropPodController () {
		// mapIndex must be 0 to 5 to index these six base colours.
		dropPodColors = new Color[] {
			new Color (0f, 1f, 1f),
			new Color (0f, 1f, 0f),
			new Color (1f, 0.5f, 0f),
			new Color (1f, 0f, 0f),
			new Color (0.5f, 0f, 1f),
			new Color (1f, 1f, 0f)
		};
		// Each emission colour is its base colour at half intensity, for example (1, 0.5, 0) pairs
		// with (0.5, 0.25, 0).
		DropPodEmissionColors = new Color[] {
			new Color (0f, 0.5f, 0.5f),
			new Color (0f, 0.5f, 0f),
			new Color (0.5f, 0.25f, 0f),
			new Color (0.5f, 0f, 0f),
			new Color (0.25f, 0f, 0.5f),
			new Color (0.5f, 0.5f, 0f)
		};
	}

	void Start () {
		StartCoroutine (RingEffect ());
		StartCoroutine (SetColor ());
	}

	IEnumerator SetColor () {
		yield return new WaitForSeconds (1f);
		// The index is read only after the one-second wait above.
		int mapIndex = RandomEmissionMap.instance.mapIndex;
		MeshRenderer[] dropPodRender = GetComponentsInChildren<MeshRenderer> ();
		for (int i = 0; i < dropPodRender.Length; i++) {
			dropPodRender [i].material.color = dropPodColors [mapIndex];
			dropPodRender [i].material.EnableKeyword ("_EMISSION");
			dropPodRender [i].material.SetColor ("_EmissionColor", DropPodEmissionColors [mapIndex]);
		}
		ring1.color = dropPodColors [mapIndex];
		ring2.color = dropPodColors [mapIndex];
		ring3.color = dropPodColors [mapIndex];
	}

	/// <summary>
	/// Lights ring1, then ring1 and ring2, then all three, 0.33 s apart. After a fourth wait it
	/// restarts itself, giving a cycle of about 1.32 s.
	/// </summary>
	IEnumerator RingEffect () {
		ring1.enabled = false;
		ring2.enabled = false;
		ring3.enabled = false;

		yield return new WaitForSeconds (effectTime);
		ring1.enabled = true;
		ring2.enabled = false;
		ring3.enabled = false;
		yield return new WaitForSeconds (effectTime);
		ring1.enabled = true;
		ring2.enabled = true;
		ring3.enabled = false;
		yield return new WaitForSeconds (effectTime);
		ring1.enabled = true;
		ring2.enabled = true;
		ring3.enabled = true;
		yield return new WaitForSeconds (effectTime);
		StartCoroutine (RingEffect ());
	}

	private void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Player")) {
			// Turning the collider off at once stops repeated trigger contacts from counting the
			// same pod again during the 0.75 s pickup delay.
			GetComponent<Collider> ().enabled = false;
			StartCoroutine (DropPodPickUp ());
		} 
		if (other.CompareTag ("RoboAI")) {
			return;
		}
	}

	IEnumerator DropPodPickUp () {
		TaskStatus ();
		audioPickUp.Play ();
		yield return new WaitForSeconds (.75f);
		gameObject.SetActive (false);
	}

	void TaskStatus () {
		int currentScene = SceneManager.GetActiveScene ().buildIndex;
		if (currentScene == 1 || currentScene == 2) {
			GSTaskManager.instance.dropPodsCollected++;
		} else {
			LevelTaskManager.instance.dropPodsCollected++;
		}
	}
}
