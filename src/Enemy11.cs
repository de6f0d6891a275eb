/*
 * A trap that strikes when the player or an object named "Enemy12" enters its trigger. It disables
 * its own trigger, enables the AttackRange collider for a short window, then re-arms.
 */
using UnityEngine;
using System.Collections;

public class Enemy11 : MonoBehaviour {

	tk2dSpriteAnimator snake;
	public GameObject AttackRange;

	void OnEnable () {
		snake = GetComponent<tk2dSpriteAnimator>();
		AttackRange.collider.enabled=false;
		collider.enabled=true;
	}

	void OnDisable () {
		StopCoroutine("Attack");
	}
	


	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		// && binds tighter than ||, so an object named "Enemy12" triggers the attack even when the
		// player is dead.
		if(other.CompareTag("Player") && PlayerCtrl.bo_alive || other.name == "Enemy12"){
			StartCoroutine("Attack");
		}
	}

	/// <summary>
	/// Timeline: after 0.15 s the clip plays and AttackRange is live for 0.2 s; the trigger re-arms
	/// 1 s later, 1.35 s in total.
	/// </summary>
	IEnumerator Attack(){
		collider.enabled=false;
		yield return new WaitForSeconds(0.15f);
		snake.Play("Enemy11");
		AttackRange.collider.enabled=true;

		yield return new WaitForSeconds(0.2f);
		AttackRange.collider.enabled=false;
		yield return new WaitForSeconds(1f);
		collider.enabled=true;
	}
}
