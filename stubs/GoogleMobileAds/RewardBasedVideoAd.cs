// Stand-in for the Google Mobile Ads rewarded video API (GoogleMobileAds.Api RewardBasedVideoAd,
// AdRequest, Reward, AdFailedToLoadEventArgs, CustomNativeEventArgs). Ad services are not rebuilt:
// no ad is ever ready - every load fails through OnAdFailedToLoad and Show has nothing to show.
using System;

// Only OnAdFailedToLoad is ever raised: nothing loads, opens or rewards.
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class RewardBasedVideoAd
	{
		static readonly RewardBasedVideoAd s_Instance = new RewardBasedVideoAd();

		public static RewardBasedVideoAd Instance { get { return s_Instance; } }

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		RewardBasedVideoAd()
		{
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			if (OnAdFailedToLoad != null)
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs() { Message = "No fill: ad services are not available." });
		}

		public bool IsLoaded()
		{
			return false;
		}

		public void Show()
		{
		}
	}
}
