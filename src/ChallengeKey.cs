/*
 * Bobs the key 0.2 units down and up at a linear speed, with each iTween move's oncomplete
 * starting the other. A living player touching the key hides it and raises ChallengeDoor.bo_open.
 */
using UnityEngine;

public class ChallengeKey : MonoBehaviour {

	void OnEnable () {
		Down();
	}
	
	void OnDisable () {
		// Stopping the tween breaks the Down/Up chain, and OnEnable restarts it from the current
		// position.
		iTween.Stop(this.gameObject);
	}
	
	void Down () {
		iTween.MoveAdd(this.gameObject, iTween.Hash("y", -0.2f, "speed",0.15f, "easetype", iTween.EaseType.linear, "oncompletetarget",this.gameObject,"oncomplete", "Up"));
	}
	
	void Up () {
		iTween.MoveAdd(this.gameObject, iTween.Hash("y", 0.2f, "speed",0.15f, "easetype", iTween.EaseType.linear, "oncompletetarget",this.gameObject,"oncomplete", "Down"));
	}

	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player" && PlayerCtrl.bo_alive) {
			this.gameObject.SetActive(false);
			ChallengeDoor.bo_open = true;
		}
	}
}
