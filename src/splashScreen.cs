/*
 * Splash screen: plays its audio, sets the AdBuddiz keys and caches ads, activates Google Play
 * Games, and stores the sign-in result in GameProperties. Update loads nextSceneName after
 * duration seconds.
 */
using UnityEngine;
using GooglePlayGames;

public class splashScreen : MonoBehaviour {

	public string nextSceneName;
	public string AdBuddizIOSID = "YOUR_ADBUDDIZ_IOS_PUBLISHER_KEY";
	public string AdBuddizAndroidID = "YOUR_ADBUDDIZ_ANDROID_PUBLISHER_KEY";
	public int duration = 3;
	private float timeStamp ;
	
	void Start() {
		timeStamp = Time.time;
		GetComponent<AudioSource>().Play();

		AdBuddizBinding.SetAndroidPublisherKey (AdBuddizAndroidID);
		AdBuddizBinding.SetIOSPublisherKey (AdBuddizIOSID);
		AdBuddizBinding.CacheAds ();

		// google play games activation
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate((bool success) => {
			GameProperties.socialAuthenticated = success;
		});
	}

	void Update() {
		float currentTime = Time.time;
		
		// Example: starting at t=0.5 with duration 3, the next scene loads on the first frame
		// after t=3.5.
		if (currentTime - timeStamp > duration) {
			Application.LoadLevel (nextSceneName);
		}
	}
}
