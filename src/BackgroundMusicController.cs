/*
 * Keeps a single background-music player that persists across scene loads. The Instance getter
 * finds one in the scene or creates one; Awake keeps the first, destroys later duplicates and runs
 * Setup, which adds one looping AudioSource. Play replaces the clip only when a different one is
 * asked for, and Stop fades out through the BGM_Stop coroutine while music is enabled. Volume
 * follows the bgMusicState preference through CheckBGMusicState and ChangePositionAndLoud, and the
 * latter stores the volume it sets in a field.
 */
using UnityEngine;
using System.Collections;

public class BackgroundMusicController : MonoBehaviour {
	
	private static BackgroundMusicController instance;
	private AudioSource audioSrc;
	private float volume;
	/// <summary>
	/// If no controller exists in the scene, the getter creates a GameObject and adds one.
	/// AddComponent runs that component's Awake at once, and Awake registers it and calls Setup.
	/// </summary>
	public static BackgroundMusicController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(BackgroundMusicController))
						as BackgroundMusicController;
				if (instance == null) {
					instance =
							new GameObject ("BackgroundMusicController").
									AddComponent<BackgroundMusicController> ();
				}
			}
			return instance;
		}
	}

	void Awake ()
	{
		StopCoroutine("BGM_Stop");
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (instance != this) {
			Destroy (gameObject);
			return;
		}
		
		Setup ();
	}

	void OnDisable ()
	{
		StopCoroutine ("BGM_Stop");
	}
	
	private void Setup ()
	{
		// The AudioSource is added only once. CheckBGMusicState then turns the saved on/off
		// preference into a volume.
		if (audioSrc == null) {
			audioSrc = gameObject.AddComponent<AudioSource> ();
			audioSrc.playOnAwake = false;
			audioSrc.loop = true;
			CheckBGMusicState ();
		}
		
	}
	
	public void Play (AudioClip clip)
	{
		// Any running fade-out is cancelled first; otherwise it would keep lowering the volume and
		// then stop the new clip.
		StopCoroutine("BGM_Stop");
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
			// This 0.8 does not last: both branches below call ChangePositionAndLoud, which sets
			// the volume to 0.6 when music is on.
			audioSrc.volume = 0.8f;
		}
		
		if (!audio.isPlaying) {
			ChangePositionAndLoud ();
			audioSrc.clip = clip;
			audioSrc.Play ();
		} else {
			ChangePositionAndLoud ();
			// If the requested clip is already playing it keeps running, so calling Play again
			// does not restart the track.
			if (audio.clip != clip) {
				audioSrc.Stop ();
				audioSrc.clip = clip;
				audioSrc.Play ();
			}
		}
	}
	/// <summary>
	/// This overload never calls ChangePositionAndLoud, so the volume passed in is the one that
	/// stays.
	/// </summary>
	public void Play (AudioClip clip, float volume)
	{
		StopCoroutine("BGM_Stop");
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
			audioSrc.volume = volume;
		}
		
		if (!audio.isPlaying) {
			audioSrc.clip = clip;
			audioSrc.Play ();
		} else if (audio.clip != clip) {
			audioSrc.Stop ();
			audioSrc.clip = clip;
			audioSrc.Play ();
		}
	}

	/// <summary>
	/// Returns true only when music is enabled and this clip is the one currently playing.
	/// </summary>
	public bool IsPlaying(AudioClip clip)
	{
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
		{
			if(audio.clip == clip && audio.isPlaying)
				return true;
			else
				return false;
		}
		return false;
	}
	
	public void Stop ()
	{
		// With music on, the volume is faded down before stopping; with music off, playback stops
		// at once.
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
		{
			StartCoroutine("BGM_Stop");
		}
		else
		{
			audioSrc.Stop ();
		}
	}

	/// <summary>
	/// The volume drops in 0.1 s steps. Starting from 0.6 it goes to 0.48, 0.384 and 0.307, then to
	/// the fixed values 0.1 and 0.05, and playback stops after about half a second.
	/// </summary>
	private IEnumerator BGM_Stop()
	{
		audioSrc.volume *= 0.8f;
		yield return new WaitForSeconds (0.1f);
		audioSrc.volume *= 0.8f;
		yield return new WaitForSeconds (0.1f);
		audioSrc.volume *= 0.8f;
		yield return new WaitForSeconds (0.1f);
		audioSrc.volume = 0.1f;
		yield return new WaitForSeconds (0.1f);
		audioSrc.volume = 0.05f;
		yield return new WaitForSeconds (0.1f);
		audioSrc.Stop ();
	}
	
	/// <summary>
	/// Needs an object tagged MainCamera, whose position this object takes. With music on, the
	/// volume is set to 0.6 (both scene branches use the same value) and saved in volume for
	/// CheckBGMusicState.
	/// </summary>
	public void ChangePositionAndLoud () 
	{
		GameObject cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		gameObject.transform.position = cameraTemp.transform.position;
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
			if(Application.loadedLevelName == "GameScene")
			{
				audioSrc.volume = 0.6f;
			}
			else
			{
				audioSrc.volume = 0.6f;
			}
			
			volume = audioSrc.volume;
		}
	}
	public void ChangePosition () 
	{
		GameObject cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		gameObject.transform.position = cameraTemp.transform.position;
	}
	
	public  void CheckBGMusicState()
	{
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
		{
			// volume stays 0 until ChangePositionAndLoud has saved a value, so the first check
			// falls back to 0.6.
			if(volume == 0)
			{
				audioSrc.volume = 0.6f;
			}
			else
			{
				audioSrc.volume = volume;
			}
		}
		else
		{
			// With music off, the track is muted by volume rather than stopped, so a clip can keep
			// playing silently.
			audioSrc.volume = 0;
		}
	}
}
