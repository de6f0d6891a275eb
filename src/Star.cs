/*
 * Collectible star: a living player's touch adds to the shared static count, hides the star and
 * plays its burst. OnEnable makes it collectible again.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	public static int star_getnum;
	public ParticleSystem star_explode;

	private void OnEnable () {
		collider.enabled = true;
		renderer.enabled = true;
	}

	void Update () {

	}

	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" && PlayerCtrl.bo_alive) {
			star_getnum += 1;
			collider.enabled = false;
			renderer.enabled = false;
			star_explode.Play();
		}
	}
}
