/*
 * Shows the normal-difficulty button and its two labels, with a clickable collider, only when
 * ChallengeChoose.StageN is zero or more, and hides them otherwise.
 */
using UnityEngine;

public class Bt_Normal : MonoBehaviour {
	
	public GameObject NameC;
	public GameObject NameE;
	
	void OnEnable () {
		
		if(ChallengeChoose.StageN < 0){
			gameObject.renderer.enabled = false;
			NameC.renderer.enabled = false;
			NameE.renderer.enabled = false;
			gameObject.collider.enabled = false;
		}
		else{
			gameObject.renderer.enabled = true;
			NameC.renderer.enabled = true;
			NameE.renderer.enabled = true;
			gameObject.collider.enabled = true;
		}
	}
}
