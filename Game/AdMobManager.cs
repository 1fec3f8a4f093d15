/*
 * Wraps Google Mobile Ads for the game. One instance, reachable through the static adm field,
 * loads an interstitial and a rewarded video at start. It builds a bottom banner only when
 * RequestBanner is called. Show requests start coroutines that poll once per frame until the ad
 * has loaded, so callers can ask to show before loading finishes. When an interstitial closes, it
 * is destroyed and a new one is requested into the same field, so one stays ready for the next
 * show.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour {
	public static AdMobManager adm = null;

	private InterstitialAd interstitial;
	private BannerView  bannerView;
	private RewardBasedVideoAd rewardBasedVideo;
	public static bool playedOnce;

		void Awake () {
			// Only the first instance to wake is stored; any later AdMobManager component leaves
			// adm pointing at that first one.
			if (adm == null) {
				adm = GetComponent<AdMobManager> ();
			}
		}
	  
		// Use this for initialization
    	void Start () {
		RequestInterstitial ();
		RequestRewardBasedVideo ();
    }


		public void RequestBanner(){
		print ("Requesting Banner AD");
		string adUnitId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";
	   	bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().AddTestDevice (AdRequest.TestDeviceSimulator).AddTestDevice("TEST_DEVICE_ID_1").Build();
		bannerView.LoadAd (request);
	}

		public void HideBanner(){
			print ("Hiding Banner AD ");
			bannerView.Hide ();
		}

		private void RequestInterstitial(){
 		string adUnitId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd (adUnitId);
		AdRequest request = new AdRequest.Builder ().AddTestDevice (AdRequest.TestDeviceSimulator).AddTestDevice ("TEST_DEVICE_ID_2").Build ();
		interstitial.LoadAd (request);
		Debug.Log ("Interstitial Ad Request Loaded with adUnitID: " + adUnitId );
	}
		public void ShowInterstitialAd(){
		StartCoroutine (ShowInterstitialAdWhenReady ());
	}
		/// <summary>
		/// Waits each frame until an interstitial object exists and has loaded, then shows it. It is
		/// destroyed once the ad is closed, and the next one requested.
		/// </summary>
		private IEnumerator ShowInterstitialAdWhenReady(){
		while (interstitial == null || !interstitial.IsLoaded ()) {
			yield return null;
		}
			Debug.Log ("Showing Interstitial Ad");
			interstitial.Show ();
	   		// The close handler is attached to the ad just shown; because the handler replaces the
	   		// field with a new object, each handler sits on a separate instance.
	   		interstitial.OnAdClosed += HandleOnAdClosed;

	}

		public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
		Debug.Log ("Ad Closed Button Clicked");
		interstitial.Destroy ();
		RequestInterstitial ();
	}


		private void RequestRewardBasedVideo()
		{
			string adUnitId = string.Empty;
			
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			 
			
			AdRequest request = new AdRequest.Builder()
				.Build ();

			rewardBasedVideo.LoadAd (request, adUnitId);
			
	
		}
		public void ShowRewardedAd(){
			Debug.Log ("Rewarded Ad called");
			StartCoroutine (ShowRewardedAdsWhenReady ());
		}

		private IEnumerator ShowRewardedAdsWhenReady(){
			// The null loop runs first, so IsLoaded is never called on a missing object.
			while (rewardBasedVideo == null) {
				yield return null;
			}
			while (!rewardBasedVideo.IsLoaded ()) {
				yield return null;
			}
			Debug.Log ("Showing Rewarded Ad");
			rewardBasedVideo.Show ();


		}
}
