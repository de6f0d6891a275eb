/*
 * Plays a hit sound and the Enemy3_Hit animation when a living player enters the trigger, unless
 * that animation is already running.
 */
using UnityEngine;

public class Enemy3 : MonoBehaviour {

	public tk2dSpriteAnimator Enemy;
	public AudioClip M_Touch_Enemy3;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			if (PlayerCtrl.bo_alive && !Enemy.IsPlaying("Enemy3_Hit"))
			{
				EffectMusicController.Instance.Play(M_Touch_Enemy3,0.15f);
				Enemy.Play("Enemy3_Hit");
			}
		}
	}
}
