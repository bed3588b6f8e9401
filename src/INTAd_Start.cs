/*
 * Shows an interstitial at startup and on the back key, trying Audience Network first, then AdMob,
 * then Chartboost. Awake starts a FAN load and an AdMob load and hooks the AdMob events that set
 * IsInterstisialsAdReady. Start waits 1.35 seconds and then calls INTAds_FAN. isLoaded is raised
 * by the FAN load callback and cleared when that ad is shown.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections;
using AudienceNetwork;
using ChartboostSDK;
using SA.Common.Pattern;

public class INTAd_Start : MonoBehaviour {
	#region Variable Declaration
	const string AdMob_ID_INT  = "YOUR_ADMOB_START_INTERSTITIAL_UNIT_ID";

	private AudienceNetwork.InterstitialAd FAN_INT_OBJECT_START;
	/// <summary>
	/// Set only by the current FAN ad's load callback; FAN_INT_START_Show clears it, so one load
	/// yields one show.
	/// </summary>
	private Boolean isLoaded;
	bool IsInterstisialsAdReady = false;

	#endregion


	#region AWAKE
	void Awake () {
		FAN_INT_START_Cache ();
		AndroidAdMobController.Instance.SetInterstisialsUnitID (AdMob_ID_INT);
		AndroidAdMobController.Instance.LoadInterstitialAd ();
		AndroidAdMobController.Instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		AndroidAdMobController.Instance.OnInterstitialOpened += OnInterstisialsOpen;
	}

	void OnDestroy () {
		AndroidAdMobController.Instance.OnInterstitialLoaded -= OnInterstisialsLoaded;
		AndroidAdMobController.Instance.OnInterstitialOpened -= OnInterstisialsOpen;
	}

	void Start () {
		StartCoroutine (INTAds_FAN (1.35f));
	}
	#region Back key control
	void Update () {
		// GetKey is true on every frame the key is held, so INTAds_AdMob runs once per frame for
		// as long as Escape is down.
		if (Input.GetKey (KeyCode.Escape)) {
			INTAds_AdMob();
		}
	}
	#endregion

	#endregion

	#region AdMob
	IEnumerator AdMob_INT_START(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		AdMob_INT_Start ();
	}
	
	void AdMob_INT_Show () {
		AndroidAdMobController.Instance.ShowInterstitialAd ();
		// Requests the next AdMob ad 10 seconds after showing, since the shown one is used up.
		StartCoroutine (CacheAgainINT (10f));
	}
	
	
	IEnumerator CacheAgainINT(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		AndroidAdMobController.Instance.LoadInterstitialAd ();
	}
	
	void AdMob_INT_Start () {
		AndroidAdMobController.Instance.StartInterstitialAd ();
	}
	
	void OnInterstisialsLoaded()
	{
		IsInterstisialsAdReady = true;
	}
	
	void OnInterstisialsOpen()
	{
		IsInterstisialsAdReady = false;
	}
	#endregion

	#region FAN
	IEnumerator FAN_INT_START_CacheDelay(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		FAN_INT_START_Cache ();
	}
	
	public void FAN_INT_START_Cache () {
		// Each call disposes the previous ad object, so its load can't set isLoaded, and builds a new one.
		if (FAN_INT_OBJECT_START) {
			FAN_INT_OBJECT_START.Dispose ();
		}
		FAN_INT_OBJECT_START = new AudienceNetwork.InterstitialAd ("YOUR_FAN_INTERSTITIAL_PLACEMENT_ID");
		FAN_INT_OBJECT_START.Register (this.gameObject);
		
		
		FAN_INT_OBJECT_START.InterstitialAdDidLoad = delegate() {
			isLoaded = true;
		};
		
		FAN_INT_OBJECT_START.LoadAd ();
		
	}
	
	public void FAN_INT_START_Show () {
		if (isLoaded) {
			FAN_INT_OBJECT_START.Show ();
			isLoaded = false;
		}
	}
	#endregion

	#region INT Ad Control
	IEnumerator INTAds_FAN(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		INTAds_FAN ();
	}
	
	void INTAds_FAN () {
		// With no FAN ad loaded yet, a new FAN load is started for later and AdMob's show is
		// called straight away, whether or not its ready flag is set.
		if (isLoaded) {
			FAN_INT_START_Show ();
		} else {
			FAN_INT_START_Cache();
			AdMob_INT_Show();
		}
	}
	void INTAds_AdMob () {
		// A ready AdMob ad is shown; otherwise AdMob reloads and Chartboost TryHotGame, then
		// TrendingGame, is either shown or cached.
		if (IsInterstisialsAdReady == true) {
			AdMob_INT_Show ();
		} else {
			AndroidAdMobController.Instance.LoadInterstitialAd ();
			if (Chartboost.hasInterstitial (CBLocation.TryHotGame) == true) {
				Chartboost.showInterstitial (CBLocation.TryHotGame);
			} else {
				Chartboost.cacheInterstitial (CBLocation.TryHotGame);
				if (Chartboost.hasInterstitial (CBLocation.TrendingGame) == true) {
					Chartboost.showInterstitial(CBLocation.TrendingGame);
				} else {
					Chartboost.cacheInterstitial (CBLocation.TrendingGame);
				}
			}
		}
	}
	#endregion
}
