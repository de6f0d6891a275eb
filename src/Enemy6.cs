/*
 * Plays this object's animation when a living player enters the trigger. The collider stays off
 * until the animation stops, so each touch triggers one bite. M_Bit plays the bite sound.
 */
using UnityEngine;

public class Enemy6 : MonoBehaviour {
	private bool bo_bit;
	public AudioClip M_bit;
	
	void OnEnable()
	{
		bo_bit = false;
	}
	
	void Update()
	{
		// Re-enables the collider only after a bite started by a touch has finished animating.
		if (bo_bit == true && !animation.isPlaying) {
			collider.enabled = true;
			bo_bit = false;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			if (PlayerCtrl.bo_alive)
			{
				bo_bit = true;
				collider.enabled = false;
				animation.Play();
			}
		}
	}
	void M_Bit()
	{
		EffectMusicController.Instance.Play(M_bit,0.15f);
	}
}
