/*
 * Game state shared across scenes is kept in static fields. A single persistent instance, on its
 * first Awake, loads the sound, music and recording flags from EncryptedPlayerPrefs, starts the
 * background music and stamps startTimestamp.
 */
using UnityEngine;

public class GameProperties : MonoBehaviour {
    public static int numberOfPlayers = 1;
    public static int retryTimes;
    public static int winStreak;
    public static int leftWins;
    public static int rightWins;
    public static int numberOfHumiliations;
    public static bool soundOn = true;
    public static bool musicOn = true;
    public static bool socialAuthenticated;
    public static bool recordingEnabled;
    public static float startTimestamp;
    public static bool shouldShowAds;
    public static string leaderboardID = "highestWinningStreak";

    private static GameProperties instance;

    void Awake () {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Each flag is read if it is stored. Otherwise its default (sound and music on,
            // recording off) is written, so later reads find a key.
            if(EncryptedPlayerPrefs.HasKey("soundOn")) {
                soundOn = EncryptedPlayerPrefs.GetInt("soundOn") == 1;
            } else {
                EncryptedPlayerPrefs.SetInt("soundOn", soundOn ? 1 : 0);
            }
            if(EncryptedPlayerPrefs.HasKey("musicOn")) {
                musicOn = EncryptedPlayerPrefs.GetInt("musicOn") == 1;
            } else {
                EncryptedPlayerPrefs.SetInt("musicOn", musicOn ? 1 : 0);
            }
            if(EncryptedPlayerPrefs.HasKey("recordingEnabled")) {
                recordingEnabled = EncryptedPlayerPrefs.GetInt("recordingEnabled") == 1;
            } else {
                EncryptedPlayerPrefs.SetInt("recordingEnabled", recordingEnabled ? 1 : 0);
            }
		} else {
			Destroy(this);
            // Returning here keeps a second copy from restarting the music or resetting
            // startTimestamp.
            return;
		}
        AudioManager.soundVolume = soundOn ? 1f : 0f;
        // Set directly because playMusic below applies musicVolume to the source itself.
        AudioManager.musicVolume = musicOn ? 1f : 0f;
        AudioSource source = GetComponent<AudioSource>();
        AudioManager.playMusic(source, source.clip);

        startTimestamp = Time.time;

	}
}
