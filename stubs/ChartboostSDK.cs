// Stand-in for the Chartboost SDK: only what src/ calls. A cache request is answered on the next frame,
// filled while Chartboost.fill is on; a shown interstitial leaves the cache.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {
	public enum CBLocation { Default, TryHotGame, TrendingGame, HotGamePromos }

	public static class Chartboost {
		public static bool fill = true;
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation> ();

		public static void cacheInterstitial (CBLocation location) {
			Debug.Log ("Chartboost " + location + " requested");
			Time.NextFrame (() => {
				if (fill) cached.Add (location);
			});
		}

		public static bool hasInterstitial (CBLocation location) {
			return cached.Contains (location);
		}

		public static void showInterstitial (CBLocation location) {
			if (cached.Remove (location)) Debug.Log ("Chartboost " + location + " shown");
		}

		/// <summary>An empty cache, filled again.</summary>
		public static void Reset () {
			cached.Clear ();
			fill = true;
		}
	}
}
