// Stands in for the Google Mobile Ads plug-in (GoogleMobileAds.Api) and Unity Ads
// (UnityEngine.Advertisements); no ad network is reached. An AdMob load succeeds at once unless
// AdRequest.no_fill is set; a Unity Ads video is ready unless Advertisement.ready is cleared, and
// showing one reports Finished. What is shown goes to the log.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }
	public enum AdPosition { Bottom }
	public enum Gender { Male }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public static bool no_fill;

		/// <summary>
		/// Every builder call ignores its argument, and the built request carries none of them.
		/// </summary>
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public Builder AddKeyword(string keyword) => this;
			public Builder SetGender(Gender gender) => this;
			public Builder SetBirthday(DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment(bool tag) => this;
			public Builder AddExtra(string key, string value) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class Ad
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		protected readonly string unit;
		protected bool loaded;

		protected Ad(string unit) => this.unit = unit;

		public void LoadAd(AdRequest request)
		{
			Debug.Log("AdMob request " + unit);
			loaded = !AdRequest.no_fill;
			if (loaded)
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		protected void opened() => OnAdOpening?.Invoke(this, EventArgs.Empty);
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }
		public void Show() => Debug.Log("AdMob banner shown " + unit);
		public void Hide() => Debug.Log("AdMob banner hidden " + unit);
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base(adUnitId) { }
		public bool IsLoaded() => loaded;
		public void Destroy() => Debug.Log("AdMob interstitial destroyed " + unit);

		/// <summary>
		/// Only OnAdOpening is raised here; OnAdClosed, which the plug-in raises when the user
		/// dismisses the ad, never comes.
		/// </summary>
		public void Show()
		{
			Debug.Log("AdMob interstitial shown " + unit);
			loaded = false;
			opened();
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static bool IsReady(string placementId = null) => ready;

		public static void Show(string placementId = null, ShowOptions options = null)
		{
			Debug.Log("Unity Ads video shown " + (placementId ?? "(default placement)"));
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
