/*
 * A spawned enemy that counts itself in the static Num while enabled, blinks its eye every 2 to 3
 * s at its resting size, grows and widens its collider while the player is inside its trigger, and
 * destroys itself below y = -5 or on ClearAll.
 */
using UnityEngine;

public class Enemy2 : MonoBehaviour
{
	public tk2dSpriteAnimator Enemy;
	public GameObject Eye_white, Eye_black;
	private Vector3 Eye_blackP;
	public AudioClip M_Enemy2;
	private float size, BlinkTime;
	/// <summary>
	/// Number of currently enabled instances; Enemy2_Appear compares it against its spawn limit.
	/// </summary>
	public static int Num;																// 初始化數,從1開始
	#region 事件監聽
	void OnEnable ()
	{
		GameEventManager.GameOver += GameOver;
		GameEventManager.ClearAll += ClearAll;
		Num += 1;
		Enemy.GetComponent<CapsuleCollider>().radius = 0.26f;
		Enemy.gameObject.transform.localScale = new Vector3(0.7f,0.7f,1);
		Enemy.gameObject.GetComponent<tk2dSprite>().spriteId = 2;
		Eye_white.transform.localScale = new Vector3(1,0,1);
		size = 0.8f;
		BlinkTime = Random.Range(2f,3);
		Eye_open();
	}
	
	void OnDisable ()
	{
		GameEventManager.GameOver -= GameOver;
		GameEventManager.ClearAll -= ClearAll;
        iTween.Stop(gameObject, true);
		Num -= 1;
	}

	void ClearAll ()
	{
		Destroy(Enemy.gameObject);
	}

	void GameOver ()
	{
		iTween.MoveTo(Eye_black, iTween.Hash("position", new Vector3(0,0,-0.02f),
            "time", 1f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));
		size = 0.8f;
		iTween.Stop(Eye_white);
		Eye_open();
	}
	#endregion

	void Update ()
	{
		// Blinks only at the resting size 0.8; the exact float test works because size is only
		// ever assigned 0.8f or 1.
		if(size == 0.8f)
		{
			if(BlinkTime > 0)
			{
				BlinkTime -= Time.deltaTime;
			}
			else
			{
				BlinkTime = Random.Range(2f,3);
				Eye_close ();
			}
		}
		if(transform.position.y < -5){
			Destroy(Enemy.gameObject);
		}
	}

	/// <summary>
	/// Squashes the eye white to zero height, then the oncomplete callback reopens it to the
	/// current size.
	/// </summary>
	void Eye_close ()																	// 閉眼
	{
		iTween.ScaleTo(Eye_white, iTween.Hash("scale", new Vector3(1,0,1),
            "speed", 8f,
            "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject,
            "oncomplete", "Eye_open"));
	}

	void Eye_open ()																	// 開眼
	{
		iTween.ScaleTo(Eye_white, iTween.Hash("scale", new Vector3(1,size,1),
            "speed", 8f,
            "easetype", iTween.EaseType.linear));
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && PlayerCtrl.bo_alive)
		{
			EffectMusicController.Instance.Play(M_Enemy2);
			Enemy.GetComponent<CapsuleCollider>().radius = 0.46f;
			Enemy.Play("Enemy1_1");
			size = 1;
			iTween.Stop(Eye_white);
			iTween.Stop(Enemy.gameObject);
			iTween.ScaleTo(Enemy.gameObject,new Vector3(1,1,1),0.2f);
			Eye_open();
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Player" && PlayerCtrl.bo_alive)
		{
			Enemy.GetComponent<CapsuleCollider>().radius = 0.26f;
			Enemy.Play("Enemy1_2");
			size = 0.8f;
			iTween.Stop(Enemy.gameObject);
			iTween.ScaleTo(Enemy.gameObject,new Vector3(0.7f,0.7f,1),0.5f);
			// Reopens only when no tween is running on the eye, so a blink in progress finishes
			// through its own callback.
			if(iTween.Count(Eye_white) == 0)
			{
				Eye_open();
			}
		}
	}
}
