// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banner, interstitial and rewarded video ads that
// print what they load, show, hide and destroy. Nothing closes an interstitial in a console.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		string name;
		AdSize(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";
		public List<string> TestDevices { get; private set; }

		AdRequest(List<string> testDevices) { TestDevices = testDevices; }

		public override string ToString() { return "test devices [" + string.Join(", ", TestDevices) + "]"; }

		public class Builder
		{
			List<string> testDevices = new List<string>();
			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}
			public AdRequest Build() { return new AdRequest(new List<string>(testDevices)); }
		}
	}

	public class BannerView
	{
		string adUnitId;
		AdSize size;
		AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Ads: banner " + adUnitId + " loaded and shown, " + size + " at " + position + ", " + request);
		}

		public void Hide() { Debug.Log("Ads: banner " + adUnitId + " hidden"); }
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			// Loading succeeds at once here, so IsLoaded is true right after LoadAd. In the SDK
			// the ad arrives asynchronously and can fail.
			loaded = true;
			Debug.Log("Ads: interstitial " + adUnitId + " loaded, " + request);
		}
		public bool IsLoaded() { return loaded; }
		public void Show() { Debug.Log("Ads: interstitial " + adUnitId + " shown"); }
		public void Destroy()
		{
			loaded = false;
			Debug.Log("Ads: interstitial " + adUnitId + " destroyed");
		}
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		bool loaded;
		string adUnitId;

		RewardBasedVideoAd() { }

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			// As with the interstitial, the video counts as loaded immediately. The SDK loads it
			// asynchronously, and the load may fail.
			loaded = true;
			Debug.Log("Ads: rewarded video '" + adUnitId + "' loaded, " + request);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			loaded = false;
			Debug.Log("Ads: rewarded video '" + adUnitId + "' shown");
		}
	}
}
