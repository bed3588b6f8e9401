// Stand-in for the Audience Network SDK: only what src/ calls. A load is answered on the next frame,
// filled while Ad.fill is on; every request, show and dispose prints a line.
using System;
using UnityEngine;

namespace AudienceNetwork {
	public enum AdSize { BANNER_HEIGHT_50, RECTANGLE_HEIGHT_250 }

	public enum AdPosition { CUSTOM, TOP }

	public class Ad {
		public static bool fill = true;
		protected readonly string placementId;

		public Ad (string placementId) {
			this.placementId = placementId;
		}

		/// <summary>Callbacks run on the engine's frames here, so there is nothing to tie to the object.</summary>
		public void Register (GameObject gameObject) {
		}

		public static implicit operator bool (Ad ad) {
			return !ReferenceEquals (ad, null);
		}
	}

	public class AdView : Ad {
		readonly AdSize size;
		bool disposed;
		public Action<string> AdViewDidFailWithError;

		public AdView (string placementId, AdSize size) : base (placementId) {
			this.size = size;
		}

		public void Show (AdPosition position) {
			Log ("shown at " + position);
		}

		public void Show (double y) {
			Log ("shown at y = " + y);
		}

		public void LoadAd () {
			Log ("requested");
			Time.NextFrame (() => {
				if (!fill && AdViewDidFailWithError != null) AdViewDidFailWithError ("no fill");
			});
		}

		public void Dispose () {
			if (!disposed) Log ("disposed");
			disposed = true;
		}

		void Log (string what) {
			Debug.Log ("FAN banner " + placementId + " " + size + " " + what);
		}
	}

	public class InterstitialAd : Ad {
		bool loaded, disposed;
		public Action InterstitialAdDidLoad;

		public InterstitialAd (string placementId) : base (placementId) {
		}

		public void LoadAd () {
			Debug.Log ("FAN interstitial " + placementId + " requested");
			Time.NextFrame (() => {
				if (!fill || disposed) return;
				loaded = true;
				if (InterstitialAdDidLoad != null) InterstitialAdDidLoad ();
			});
		}

		public void Show () {
			if (!loaded) return;
			loaded = false;
			Debug.Log ("FAN interstitial " + placementId + " shown");
		}

		public void Dispose () {
			disposed = true;
			Debug.Log ("FAN interstitial " + placementId + " disposed");
		}
	}
}
