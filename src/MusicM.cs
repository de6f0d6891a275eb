/*
 * Plays a clip chosen by enum: each Sound value's position indexes Sounds, so the two must keep
 * the same order.
 */
using UnityEngine;

public class MusicM : MonoBehaviour
{
    public static MusicM Instance;
    public AudioClip[] Sounds;
    public enum Sound
    {
        E12_disappear,
        E12_explode,
    }

    void Awake()
    {
        Instance = this;
    }

    public void TriggerAudio(Sound s)
    {
        EffectMusicController.Instance.Play(Sounds[(int)s]);
    }
}
