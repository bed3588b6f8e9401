// Stand-in for the AndroidAdMobController plugin and the singleton of SA.Common.Pattern that gives it
// Instance: only what src/ calls. A load is answered on the next frame, filled while Instance.fill is on;
// every request and show prints a line.
using System;
using UnityEngine;

namespace SA.Common.Pattern {
	public class Singleton<T> where T : class, new () {
		static T instance;

		public static T Instance {
			get { return instance ?? (instance = new T ()); }
		}

		/// <summary>A new instance, as after a restart.</summary>
		public static void Reset () {
			instance = new T ();
		}
	}
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController> {
	public bool fill = true;
	string unitId;
	bool loaded;
	bool showOnLoad;
	public event Action OnInterstitialLoaded = delegate {};
	public event Action OnInterstitialOpened = delegate {};

	public void SetInterstisialsUnitID (string id) {
		unitId = id;
	}

	public void LoadInterstitialAd () {
		Debug.Log ("AdMob interstitial " + unitId + " requested");
		Time.NextFrame (() => {
			if (!fill) return;
			loaded = true;
			OnInterstitialLoaded ();
			if (showOnLoad) ShowInterstitialAd ();
		});
	}

	/// <summary>Loads, then shows once loaded.</summary>
	public void StartInterstitialAd () {
		showOnLoad = true;
		LoadInterstitialAd ();
	}

	public void ShowInterstitialAd () {
		if (!loaded) return;
		loaded = false;
		showOnLoad = false;
		Debug.Log ("AdMob interstitial " + unitId + " shown");
		OnInterstitialOpened ();
	}
}
