/*
 * Draws the eye to the gift button once its gift can be claimed. OneHourPlayGift, on the same
 * GameObject, calls StartButtonBlink when the hour has passed and StopButtonBlink when the gift
 * is claimed. While blinking, the button's image switches between full and dimmed alpha.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ComeBackGift : MonoBehaviour {
	[SerializeField]
	private Image buttonImage;
	[SerializeField]
	private float blinkInterval = 0.5f;
	[SerializeField]
	private float dimAlpha = 0.3f;

	Coroutine blinkRoutine;

	public void StartButtonBlink () {
		if (blinkRoutine == null) {
			blinkRoutine = StartCoroutine (Blink ());
		}
	}

	public void StopButtonBlink () {
		if (blinkRoutine != null) {
			StopCoroutine (blinkRoutine);
			blinkRoutine = null;
		}
		SetAlpha (1f);
	}

	IEnumerator Blink () {
		while (true) {
			SetAlpha (dimAlpha);
			yield return new WaitForSeconds (blinkInterval);
			SetAlpha (1f);
			yield return new WaitForSeconds (blinkInterval);
		}
	}

	void SetAlpha (float alpha) {
		Color color = buttonImage.color;
		color.a = alpha;
		buttonImage.color = color;
	}
}
