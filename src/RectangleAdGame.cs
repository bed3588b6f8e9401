/*
 * Behaves the same as RectangleAd and uses the same placement. OnEnable creates, registers, shows
 * and loads a fresh 250-high AdView, ignoring load errors. OnDisable disposes it, so each enable
 * starts anew.
 */
using UnityEngine;
using AudienceNetwork;
public class RectangleAdGame : MonoBehaviour {
	private AdView RectangleAdObj;
	private AdPosition currentAdViewPosition;
	void OnDisable () {
		FAN_RectangleAd_Hide ();
	}
	
	void OnEnable () {
		FAN_RectangleAd_Show ();
	}
	private void FAN_RectangleAd_Show() {
		RectangleAdObj = new AdView("YOUR_FAN_RECTANGLE_PLACEMENT_ID", AdSize.RECTANGLE_HEIGHT_250);
		RectangleAdObj.Register(this.gameObject);
		
		currentAdViewPosition = AdPosition.CUSTOM;
		RectangleAdObj.Show (100);
		RectangleAdObj.LoadAd();
		RectangleAdObj.AdViewDidFailWithError = delegate(string error) {
		};
	}
	
	
	private void FAN_RectangleAd_Hide() {
		if (RectangleAdObj) {
			RectangleAdObj.Dispose();
		}
	}
}
