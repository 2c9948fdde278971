// Stand-in for the UnityAdsHelper script of the Unity Ads package: always ready; a video plays to its end at once.
using System;
using UnityEngine;

public static class UnityAdsHelper {
	public static bool IsReady(string zoneID = null) { return true; }

	public static bool canShow() { return true; }

	public static void ShowAd(string zoneID, Action handleFinished) {
		Debug.Log("Unity Ads video played to the end");
		handleFinished();
	}

	public static void ShowInterstitial() {
		AdBuddizBinding.ShowAd();
	}
}
