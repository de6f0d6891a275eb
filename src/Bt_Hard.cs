/*
 * Shows or hides the hard-difficulty button and its two name labels by the current stage, and
 * greys them out until that stage's hard mode has been saved as unlocked.
 */
using UnityEngine;

public class Bt_Hard : MonoBehaviour {
	
	public GameObject NameC;
	public GameObject NameE;
	
	void OnEnable () {
		
		// A negative StageN hides the button and turns off its collider so it cannot be clicked.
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
			
			if(PlayerPrefs.HasKey("UnLock_Hard" + ChallengeChoose.StageN.ToString())){
				gameObject.renderer.material.color = new Color(1,1,1,1);
				NameC.renderer.material.color = new Color(1,1,1,1);
				NameE.renderer.material.color = new Color(1,1,1,1);
			}
			else{
				gameObject.renderer.material.color = new Color32(75, 75, 75, 255);
				NameC.renderer.material.color = new Color32(75, 75, 75, 255);
				NameE.renderer.material.color = new Color32(75, 75, 75, 255);
			}
		}
	}
}
