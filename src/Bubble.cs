/*
 * Plays its animation and a spring sound when a Player or Enemy5 tagged object, or Enemy2, enters.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {
	
	public AudioClip M_spring;
	
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy5" || other.gameObject.name == "Enemy2"){
			animation.Play();
			EffectMusicController.Instance.Play(M_spring);
		}
	}
}
