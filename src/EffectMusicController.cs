/*
 * Keeps a single sound-effect player that persists across scene loads, built the same way as the
 * music controller. Instance finds or creates it, and Awake keeps the first, loads the button clip
 * and destroys duplicates. Setup adds five AudioSources, and each Play overload uses its own. The
 * first plays one-shots muted through the preference, the second and third play one-shots at a
 * given volume, and two looping channels are selected by the strings "loop" and "loop2". Before
 * playing, every overload moves the object to the main camera's position.
 */
using UnityEngine;


public class EffectMusicController : MonoBehaviour {
	
	private static EffectMusicController instance;
	private GameObject cameraTemp;
	private AudioSource audioSrc;
	private AudioSource audioSrc2;
	private AudioSource audioSrc3;
	private AudioSource audioSrc6;
	private AudioSource audioSrc7;
	
	private AudioClip buttonAudioClip;
	public static EffectMusicController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(EffectMusicController)) as EffectMusicController;
				if (instance == null) {
					instance =
							new GameObject ("AudioController").AddComponent<EffectMusicController> ();
				}
			}
			return instance;
		}
	}
	
	void Awake ()
	{
		// The camera found here is reused by the Play overloads to position this object.
		cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
			
			// Only the instance that is kept loads the button clip, from a Resources asset named
			// button_click.
			buttonAudioClip = (AudioClip)Resources.Load ("button_click");
		} else if (instance != this) {
			Destroy (gameObject);
			return;
		}
		
		Setup ();
	}
	
	private void Setup ()
	{
		if (audioSrc == null) {
			audioSrc = gameObject.AddComponent<AudioSource> ();
			audioSrc.playOnAwake = false;
			// CheckSoundEffectState only sets the first source's volume. The other four keep their
			// default volume until a Play overload sets one.
			CheckSoundEffectState ();
		}
		if (audioSrc2 == null) {
			audioSrc2 = gameObject.AddComponent<AudioSource> ();
			audioSrc2.playOnAwake = false;
			CheckSoundEffectState ();
		}
		if (audioSrc3 == null) {
			audioSrc3 = gameObject.AddComponent<AudioSource> ();
			audioSrc3.playOnAwake = false;
			CheckSoundEffectState ();
		}
		if (audioSrc6 == null) {
			audioSrc6 = gameObject.AddComponent<AudioSource> ();
			audioSrc6.playOnAwake = false;
			CheckSoundEffectState ();
		}
		if (audioSrc7 == null) {
			audioSrc7 = gameObject.AddComponent<AudioSource> ();
			audioSrc7.playOnAwake = false;
			CheckSoundEffectState ();
		}
	}

	/// <summary>
	/// Plays whatever the preference says. Muting depends only on the first source's volume, set by
	/// CheckSoundEffectState.
	/// </summary>
	public void Play (AudioClip clip)
	{
		if (camera == null) {
			cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		}
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot (clip);
	}
	
	/// <summary>
	/// This source's volume is set on every call, so the preference is checked here and nothing
	/// plays when effects are off.
	/// </summary>
	public void Play (AudioClip clip, float volume)
	{
		if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {
			if (camera == null) {
				cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
			}
			gameObject.transform.position = cameraTemp.transform.position;
			audioSrc2.volume = volume;
			audioSrc2.PlayOneShot (clip);
		}
	}

	/// <summary>
	/// Plays only when n is 3; any other value of n does nothing.
	/// </summary>
	public void Play (AudioClip clip, float volume, int n)
	{
		if (n == 3) {
			if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {
				if (camera == null) {
					cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
				}
				gameObject.transform.position = cameraTemp.transform.position;
				audioSrc3.volume = volume;
				audioSrc3.PlayOneShot (clip);
			}
		}
	}

	/// <summary>
	/// The loop string picks the channel: "loop" uses the fourth source, "loop2" the fifth, and any
	/// other string does nothing. A new clip replaces whatever was looping on that channel, and the
	/// sound preference is not checked here.
	/// </summary>
	public void Play (AudioClip clip, string loop, float volume)
	{
		if (loop == "loop") {
			if (camera == null) {
				cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
			}
			gameObject.transform.position = cameraTemp.transform.position;
			audioSrc6.clip = clip;
			audioSrc6.volume = volume;
			audioSrc6.loop = true;
			audioSrc6.Play ();
		}
		if (loop == "loop2") {
			if (camera == null) {
				cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
			}
			gameObject.transform.position = cameraTemp.transform.position;
			audioSrc7.clip = clip;
			audioSrc7.volume = volume;
			audioSrc7.loop = true;
			audioSrc7.Play ();
		}
	}
	/// <summary>
	/// Stops all five sources, including both looping channels.
	/// </summary>
	public void Stop ()
	{
		audioSrc.Stop ();
		audioSrc2.Stop ();
		audioSrc3.Stop ();
		audioSrc6.Stop ();
		audioSrc7.Stop ();
	}
	
	/// <summary>
	/// Same as Play(clip), using the button clip loaded in Awake.
	/// </summary>
	public void PlayButtonAudio ()
	{
		if (camera == null) {
			cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		}
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot (buttonAudioClip);
		
	}
	/// <summary>
	/// Sets the first source to 0.6 when effects are on and to 0 when they are off.
	/// </summary>
	public void CheckSoundEffectState ()
	{
		if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {
			audioSrc.volume = 0.6f;
		} else {
			audioSrc.volume = 0f;
		}
	}
	
}
