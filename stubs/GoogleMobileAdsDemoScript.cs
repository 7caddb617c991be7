// Stand-in for the AdMob ads script: an interstitial is only logged.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void ShowInterstitial () {
		Debug.Log ("Ads: interstitial shown");
	}
}
