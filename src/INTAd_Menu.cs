/*
 * Drives menu interstitials from AdMob, through AndroidAdMobController, with Chartboost as the
 * fallback. Awake sets the unit ID and hooks the loaded and opened events that raise and clear
 * IsInterstisialsAdReady. It also pre-caches four Chartboost locations and starts an AdMob
 * interstitial, and OnDestroy unhooks the events. INTAds_AdMob uses AdMob when the flag says an ad
 * is ready and otherwise tries Chartboost. FixedUpdate shows or hides three Chartboost buttons
 * under Canvas/AdsCB according to whether their location has an ad cached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class INTAd_Menu : MonoBehaviour {
	#region Variable Declaration

	const string AdMob_ID_INT   = "YOUR_ADMOB_MENU_INTERSTITIAL_UNIT_ID";
	/// <summary>
	/// Tracks AdMob state only through the events hooked in Awake: true after a load, false once an
	/// ad opens.
	/// </summary>
	bool IsInterstisialsAdReady = false;
	#endregion
	#region AWAKE
	void Awake () {
		AndroidAdMobController.Instance.SetInterstisialsUnitID (AdMob_ID_INT);
		AndroidAdMobController.Instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		AndroidAdMobController.Instance.OnInterstitialOpened += OnInterstisialsOpen;
		ChartboostCacheAds ();
		AdMob_INT_Start ();
	}

	void OnDestroy () {
		AndroidAdMobController.Instance.OnInterstitialLoaded -= OnInterstisialsLoaded;
		AndroidAdMobController.Instance.OnInterstitialOpened -= OnInterstisialsOpen;
	}
	#endregion

	#region AdMob
	IEnumerator AdMob_INT_START(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		AdMob_INT_Start ();
	}
	
	void AdMob_INT_Start () {
		AndroidAdMobController.Instance.StartInterstitialAd ();
	}

	IEnumerator AdMob_INT_Show(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		AdMob_INT_Show ();
	}
	
	void AdMob_INT_Show () {
		AndroidAdMobController.Instance.ShowInterstitialAd ();
		// The shown ad is used up, so another is requested 5 seconds later to be ready for the
		// next show.
		StartCoroutine (CacheAgainINT (5f));
	}
	
	
	IEnumerator CacheAgainINT(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		AndroidAdMobController.Instance.LoadInterstitialAd ();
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

	#region Chartboost
	void ChartboostCacheAds() {
		Chartboost.cacheInterstitial(CBLocation.TryHotGame);
		Chartboost.cacheInterstitial(CBLocation.TrendingGame);
		Chartboost.cacheInterstitial(CBLocation.HotGamePromos);
		Chartboost.cacheInterstitial(CBLocation.Default);
	}
	#endregion

	#region INT Ad Control
	
	IEnumerator INTAds_AdMob(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		INTAds_AdMob ();
	}

	void INTAds_AdMob () {
		// When no AdMob ad is ready, one is requested for next time and Chartboost is tried in
		// order, TryHotGame then TrendingGame; each location found empty is cached instead of
		// shown, so at most one ad appears per call.
		if (IsInterstisialsAdReady == true) {
			AdMob_INT_Start ();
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
	/// <summary>
	/// Runs every physics step and needs an active object named Canvas with these AdsCB children,
	/// since Find returns null otherwise and the SetActive call throws; an empty location is
	/// re-cached on every step until it fills.
	/// </summary>
	void FixedUpdate () {
		if (Chartboost.hasInterstitial (CBLocation.TryHotGame) == true) {
			GameObject.Find ("Canvas").transform.Find ("AdsCB/TryHotGame_M").gameObject.SetActive (true);
		} else {
			GameObject.Find ("Canvas").transform.Find ("AdsCB/TryHotGame_M").gameObject.SetActive (false);
			Chartboost.cacheInterstitial (CBLocation.TryHotGame);
		}
		
		if (Chartboost.hasInterstitial (CBLocation.HotGamePromos) == true) {
			GameObject.Find ("Canvas").transform.Find ("AdsCB/HotGamePromos_L").gameObject.SetActive (true);
		} else {
			GameObject.Find ("Canvas").transform.Find ("AdsCB/HotGamePromos_L").gameObject.SetActive (false);
			Chartboost.cacheInterstitial (CBLocation.HotGamePromos);
		}
		
		if (Chartboost.hasInterstitial (CBLocation.TrendingGame) == true) {
			GameObject.Find ("Canvas").transform.Find ("AdsCB/TrendingGame_R").gameObject.SetActive (true);
		} else {
			GameObject.Find ("Canvas").transform.Find ("AdsCB/TrendingGame_R").gameObject.SetActive (false);
			Chartboost.cacheInterstitial (CBLocation.TrendingGame);
		}
	}
}
