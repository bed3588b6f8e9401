/*
 * Keeps an Audience Network banner cycling at the top of the screen: it is built and shown, left
 * up for a while, disposed, then rebuilt after a random 2 to 4 seconds. Awake starts BannerAd_FAN,
 * and it and BannerAdSwitch_ToFAN then start each other in turn, so one loop keeps running.
 * OnDisable and OnDestroy dispose the current banner.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using AudienceNetwork;
using SA.Common.Pattern;

public class BannerAd : MonoBehaviour {
	private float FanTimer = 15f;
	private AdView adViewBanner;
	AdPosition currentAdViewPosition;
	float FanRandom;
	float SwitchRandom;
	private System.Random RandomNO;

#region Awake
	void Awake () {
		StartCoroutine (BannerAd_FAN (1.5f));
	}
#endregion
	
#region FAN

	private void FAN_Banner_Show() {
		adViewBanner = new AdView("YOUR_FAN_BANNER_PLACEMENT_ID", AdSize.BANNER_HEIGHT_50);
		adViewBanner.Register(this.gameObject);
		
		currentAdViewPosition = AdPosition.CUSTOM;
		adViewBanner.Show(AdPosition.TOP);
		adViewBanner.LoadAd();
		adViewBanner.AdViewDidFailWithError = delegate(string error) {
        };
	}


	private void FAN_Banner_Hide() {
		if (adViewBanner) {
			adViewBanner.Dispose();
		}
	}
#endregion

	IEnumerator BannerAd_FAN(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		// FanTimer only reaches 15 to 29 here, rising by one per cycle, so this check always
		// passes; with FanTimer 15 and FanRandom 3 the banner stays up 18 seconds.
		if (FanTimer < 31) {
			RandomNO = new System.Random();
			FanRandom = RandomNO.Next(0,5);
			FAN_Banner_Show ();
			StartCoroutine (BannerAdSwitch_ToFAN (FanTimer + FanRandom));
		}
		FanTimer ++;
		if (FanTimer == 30) {
		FanTimer = 15;
		}
	}
	
	
	IEnumerator BannerAdSwitch_ToFAN(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Banners_Hide ();
		RandomNO = new System.Random();
		SwitchRandom = RandomNO.Next(2,5);
		StartCoroutine (BannerAd_FAN (SwitchRandom));
	}
	
	
	public void Banners_Hide() {
		FAN_Banner_Hide ();
	}
	
#region Event Handler

    void OnDestroy() {
		FAN_Banner_Hide ();
	}

	
	void OnDisable() {
		FAN_Banner_Hide ();
	}	
#endregion
}
