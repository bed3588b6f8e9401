// One test a job, then the branches the jobs rest on: src/'s scripts on objects
// as a scene holds them, driven by the stand-in clock, read through the lines the stand-ins print.
using System;
using System.IO;
using System.Linq;
using AudienceNetwork;
using ChartboostSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Jobs {
	const string Banner = "FAN banner YOUR_FAN_BANNER_PLACEMENT_ID BANNER_HEIGHT_50 ";
	const string Rectangle = "FAN banner YOUR_FAN_RECTANGLE_PLACEMENT_ID RECTANGLE_HEIGHT_250 ";
	const string StartAdMob = "AdMob interstitial YOUR_ADMOB_START_INTERSTITIAL_UNIT_ID ";
	const string MenuAdMob = "AdMob interstitial YOUR_ADMOB_MENU_INTERSTITIAL_UNIT_ID ";
	const string FanInterstitial = "FAN interstitial YOUR_FAN_INTERSTITIAL_PLACEMENT_ID ";
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for each test, so these resets give each test an empty scene at
	/// time 0, an empty Chartboost cache and a new AdMob controller, all with fill on.
	/// </summary>
	public Jobs () {
		Time.Reset ();
		Chartboost.Reset ();
		AndroidAdMobController.Reset ();
		Ad.fill = true;
		Console.SetOut (output);
	}

	/// <summary>The printed lines since the last Clear, without their times.</summary>
	string[] Lines () {
		// Debug.Log pads the time to six characters and adds a space, so dropping seven characters
		// turns "  1.50 FAN banner ..." into "FAN banner ...".
		return output.ToString ().Split ('\n', StringSplitOptions.RemoveEmptyEntries).Select (line => line.Substring (7)).ToArray ();
	}

	float[] Times (string text) {
		// Gives, in print order, the time of each line containing text, read from its first six
		// characters; "  1.50 ..." gives 1.5.
		return output.ToString ().Split ('\n').Where (line => line.Contains (text)).Select (line => float.Parse (line.Substring (0, 6))).ToArray ();
	}

	void Clear () {
		output.GetStringBuilder ().Clear ();
	}

	/// <summary>
	/// Builds Canvas/AdsCB and its three buttons before adding INTAd_Menu, as the example's menu
	/// scene does.
	/// </summary>
	GameObject Menu () {
		var adsCB = new GameObject ("AdsCB");
		adsCB.transform.SetParent (new GameObject ("Canvas").transform);
		foreach (var name in new[] { "TryHotGame_M", "HotGamePromos_L", "TrendingGame_R" })
			new GameObject (name).transform.SetParent (adsCB.transform);
		var menu = new GameObject ("Menu");
		menu.AddComponent<INTAd_Menu> ();
		return menu;
	}

	#region Rotating top banner
	[Fact]
	public void BannerRotates () {
		new GameObject ("Ads").AddComponent<BannerAd> ();
		// 500 seconds is 25000 frames, enough for 17 shows.
		Time.Run (500);
		var shown = Times (Banner + "shown at TOP");
		var disposed = Times (Banner + "disposed");
		Assert.Equal (shown, Times (Banner + "requested"));
		Assert.Equal (1.5f, shown[0]);
		for (int i = 0; i < 16; i++) {
			// The expected time on screen runs from 15 to 29 seconds and back to 15 at i = 15. For
			// i = 3 it is 18, so the gap must lie between 17.97 and 22.03.
			float fanTimer = 15 + i % 15;
			Assert.InRange (disposed[i] - shown[i], fanTimer - 0.03f, fanTimer + 4.03f);
			Assert.InRange (shown[i + 1] - disposed[i], 1.97f, 4.03f);
		}
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void BannerEndsWithItsObject (bool destroy) {
		var ads = new GameObject ("Ads");
		ads.AddComponent<BannerAd> ().Banners_Hide ();
		Time.Run (2);
		// Both endings send OnDisable, and SetActive (false) also drops the object's coroutines.
		if (destroy) GameObject.Destroy (ads); else ads.SetActive (false);
		Time.Run (60);
		// AdView.Dispose prints only on its first call, so one disposed line is expected even if
		// Banners_Hide and the object's end both dispose the same banner.
		Assert.Equal (new[] { Banner + "shown at TOP", Banner + "requested", Banner + "disposed" }, Lines ());
	}

	[Fact]
	public void Banners_HideDisposesTheCurrentBanner () {
		var banner = new GameObject ("Ads").AddComponent<BannerAd> ();
		Time.Run (2);
		banner.Banners_Hide ();
		// 2f is the time after 100 frames, so the banner is expected to go within the Banners_Hide
		// call itself.
		Assert.Equal (new[] { 2f }, Times ("disposed"));
	}
	#endregion

	#region Rectangle ad
	[Fact]
	public void RectanglesFollowTheirObjects () {
		RectangleFollowsItsObject<RectangleAd> ();
		RectangleFollowsItsObject<RectangleAdGame> ();
	}

	/// <summary>
	/// No frame runs here, so every line comes from the messages that AddComponent and SetActive
	/// send: a show and a request on each enable, and a dispose on each disable.
	/// </summary>
	void RectangleFollowsItsObject<T> () where T : MonoBehaviour, new () {
		Clear ();
		var rectangle = new GameObject ("Rectangle");
		rectangle.AddComponent<T> ();
		rectangle.SetActive (false);
		rectangle.SetActive (true);
		rectangle.SetActive (false);
		var shown = new[] { Rectangle + "shown at y = 100", Rectangle + "requested" };
		Assert.Equal (shown.Append (Rectangle + "disposed").Concat (shown).Append (Rectangle + "disposed"), Lines ());
	}
	#endregion

	#region Startup interstitial
	[Fact]
	public void StartShowsAudienceNetwork () {
		var start = new GameObject ("Ads").AddComponent<INTAd_Start> ();
		// Both requests are expected from AddComponent alone, at time 0, before any frame runs.
		Assert.Equal (new[] { FanInterstitial + "requested", StartAdMob + "requested" }, Lines ());
		Time.Run (1.36f);
		Assert.Equal (2, Lines ().Length);
		// The 69th frame, at 1.38 s, is where the no-fill test sees AdMob shown; here the test
		// shows the Audience Network ad itself instead.
		Time.Run (0.02f);
		start.FAN_INT_START_Show ();
		Time.Run (15);
		Assert.Equal (new[] { FanInterstitial + "requested", StartAdMob + "requested", FanInterstitial + "shown" }, Lines ());
	}

	[Fact]
	public void WithoutAudienceNetworkAdMobShows () {
		Ad.fill = false;
		new GameObject ("Ads").AddComponent<INTAd_Start> ();
		Time.Run (12);
		Assert.Equal (new[] { 1.38f }, Times (StartAdMob + "shown"));
		Assert.Equal (new[] { 0f, 1.38f }, Times (FanInterstitial + "requested"));
		Assert.Equal (new[] { 1.38f }, Times (FanInterstitial + "disposed"));
		// AdMob's next request is expected 10 s after its show: 11.38 − 1.38.
		Assert.Equal (new[] { 0f, 11.38f }, Times (StartAdMob + "requested"));
	}
	#endregion

	#region Back key
	[Fact]
	public void BackKeyShowsAdMobOnceThenChartboost () {
		new GameObject ("Ads").AddComponent<INTAd_Start> ();
		Chartboost.cacheInterstitial (CBLocation.TryHotGame);
		Time.Run (0.5f);
		Clear ();
		// Two frames of Escape are expected to give AdMob on the first and Chartboost on the
		// second. The reloaded AdMob ad is answered at the start of the second frame, before
		// Update runs.
		Input.Hold (KeyCode.Escape, 2);
		Time.Run (0.04f);
		Assert.Equal (new[] { StartAdMob + "shown", StartAdMob + "requested", "Chartboost TryHotGame shown" }, Lines ());
	}

	[Theory]
	[InlineData (new[] { CBLocation.TryHotGame, CBLocation.TrendingGame }, new[] { "Chartboost TryHotGame shown" })]
	[InlineData (new[] { CBLocation.TrendingGame }, new[] { "Chartboost TryHotGame requested", "Chartboost TrendingGame shown" })]
	[InlineData (new CBLocation[0], new[] { "Chartboost TryHotGame requested", "Chartboost TrendingGame requested" })]
	public void BackKeyWithoutAdMobGoesToChartboost (CBLocation[] cached, string[] expected) {
		AndroidAdMobController.Instance.fill = false;
		new GameObject ("Ads").AddComponent<INTAd_Start> ();
		foreach (var location in cached)
			Chartboost.cacheInterstitial (location);
		Time.Run (0.5f);
		Clear ();
		Input.Hold (KeyCode.Escape, 1);
		Time.Run (0.02f);
		Assert.Equal (expected.Prepend (StartAdMob + "requested"), Lines ());
	}
	#endregion

	#region Menu interstitial, promo buttons and fallback
	[Fact]
	public void MenuCachesChartboostAndShowsAdMob () {
		Menu ();
		Time.Run (1);
		Assert.Equal (new[] {
			"Chartboost TryHotGame requested", "Chartboost TrendingGame requested", "Chartboost HotGamePromos requested",
			"Chartboost Default requested", MenuAdMob + "requested", MenuAdMob + "shown" }, Lines ());
	}

	[Fact]
	public void PromoButtonsFollowTheCache () {
		Menu ();
		var buttons = GameObject.Find ("Canvas").transform.Find ("AdsCB");
		// Transform.Find reaches inactive children, which GameObject.Find skips, so buttons can be
		// read while hidden.
		Func<string[]> active = () => new[] { "TryHotGame_M", "HotGamePromos_L", "TrendingGame_R" }.Where (name => buttons.Find (name).gameObject.activeSelf).ToArray ();
		Time.Run (0.02f);
		Assert.Equal (3, active ().Length);
		// The show empties that cache entry at once. The next frame is expected to hide its button
		// and request it again. The answer arrives before the following frame's Update, which
		// should show all three buttons again.
		Chartboost.showInterstitial (CBLocation.HotGamePromos);
		Clear ();
		Time.Run (0.02f);
		Assert.Equal (new[] { "TryHotGame_M", "TrendingGame_R" }, active ());
		Assert.Equal (new[] { "Chartboost HotGamePromos requested" }, Lines ());
		Time.Run (0.02f);
		Assert.Equal (3, active ().Length);
	}

	[Fact]
	public void MenuFallback () {
		var menu = Menu ();
		Time.Run (0.02f);
		Clear ();
		// One frame in, Start's AdMob request is still unanswered, so Chartboost TryHotGame is the
		// expected fallback.
		menu.SendMessage ("INTAds_AdMob");
		Assert.Equal (new[] { MenuAdMob + "requested", "Chartboost TryHotGame shown" }, Lines ());
		Time.Run (0.02f);
		Clear ();
		// A frame later, the call is expected to make a fresh AdMob request that is shown on the
		// next frame.
		menu.SendMessage ("INTAds_AdMob");
		Time.Run (0.02f);
		Assert.Equal (new[] { MenuAdMob + "requested", MenuAdMob + "shown" }, Lines ());
	}
	#endregion
}
