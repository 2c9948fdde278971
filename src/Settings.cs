/*
 * Drives the settings screen. Awake reads the saved sound and music flags, applies them to
 * AudioManager, and shows the matching on/off labels and the login and recording button sprites.
 * Each toggle handler flips its flag, stores it, reapplies the volume and relabels the button.
 * Stored values reach persistent storage through the Save call in GoBackToMenu, before the main
 * menu loads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Settings : MonoBehaviour {
	public GameObject soundOnText;
	public GameObject soundOffText;
	public GameObject musicOnText;
	public GameObject musicOffText;

	public GameObject restoreButton;
	public GameObject recordButton;

	public GameObject gameServiceButton;
	public GameObject gameServiceLogo;

	public Sprite gameCenterLogo;
	public Sprite googlePlayLogo;

	private bool soundOn;
	private bool musicOn;

	void Awake() {
		// get saved settings
		soundOn = EncryptedPlayerPrefs.GetInt("soundOn") == 1;
		musicOn = EncryptedPlayerPrefs.GetInt("musicOn") == 1;

		// Sound is set through a field and music through a method, and both use either full volume
		// or silence.
		AudioManager.soundVolume = (soundOn) ? 1.0f : 0.0f;
		AudioManager.SetMusicVolume((musicOn) ? 1.0f : 0.0f);

		setupSoundButton(soundOn);
		setupMusicButton(musicOn);

		// The restore button is hidden here and the service logo is set to Google Play, whatever
		// the platform.
		restoreButton.SetActive (false);
		gameServiceLogo.GetComponent<Image> ().sprite = googlePlayLogo;

		// The button shows the available action: LOGOUT when signed in, LOGIN otherwise.
		if (Social.localUser.authenticated) {
			gameServiceButton.GetComponent<Button>().image.sprite = Resources.Load<Sprite> ("LOGOUT");
		} else {
			gameServiceButton.GetComponent<Button>().image.sprite = Resources.Load<Sprite> ("LOGIN");
		
		}
		if (GameProperties.recordingEnabled) {
			recordButton.GetComponent<Button>().image.sprite = Resources.Load<Sprite> ("ENABLED");
		} else {
			recordButton.GetComponent<Button>().image.sprite = Resources.Load<Sprite> ("DISABLED");	
		}
	}

	private void setupSoundButton(bool soundOn) {
		soundOnText.SetActive(soundOn);
		soundOffText.SetActive(!soundOn);
	}

	private void setupMusicButton(bool musicOn) {
		musicOnText.SetActive(musicOn);
		musicOffText.SetActive(!musicOn);
	}

	public void GoBackToMenu() {
		// save settings
		EncryptedPlayerPrefs.Save();
		Application.LoadLevel ("mainMenu");
	}

	public void SoundButton() {
		AudioManager.Click();

		soundOn = !soundOn;
		// The new flag is stored as 1 or 0, matching the == 1 test in Awake.
		EncryptedPlayerPrefs.SetInt("soundOn", (soundOn) ? 1 : 0);

		AudioManager.soundVolume = (soundOn) ? 1.0f : 0.0f;
		setupSoundButton(soundOn);

		// Analytics are sent only when turning sound off, with the seconds elapsed since
		// GameProperties.startTimestamp.
		if (!soundOn) {
			Analytics.CustomEvent("turnSoundOffSettings", new Dictionary<string, object>() {
				{"secondsOnGame", Time.time - GameProperties.startTimestamp }
			});
		}
	}

	public void MusicButton() {
		AudioManager.Click();

		musicOn = !musicOn;
		EncryptedPlayerPrefs.SetInt("musicOn", (musicOn) ? 1 : 0);

		AudioManager.SetMusicVolume((musicOn) ? 1.0f : 0.0f);
		setupMusicButton(musicOn);

		if (!musicOn) {
			Analytics.CustomEvent("turnMusicOffSettings", new Dictionary<string, object>() {
				{"secondsOnGame", Time.time - GameProperties.startTimestamp }
			});
		}
	}

	public void RestorePurchases() {
		AudioManager.Click();

		Soomla.Store.SoomlaStore.RestoreTransactions();
	}

	public void EnabledDisableRecording() {

		// The sprite is chosen for the state after the flip: if recording is currently enabled,
		// DISABLED is shown and the flag then becomes false.
		if (GameProperties.recordingEnabled) {
			recordButton.GetComponent<Button>().image.sprite = Resources.Load<Sprite> ("DISABLED");
		} else {
			recordButton.GetComponent<Button>().image.sprite = Resources.Load<Sprite> ("ENABLED");	
		}
		GameProperties.recordingEnabled = !GameProperties.recordingEnabled;
	}

	public void SignInSignOut() {
		if (!Social.localUser.authenticated) {
			// Sign-in is asynchronous. The result and the LOGOUT sprite are applied inside the
			// callback.
			Social.localUser.Authenticate((bool success) => {
				GameProperties.socialAuthenticated = success;
				gameServiceButton.GetComponent<Button>().image.sprite = Resources.Load<Sprite> ("LOGOUT");
			});
		} else {
			((GooglePlayGames.PlayGamesPlatform) Social.Active).SignOut();
			gameServiceButton.GetComponent<Button>().image.sprite = Resources.Load<Sprite> ("LOGIN");
		}
	}
}
