// Stand-in for the Google Mobile Ads SDK (AdMob). No ad service is reached: an ad loads on the
// engine stand-in's next frame, as a real one reports later, and a loaded ad that is shown plays
// to its end and writes one line naming it.
using System;
using UnityEngine;

#pragma warning disable 67

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
	}

	/// <summary>
	/// What the three kinds of ad share: the loaded state and the events that touch listens to.
	/// </summary>
	public abstract class Ad
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool loaded;
		protected bool destroyed;

		public bool IsLoaded() => loaded;

		protected void Load() => Engine.NextFrame(() =>
		{
			if (destroyed)
				return;
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		});

		/// <summary>
		/// A shown ad is used up until the next load: opening, what the player watches, closing.
		/// </summary>
		protected void Show(string kind, Action watched)
		{
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine("ad: " + kind + " shown");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			watched?.Invoke();
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad
	{
		/// <summary>
		/// Whether the banner shows: from its load on, until Hide.
		/// </summary>
		public bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Load();
			shown = true;
		}

		public void Show() => shown = true;
		public void Hide() => shown = false;
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request) => Load();
		public void Show() => Show("interstitial", null);

		/// <summary>
		/// Releases the ad: a load still on its way no longer arrives.
		/// </summary>
		public void Destroy() => destroyed = true;
	}

	public class RewardBasedVideoAd : Ad
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) => Load();

		/// <summary>
		/// The player watches the video to its end and earns the reward.
		/// </summary>
		public void Show() => Show("rewarded video", () =>
		{
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward());
		});
	}
}
