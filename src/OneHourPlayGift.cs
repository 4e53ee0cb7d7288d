/*
 * Drives the one-hour gift button from OneHourGiftTimer's shared secsLeft and giftHourReady. Each
 * frame it shows a countdown until secsLeft goes negative. It then marks the gift ready, enables
 * the button and starts it blinking. Once ready, Update stops refreshing, so that state holds
 * until a click. The click restarts the timer, adds a blueprint to the saved state and shows the
 * reward popup. The ComeBackGift and GiftRewardMessage used here must be on the same GameObject.
 */
using UnityEngine.UI;
using UnityEngine;

public class OneHourPlayGift : MonoBehaviour {
	[SerializeField]
	private Button hourGiftButton;
	[SerializeField]
	private Text giftHourInfoText;
	[SerializeField]
	private Text giftHourTimerText;

	ComeBackGift comeBackGiftScript;
	GiftRewardMessage giftRewardMsgScript;
	float secsLeft;

	void Start () {
		comeBackGiftScript = GetComponent<ComeBackGift> ();
		giftRewardMsgScript = GetComponent<GiftRewardMessage> ();
		hourGiftButton.interactable = false;
		// Clearing the shared flag makes this screen recompute its state on load, even if the
		// timer had already been marked ready.
		OneHourGiftTimer.instance.giftHourReady = false;
	}

	void Update () {
		if (!OneHourGiftTimer.instance.giftHourReady) {
			GiftTimer ();
		}
	}

	public void OnClickHourGiftButton () {
		OneHourGiftTimer.instance.OnClickGiftTimer ();
		hourGiftButton.interactable = false;
		comeBackGiftScript.StopButtonBlink ();
		AudioManager.instance.PlayClickSound ();
		SaveManager.Instance.state.roboBluePrintCount++;
		// The blueprint count is raised before UpdateStats so that the saved stats include it.
		SaveManager.Instance.UpdateStats ();
		giftRewardMsgScript.ShowGiftMessage ("One Hour Play Gift", "You Got Robo Blueprint", 2);
	}

	private void GiftTimer () {
		secsLeft = OneHourGiftTimer.instance.secsLeft;
		string timer = string.Empty;
		// For example, 125.7 seconds gives minutes 2 and secs 5, shown as "02 : 05".
		int minutes = ((int)secsLeft / 60);
		int secs = (int)(secsLeft % 60f);
		timer = minutes.ToString ("00") + " : " + secs.ToString ("00");
		if (secsLeft >= 0) {
			OneHourGiftTimer.instance.giftHourReady = false;
			hourGiftButton.image.color = new Color (0f, 0.54f, 1);
			giftHourInfoText.text = "GETTING!";
			giftHourTimerText.text = timer;
		} else {
			OneHourGiftTimer.instance.giftHourReady = true;
			hourGiftButton.interactable = true;
			hourGiftButton.image.color = new Color (0f, 0.705f, 0f);
			giftHourInfoText.text = "CLAIM!";
			giftHourTimerText.text = "RECEIVE BLUEPRINT!";
			comeBackGiftScript.StartButtonBlink ();
		}
	}
}
