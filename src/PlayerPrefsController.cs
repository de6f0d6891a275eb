/*
 * Keeps the player's background-music, sound-effect and review settings in memory and mirrors each
 * change into PlayerPrefs under fixed keys. The single instance is built on first access to
 * Instance, which loads or seeds all three values. The toggle methods then flip a value and store
 * it, and for the two audio settings they tell the matching audio controller to recheck.
 */
using UnityEngine;

public class PlayerPrefsController
{
    const string Game_BGMusicState = "Game_BGMusicState";
    const string Game_SoundEffectState = "Game_SoundEffectState";
    const string Game_ReviewState = "Game_ReviewState";

    public AudioState bgMusicState;
    public AudioState soundEffectState;
    public ReviewState reviewState;

    public static PlayerPrefsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerPrefsController();
                instance.GetAllPrefs();
            }

            return instance;
        }
    }

    static PlayerPrefsController instance;

    /// <summary>
    /// A missing key is seeded with its default (music and effects on, review off) and written at
    /// once, so later loads find a stored value.
    /// </summary>
    void GetAllPrefs()
    {
        if (PlayerPrefs.HasKey(Game_BGMusicState))
        {
            bgMusicState = (AudioState)PlayerPrefs.GetInt(Game_BGMusicState);
        }
        else
        {
            bgMusicState = AudioState.turnOn;
            PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
        }

        if (PlayerPrefs.HasKey(Game_SoundEffectState))
        {
            soundEffectState = (AudioState)PlayerPrefs.GetInt(Game_SoundEffectState);
        }
        else
        {
            soundEffectState = AudioState.turnOn;
            PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
        }

        if (PlayerPrefs.HasKey(Game_ReviewState))
        {
            reviewState = (ReviewState)PlayerPrefs.GetInt(Game_ReviewState);
        }
        else
        {
            reviewState = ReviewState.Off;
            PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
        }

    }

    /// <summary>
    /// Both the field and the stored value are updated before the controller's recheck runs.
    /// </summary>
    public void ChangeBgMusicState()
    {
        if (bgMusicState == AudioState.turnOn)
        {
            bgMusicState = AudioState.turnOff;
        }
        else
        {
            bgMusicState = AudioState.turnOn;
        }

        PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);

        BackgroundMusicController.Instance.CheckBGMusicState();
    }

    public void ChangeSoundEffectState()
    {
        if (soundEffectState == AudioState.turnOn)
        {
            soundEffectState = AudioState.turnOff;
        }
        else
        {
            soundEffectState = AudioState.turnOn;
        }

        PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);

        EffectMusicController.Instance.CheckSoundEffectState();
    }

    /// <summary>
    /// One-way: this only moves Off to On. Calling it when the state is already On changes nothing
    /// and writes nothing.
    /// </summary>
    public void ChangeReviewState()
    {
        if (reviewState == ReviewState.Off)
        {
            reviewState = ReviewState.On;
            PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
        }
    }

}
