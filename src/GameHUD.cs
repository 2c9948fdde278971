/*
 * In-game HUD handlers for pause toggling, persisted sound and music switches, and buttons that
 * hand off to the GameTime component, ad display and recording share. Awake reads the sound and
 * music settings back from EncryptedPlayerPrefs, pushes them into AudioManager and shows them in
 * paired on/off labels. Turning either setting off also sends an analytics event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class GameHUD : MonoBehaviour {
    public GameObject pausePanel;
    public GameObject soundOnText;
    public GameObject soundOffText;
    public GameObject musicOnText;
    public GameObject musicOffText;
    public GameObject pauseButton;
    public GameObject playButton;
    public GameObject gameManager;
    private bool soundOn;
    private bool musicOn;

    public void Pause() {
        AudioManager.Click();
        // The panel's new active state drives everything below: timeScale 0 freezes time-scaled
        // updates while paused, recording is paused or resumed to match, and the pause and play
        // buttons swap.
        pausePanel.SetActive(!pausePanel.activeSelf);

        Time.timeScale = pausePanel.activeSelf ? 0f : 1f;

        if(pausePanel.activeSelf) {
            GameRecorder.PauseRecording();
        } else {
            GameRecorder.ResumeRecording();
        }

        if(!pausePanel.activeSelf) {
            // Preferences are flushed only when the pause panel closes.
            EncryptedPlayerPrefs.Save();
            pauseButton.SetActive(true);
            playButton.SetActive(false);
        } else {
            pauseButton.SetActive(false);
            playButton.SetActive(true);
        }
    }

    void Awake() {
        soundOn = EncryptedPlayerPrefs.GetInt("soundOn") == 1;
        musicOn = EncryptedPlayerPrefs.GetInt("musicOn") == 1;

        AudioManager.soundVolume = soundOn ? 1f : 0f;
        // Music goes through SetMusicVolume so a track already playing is updated. Sound volume is
        // only stored, for the next playSound.
        AudioManager.SetMusicVolume(musicOn ? 1f : 0f);

        setupSoundButton(soundOn);
        setupMusicButton(musicOn);
    }

    void setupSoundButton(bool soundOn) {
        soundOnText.SetActive(soundOn);
        soundOffText.SetActive(!soundOn);
    }

    void setupMusicButton(bool musicOn) {
        musicOnText.SetActive(musicOn);
        musicOffText.SetActive(!musicOn);
    }

    public void SoundButton() {
        AudioManager.Click();
        soundOn = !soundOn;
        EncryptedPlayerPrefs.SetInt("soundOn", soundOn ? 1 : 0);
        AudioManager.soundVolume = soundOn ? 1f : 0f;
        setupSoundButton(soundOn);
        if(!soundOn) {
            string eventName = "turnSoundOffGame";
            var eventData = new Dictionary<string, object>();
            // This is the time since GameProperties recorded startTimestamp: a start at 12 s and a
            // toggle at 72 s give 60.
            eventData.Add("secondsOnGame", Time.time - GameProperties.startTimestamp);
            Analytics.CustomEvent(eventName, eventData);
        }
    }

    public void MusicButton() {
        AudioManager.Click();
        musicOn = !musicOn;
        EncryptedPlayerPrefs.SetInt("musicOn", musicOn ? 1 : 0);
        AudioManager.SetMusicVolume(musicOn ? 1f : 0f);
        setupMusicButton(musicOn);
        if(!musicOn) {
            string eventName = "turnMusicOffGame";
            var eventData = new Dictionary<string, object>();
            eventData.Add("secondsOnGame", Time.time - GameProperties.startTimestamp);
            Analytics.CustomEvent(eventName, eventData);
        }
    }

    public void GoBackToMenu() {
        AudioManager.Click();
        // timeScale is reset before leaving so the menu does not stay frozen after quitting from
        // pause.
        Time.timeScale = 1f;
        gameManager.GetComponent<GameTime>().goBackToMainMenu();
    }

    public void Rematch() {
        gameManager.GetComponent<GameTime>().Rematch();
    }

    public void WatchAd() {
        UnityAdsHelper.ShowAd(null, RewardUserAndUpdateCooldownTime);
    }

    /// <summary>
    /// Passed to UnityAdsHelper.ShowAd as a callback, and forwards to GameTime's retry handler.
    /// </summary>
    void RewardUserAndUpdateCooldownTime() {
        gameManager.GetComponent<GameTime>().RetryVideoWatchedTillTheEnd();
        Debug.Log("Granting the user a reward...");
    }

    public void ShowSharingDialog() {
        GameRecorder.ShowSharingDialog();
    }
}
