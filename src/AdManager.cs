using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using System;

public class AdManager : MonoBehaviour {

	public static AdManager instance;
	BannerView banner;
	InterstitialAd interstitial;
	public bool adReady = true;
	public string gameId = "YOUR_UNITY_ADS_GAME_ID";
	public string appID = "YOUR_ADCOLONY_APP_ID";
	public string zoneID = "YOUR_ADCOLONY_ZONE_ID";

	public string bannerId = "YOUR_ADMOB_BANNER_UNIT_ID";
	public string interstitialId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	void Awake(){
		instance = this;
		// Kept across scene loads so instance stays usable from every scene.
		DontDestroyOnLoad (instance);
		// Requested in Awake so interstitial is set before any ShowAdmobInterstitial call.
		RequestAdmobInterstitial ();
		
	}

	// Use this for initialization
	void Start () {
		AdColony.Configure ("1.0", appID, new string[] { zoneID });

		if (Advertisement.isSupported) {
			// The false argument turns Unity Ads test mode off.
			Advertisement.Initialize (gameId, false);
		}
	}

	public void ShowBannerAd(){
		RequestAndShowBanner ();
	}

	public void ShowAdmobInterstitial(){
		// When nothing has loaded yet, the call shows nothing.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		// A fresh interstitial is requested after every call, shown or not.
		RequestAdmobInterstitial();
	}

	public void ShowRewardInterstitialAd(){
		bool isAdColonyReady = AdColonyAvailability ();

		// AdColony is tried first, and the Unity Ads rewarded video is the fallback.
		if (isAdColonyReady) {
			ShowAdColony ();
		}else{
			ShowUnityAds ();
		}
	}

	public void DestroyAd(){
		// Stays false until a new banner reports loaded.
		adReady = false;
		banner.Destroy ();
	}

	private void RequestAndShowBanner(){

		// Create a banner at the bottom of the screen.
		banner = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);

		// Called when an ad request has successfully loaded.
		banner.OnAdLoaded += HandleAdLoaded;
		// Called when an ad request failed to load.
		banner.OnAdFailedToLoad += HandleAdFailedToLoad;

		// Load a banner ad.
		banner.LoadAd(createAdRequest());
		// Show is called right after LoadAd without waiting for HandleAdLoaded.
		banner.Show ();
		
	}

	private void RequestAdmobInterstitial()
	{

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd (interstitialId);
		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when the ad is closed.
		interstitial.OnAdClosed += HandleInterstitialClosed;
		// Load the interstitial with the request.
		interstitial.LoadAd(createAdRequest());
	}

	private void ShowAdColony(){
		if (AdColonyAvailability ()) {
			AdColony.ShowVideoAd (zoneID);
			// Five coins are added only when a video was available to show.
			GameManager.instance.coins += 5;
			GeneralUI.instance.UpdateCoinsText ();
		}
	}

	private void ShowUnityAds(){
		if (Advertisement.IsReady ("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo");
			GameManager.instance.coins += 5;
			GeneralUI.instance.UpdateCoinsText ();
		}
	}

	private AdRequest createAdRequest(){

		return new AdRequest.Builder()
			.Build();
	}

	private bool AdColonyAvailability(){

		return AdColony.IsVideoAvailable (zoneID);
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		adReady = true;
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		adReady = false;
	}

	public void HandleAdClosing(object sender, EventArgs args)
	{
		adReady = false;
	}
	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{

	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{

	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{

	}
	#endregion

}
