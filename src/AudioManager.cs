/*
 * Audio state lives in static fields, so any script can play music or sounds and change volume
 * without a reference. One persistent instance survives scene loads and supplies the click sound.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    private static AudioManager instance;

    public static float soundVolume = 1f;
    public static float musicVolume = 1f;
    public AudioSource clickObj;
    public static AudioSource musicPlaying;

    void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(this);
		}
    }

    /// <summary>
    /// Stores the new volume and also applies it to the last source given to playMusic, so muting
    /// affects music that is already playing.
    /// </summary>
    public static void SetMusicVolume(float volume) {
        AudioManager.musicVolume = volume;
        if(AudioManager.musicPlaying != null) {
            AudioManager.musicPlaying.volume = AudioManager.musicVolume;
        }
    }

    /// <summary>
    /// A null source or clip is ignored. Otherwise this source becomes the one that SetMusicVolume
    /// later adjusts.
    /// </summary>
    public static void playMusic(AudioSource source, AudioClip clip) {
        if(source != null && clip != null) {
            AudioManager.musicPlaying = source;
            source.clip = clip;
            source.volume = AudioManager.musicVolume;
            source.Play();
        }
    }

    public static void playSound(AudioSource source, AudioClip clip) {
        if(source != null && clip != null) {
            source.clip = clip;
            // Every sound plays at the sound volume, so a source muted before plays again once sound
            // is back on.
            source.volume = AudioManager.soundVolume;
            source.Play();
        }
    }

    public static void Click() {
        if (instance != null && instance.clickObj != null) {
            playSound(instance.clickObj, instance.clickObj.clip);
        }
    }
}
