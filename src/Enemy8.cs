/*
 * Moves a chaser toward the player while the player is alive, on the web and within 3 units on the
 * XY plane, playing its Enemy8 animation. Otherwise all position axes are frozen and the animation
 * stops. On Relive it returns to the position recorded at Start, and on GameOver it freezes in
 * place.
 */
using UnityEngine;

public class Enemy8 : MonoBehaviour {
	public float movespeed = 0;//水藻朝Player移動的速度
	
	private Vector3 direction;//朝向
	private Vector3 startP;//初始位置
	private tk2dSpriteAnimator move;
	
	void Start()
	{
		// Start runs after the first OnEnable, so startP is the position the object had when first
		// placed, and every Relive returns it there.
		startP = transform.position;
		move = GetComponent<tk2dSpriteAnimator>();
	}
	
	//重設物件
	void OnEnable()
	{
	    GameEventManager.Relive += Relive;
	    GameEventManager.GameOver += GameOver;
	}
	
	void OnDisable()
	{
	    GameEventManager.Relive -= Relive;
	    GameEventManager.GameOver -= GameOver;
	}
	
	//重設位置
	void Relive()
	{
	    transform.position = startP;
	}
	
	void GameOver()
	{
	    rigidbody.constraints =  RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
	}
	void GameSuccess()
	{
	    rigidbody.constraints =  RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
	}
	
	void Update()
	{
        //開始追Player
		if (PlayerCtrl.bo_onweb == true && PlayerCtrl.bo_alive == true)
		{
			direction = PlayerCtrl.P_P - transform.position;
			// Dropping z makes both the range check and the direction planar; an offset of (2, 2,
			// 5) gives a distance of about 2.83, which is in range.
			direction.z = 0;
			
			if (direction.magnitude < 3)
			{
				rigidbody.constraints =  RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
				move.Play("Enemy8");
				// Translate works in local space, moving movespeed units per second along the unit
				// direction.
				transform.Translate(direction.normalized * Time.deltaTime * movespeed);
			}
			else
			{
				rigidbody.constraints =  RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezePositionZ;
				move.Stop();
			}
		}
		else
		{
			rigidbody.constraints =  RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezePositionZ;
			move.Stop();
		}
	}
}
