/*
 * Moves an enemy right at 1 unit/s while the player is alive, wrapping it from past x 6.5 back to
 * -6.5, while its eye tracks the player.
 */
using UnityEngine;

public class Enemy10 : MonoBehaviour {

	public tk2dSpriteAnimator pincers;
	public GameObject Eye;
	/// <summary>
	/// Eye_P is the eye's rest position captured on enable; Eye_see is an offset toward the player
	/// of length 0.03.
	/// </summary>
	private Vector3 Eye_P,Eye_see;
	int isAttack;


	void OnEnable(){
		isAttack = 1;
		Eye_P = Eye.transform.localPosition;
	}

	void Update () {
		if (PlayerCtrl.bo_alive) {
			animation.Play();
			transform.Translate(1f*Time.deltaTime, 0, 0);

			Watch();
		} else {
			animation.Stop();
		}

		if(transform.position.x > 6.5f){
			CSTransform.SetPositionX(transform, -6.5f);
		}
	}
	
	void Watch () {
		Eye_see = (PlayerCtrl.P_P - Eye.transform.position).normalized*0.03f;
		Eye.transform.localPosition = Eye_P + Eye_see;
		CSTransform.SetLocalPositionZ(Eye.transform, -0.0001f);
	}

	void Anim_Pincers(){
		if(isAttack == 1){
			pincers.Play("Enemy10");
		}
		// isAttack alternates between 1 and -1, so the pincer clip plays on every other call: the
		// 1st, the 3rd and so on.
		isAttack *= -1;
	}
}
