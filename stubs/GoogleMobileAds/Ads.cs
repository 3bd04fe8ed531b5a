// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api): only the members that the game's
// ad components call. No ad network is reached: LoadAd makes the ad loaded at once, Show plays it
// through its events at once, and the rewarded video pays its ad unit's reward.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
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
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	// What the two kinds of ad share: loading, and showing from opening to closing.
	public abstract class AdBase
	{
		protected bool loaded, destroyed;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected void Load()
		{
			if (destroyed)
				return;
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Play();
			if (!destroyed)
				OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void Play()
		{
		}
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Load();
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}

	public class RewardBasedVideoAd : AdBase
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

		// What the ad unit pays for a video watched to its end.
		readonly Reward reward = new Reward { Type = "coins", Amount = 500 };

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Load();
		}

		protected override void Play()
		{
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, reward);
		}
	}
}
