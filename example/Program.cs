// Plays Unity's part: builds the three scenes as objects holding the real scripts and runs the stand-in clock.
using System;
using UnityEngine;

// Runs the start, menu and game scenes in turn on the simulated clock. Each scene's objects are
// built, driven for a few seconds, then destroyed, so their OnDisable and OnDestroy messages run
// before the next scene is built.
Console.WriteLine ("Start scene");
var start = new GameObject ("Ads");
start.AddComponent<INTAd_Start> ();
start.AddComponent<BannerAd> ();
Time.Run (2);
// Escape stays held for the next four frames, through frame 104, because the two-second run before
// it took 100 frames.
Input.Hold (KeyCode.Escape, 4);
Time.Run (43);
GameObject.Destroy (start);

Console.WriteLine ("Menu scene");
var canvas = new GameObject ("Canvas");
var adsCB = new GameObject ("AdsCB");
adsCB.transform.SetParent (canvas.transform);
// The buttons exist before INTAd_Menu is added, so its Awake, OnEnable and Start already find them
// in place.
foreach (var name in new[] { "TryHotGame_M", "HotGamePromos_L", "TrendingGame_R" })
	new GameObject (name).transform.SetParent (adsCB.transform);
var menu = new GameObject ("Menu");
menu.AddComponent<INTAd_Menu> ();
var rectangle = new GameObject ("Rectangle");
rectangle.AddComponent<RectangleAd> ();
Time.Run (3);
menu.SendMessage ("INTAds_AdMob");
Time.Run (1);
// Deactivating and reactivating sends OnDisable and then OnEnable to RectangleAd.
rectangle.SetActive (false);
Time.Run (1);
rectangle.SetActive (true);
Time.Run (1);
foreach (var obj in new[] { canvas, menu, rectangle })
	GameObject.Destroy (obj);

Console.WriteLine ("Game scene");
var game = new GameObject ("Game");
game.AddComponent<RectangleAdGame> ();
Time.Run (1);
GameObject.Destroy (game);
