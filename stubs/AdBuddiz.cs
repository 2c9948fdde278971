// Stand-in for the AdBuddiz ad SDK: keeps its keys, caches and shows an interstitial, reports through AdBuddizManager.
using System;
using UnityEngine;

public static class AdBuddizBinding {
	public static string androidPublisherKey;
	public static string iosPublisherKey;

	public static void SetAndroidPublisherKey(string key) {
		androidPublisherKey = key;
		Debug.Log("AdBuddiz Android key set: " + key);
	}

	public static void SetIOSPublisherKey(string key) {
		iosPublisherKey = key;
		Debug.Log("AdBuddiz iOS key set: " + key);
	}

	public static void CacheAds() {
		Debug.Log("AdBuddiz ads cached");
		AdBuddizManager.didCacheAd?.Invoke();
	}

	/// <summary>Shows the interstitial; it is closed at once.</summary>
	public static void ShowAd() {
		Debug.Log("AdBuddiz interstitial shown and closed");
		AdBuddizManager.didShowAd?.Invoke();
		AdBuddizManager.didHideAd?.Invoke();
	}
}

public static class AdBuddizManager {
	public static Action<string> didFailToShowAd;
	public static Action didCacheAd;
	public static Action didShowAd;
	public static Action didClick;
	public static Action didHideAd;
}
