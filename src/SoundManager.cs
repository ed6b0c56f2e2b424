/*
 * Central audio player that persists across scenes and is reached through a lazily found static
 * Instance. Start loads the saved flags from PlayerPrefs and mutes every child AudioSource when
 * sound is off. Each Play_ method plays only if its source, and usually its clip, is assigned and
 * its flag is 1. The flags are static, so they hold for the session whichever instance reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource buttonClick, idleSound, kissSound, dressUpButtonClick, makeUpButtonClick;
    public List<AudioSource> phrases;
    public AudioSource ActionCompletedSound;
    public List<AudioSource> shouts;

    public AudioSource cameraChangeButtonClick, cameraShot;

    public AudioSource ActionCompletedSound2;

    public AudioSource coinsSound, failSound;
    public AudioSource ActionCompletedSound3;

    /// <summary>
    /// 1 means on. Both start at 1 and are overwritten only when the SoundOn key exists.
    /// </summary>
    public static int musicOn = 1, soundOn = 1;
    public static bool forceTurnOff = false;

    private static SoundManager instance;
    /// <summary>
    /// Found by scene search on first use and cached. FindObjectOfType returns null when no
    /// SoundManager exists, which is why callers such as the leaderboard check for null.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }
            return instance;
        }
    }

    void Start()
    {
        // A scene loaded again brings its own copy, which gives way to the one already kept.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        if (PlayerPrefs.HasKey("SoundOn"))
        {
            // MusicOn is read whenever SoundOn exists; if it was never saved, GetInt yields 0 and
            // the musicOn-gated sounds stay silent.
            musicOn = PlayerPrefs.GetInt("MusicOn");
            soundOn = PlayerPrefs.GetInt("SoundOn");
        }

        // A musicOn of 0 mutes nothing here; the Play_ checks enforce it on each call instead.
        if (soundOn == 0) MuteAllSounds();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void Play_ButtonClick()
    {
        // This is the only playback gated on soundOn; the other Play_ methods check musicOn.
        if (buttonClick != null && soundOn == 1) buttonClick.Play();
    }

    public void Play_IdleMusic()
    {
        if (idleSound != null && musicOn == 1) idleSound.Play();
    }
    public void Stop_IdleMusic()
    {
        if (idleSound != null && musicOn == 1) idleSound.Stop();
    }

    public void Play_DressUpButtonClick()
    {
        if (dressUpButtonClick != null && musicOn == 1 && dressUpButtonClick.clip != null) dressUpButtonClick.Play();
    }

    public void Play_MakeUpButtonClick()
    {
        if (makeUpButtonClick != null && makeUpButtonClick.clip != null && musicOn == 1) makeUpButtonClick.Play();
    }

    public void Play_KissSound()
    {
        if (kissSound != null && kissSound.clip != null && musicOn == 1) kissSound.Play();
    }

    public void Play_RandomPhrase()
    {
        // The integer Random.Range excludes its upper bound, so index runs from 0 to Count - 1; an
        // empty list gives 0 and the indexer throws.
        int index = Random.Range(0, phrases.Count);
        if (phrases[index] != null && phrases[index].clip != null && musicOn == 1) phrases[index].Play();
    }

    public void Play_ActionCompleted1Sound()
    {
        if (ActionCompletedSound != null && ActionCompletedSound.clip != null && musicOn == 1) ActionCompletedSound.Play();
    }

    public void Play_ActionCompleted2Sound()
    {
        if (ActionCompletedSound2 != null && ActionCompletedSound2.clip != null && musicOn == 1) ActionCompletedSound2.Play();
    }

    public void Play_ActionCompleted3Sound()
    {
        if (ActionCompletedSound3 != null && ActionCompletedSound3.clip != null && musicOn == 1) ActionCompletedSound3.Play();
    }

    public void Play_CameraSound()
    {
        if (cameraShot != null && cameraShot.clip != null && musicOn == 1) cameraShot.Play();
    }

    public void Play_CameraChangeSound()
    {
        if (cameraChangeButtonClick != null && cameraChangeButtonClick.clip != null && musicOn == 1) cameraChangeButtonClick.Play();
    }

    public void Play_FailSound()
    {
        if (failSound != null && failSound.clip != null && musicOn == 1) failSound.Play();
    }

    public void Play_CoinsSound()
    {
        if (coinsSound != null && coinsSound.clip != null && musicOn == 1) coinsSound.Play();
    }



    IEnumerator FadeOut(AudioSource sound, float time)
    {
        float originalVolume = sound.volume;
        while (sound.volume != 0)
        {
            sound.volume = Mathf.MoveTowards(sound.volume, 0, time);
            yield return null;
        }
        sound.Stop();
        sound.volume = originalVolume;
    }

    public void MuteAllSounds()
    {
        // Every direct child must carry an AudioSource, or GetComponent returns null and the
        // assignment throws. Muted sources keep playing silently.
        foreach (Transform child in transform)
        {
            child.GetComponent<AudioSource>().mute = true;
        }
    }

    public void UnmuteAllSounds()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<AudioSource>().mute = false;
        }
    }


}
