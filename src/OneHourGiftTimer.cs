/*
 * Keeps one persistent hourly gift timer across scene loads and destroys any duplicate. secsLeft
 * is 3600 minus the whole seconds since the stored start tick. OneHourPlayGift reads a negative
 * value as ready.
 */
using System;
using UnityEngine;

public class OneHourGiftTimer : MonoBehaviour {
	public static OneHourGiftTimer instance;

	[HideInInspector]
	public bool giftHourReady;
	[HideInInspector]
	public float secsLeft;

	float secsToWait = 3600f;
	/// <summary>
	/// Start time in DateTime ticks; both Start and OnClickGiftTimer reset it to now.
	/// </summary>
	ulong giftHourTimer;

	void Awake () {
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void Start () {
		giftHourTimer = (ulong)DateTime.Now.Ticks;
	}

	void Update () {
		if (!giftHourReady) {
			GiftTimer ();
		}
	}

	public void OnClickGiftTimer () {
		giftHourTimer = (ulong)DateTime.Now.Ticks;
		giftHourReady = false;
		secsLeft = secsToWait;
	}

	void GiftTimer () {
		ulong _diff = ((ulong)DateTime.Now.Ticks - giftHourTimer);
		ulong _secs = _diff / TimeSpan.TicksPerSecond;
		// After 3601 elapsed seconds this gives -1, the first value below zero.
		secsLeft = secsToWait - _secs;
	}
}
