/*
 * Removes a splash effect once its selected tk2d clip stops playing, so each instance lives for a
 * single play of Water_in or Water_out.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	public enum animN {
		Water_in,
		Water_out
	}

	private tk2dSpriteAnimator anim;
	public animN clip;

	void Awake () {
		anim = this.GetComponent<tk2dSpriteAnimator>();
	}

	void OnDisable () {
	}

	void Update () {
		if(clip == animN.Water_in) {
			if(!anim.IsPlaying("Water_in")) {
				Destroy(this.gameObject);
			}
		}

		if(clip == animN.Water_out) {
			if(!anim.IsPlaying("Water_out")) {
				Destroy(this.gameObject);
			}
		}
	}
}
