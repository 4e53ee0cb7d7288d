/*
 * Shows a gift reward popup with a title, a message and a chosen background sprite. After 0.5 s it
 * plays the gift sound, and after another 1.5 s it turns the spark objects on. OnClickNext closes
 * the popup and cancels any pending part of that sequence.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class GiftRewardMessage : MonoBehaviour {
	public static GiftRewardMessage instance;
	[SerializeField]
	private Sprite[] messageBackgrounds;
	[SerializeField]
	private Image backgroundImage;
	[SerializeField]
	private GameObject messageGameObject;
	[SerializeField]
	private Text messageText;
	[SerializeField]
	private Text titleText;
	[SerializeField]
	private GameObject[] sparkMover;

	private void Awake () {
		instance = this;
	}

	private void Start () {
		messageGameObject.SetActive (false);
	}

	public void OnClickNext () {
		// Stopping coroutines first keeps a pending DelayMoveSpark from playing the sound or
		// re-enabling sparks after the popup closes.
		StopAllCoroutines ();
		for (int i = 0; i < sparkMover.Length; i++) {
			sparkMover [i].SetActive (false);
		}
		messageGameObject.SetActive (false);
		AudioManager.instance.PlayClickSound ();
	}

	public void ShowGiftMessage (string title, string msg, int spriteNum) {
		GiftTitle (title);
		messageGameObject.SetActive (true);
		messageText.text = msg;
		// spriteNum must be a valid index into messageBackgrounds.
		backgroundImage.sprite = messageBackgrounds [spriteNum];
		StartCoroutine (DelayMoveSpark ());
	}

	public void GiftTitle (string title) {
		titleText.text = title;
	}

	IEnumerator DelayMoveSpark () {
		yield return new WaitForSeconds (0.5f);
		AudioManager.instance.PlayGiftSound ();
		yield return new WaitForSeconds (1.5f);
		for (int i = 0; i < sparkMover.Length; i++) {
			sparkMover [i].SetActive (true);
		}
	}
}
