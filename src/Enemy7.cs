/*
 * Drives a dangling enemy that tweens down to a hang height, is then released under gravity with a
 * sideways impulse, and plays its Enemy7 animation on a random cooldown while at or below that
 * height. In Main_Spider, OnEnable overwrites the inspector values and staytime acts as a timer. A
 * value of zero or more counts down; a value between -1 and 0 triggers one retreat to local y 0;
 * -1 marks the enemy finished so Stop deactivates it. A touch from a living player pulls it back
 * toward starth, and leaving the trigger sends it down again.
 */
using UnityEngine;

public class Enemy7 : MonoBehaviour {
	public float starth = 0;//在蜘蛛身上的起點高度
	public float height = 0;//停頓最低高度
	public float actionCD = 0;//判定速度(半徑為2的範圍)
	private float cd = 0;
	public float appearspeed = 0;//上升速度
	public float disappearspeed = 0;//恢復速度
	public float force_min = 0;
	public float force_max = 0;
	private float staytime = 0;//蜘蛛出現時的逗留時間,-1時不再出現

    //重設物件
	void OnEnable()
	{
		GameEventManager.ClearAll += ClearAll;

        //蜘蛛
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider) 
		{
		    starth = -1.0f;
			height = Random.Range(-5.5f,-2.5f);
			actionCD = 1.0f;
	        appearspeed = 1.5f;
	        disappearspeed = 2.0f;
            force_min = 0.2f;
            force_max = 0.5f;
            staytime = Random.Range(5f,8f);
		}
		
        //上升
		rigidbody.useGravity = false;
		rigidbody.constraints =  RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		// The cooldown is drawn from actionCD to actionCD plus 2, e.g. 1 to 3 seconds with the
		// Main_Spider value of 1.
		cd = Random.Range(actionCD , actionCD + 2.0f);
		// The tween calls UseGravity on this object when it ends, which hands the enemy over to
		// the physics engine.
		iTween.MoveTo(gameObject,iTween.Hash("y",height,"speed",appearspeed,"islocal",true,"easetype",iTween.EaseType.easeOutBack,"oncomplete","UseGravity","oncompletetarget",gameObject));
	}
	
	void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
	}
	
	void ClearAll()
	{
		// ClearAll restarts the descent only on a relive; otherwise it leaves the enemy as it is.
		if (End_Prop.bo_relive == true)
		{
            //繼續進行
    		rigidbody.useGravity = false;
    		rigidbody.constraints =  RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
    		cd = Random.Range(actionCD , actionCD + 2.0f);
    		iTween.MoveTo(gameObject,iTween.Hash("y",height,"speed",appearspeed,"islocal",true,"easetype",iTween.EaseType.easeOutBack,"oncomplete","UseGravity","oncompletetarget",gameObject));
		}
	}
	void Update()
	{
	    //蜘蛛
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider) 
		{
            //開始倒數
			if (Skill_stab.AttackCD < 0.0f && Skill_stab.AttackCD > -1.0f && staytime != -1.0f)
			{
				// While Skill_stab.AttackCD lies strictly between -1 and 0 and the enemy is not
				// finished, staytime is forced to -0.5 so the retreat branch below runs in this
				// frame.
				staytime = -0.5f;
			}
			
			//放到蜘蛛上倒數
			if (staytime >= 0.0f)
			{
				staytime -= Time.deltaTime;
			}
			//回下蜘蛛
			else if(staytime < 0.0f && staytime > -1.0f)
			{
				// Setting -1 before Back makes Back tween to y 0, and makes Stop deactivate the
				// enemy when that tween ends; the z is moved to 1.5 first.
				staytime = -1.0f;
				CSTransform.SetPositionZ(transform, 1.5f);
				Back();
			}
		}

		// height is a local y, so localPosition is compared. The animation cooldown only runs
		// while the enemy hangs at or below it.
		if (transform.localPosition.y <= height)
		{
			if (cd > 0)
			{
				cd -= Time.deltaTime;
			}
			else
			{
				cd = Random.Range(actionCD , actionCD + 2.0f);
				GetComponent<tk2dSpriteAnimator>().Play("Enemy7");
			}
		}
	}
	
    //讓蜘蛛落下
	void UseGravity()
	{
		// Unlike the descent, Z rotation is left free here, so the impulse of force_min to
		// force_max (0.2 to 0.5 in Main_Spider) can swing the enemy.
		rigidbody.constraints =  RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		rigidbody.useGravity = true;
		rigidbody.AddForce(new Vector3(Random.Range(force_min , force_max), 0, 0),ForceMode.Impulse);
	}
	
	//停止iTween運作並判斷是否要Destroy
	void Stop()
	{
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider) 
		{
			if (staytime == -1.0f)
			{
				// Only the finished state in Main_Spider deactivates the object; otherwise Stop
				// just zeroes its motion.
				gameObject.SetActive(false);
			}
		}
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	
	//複雜化 恢復
	void Back()
	{
		rigidbody.constraints =  RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		rigidbody.useGravity = false;
		// Stopping the running tween first keeps the descent's UseGravity callback from firing
		// during the retreat.
		iTween.Stop(gameObject);
		if (staytime == -1.0f)
		{
			iTween.MoveTo(gameObject,iTween.Hash("y",0,"speed",disappearspeed,"islocal",true, "easetype" ,iTween.EaseType.easeOutQuad,"oncomplete","Stop","oncompletetarget",gameObject)); 
		} else {
			iTween.MoveTo(gameObject,iTween.Hash("y",starth,"speed",disappearspeed,"islocal",true, "easetype" ,iTween.EaseType.easeOutQuad,"oncomplete","Stop","oncompletetarget",gameObject)); 
		}
	}

	//碰觸到蜘蛛
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			// A touch causes a retreat only while the stay timer is counting and
			// PlayerCtrl.S_staytime is not positive.
			if (staytime >= 0.0f)
			{
				if (PlayerCtrl.S_staytime <= 0.0f && PlayerCtrl.bo_alive)
				{
					Back();
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player") 
		{
			if (staytime >= 0.0f && PlayerCtrl.bo_alive)
			{
				iTween.Stop(gameObject);
				// Restarts the descent from wherever the retreat left the enemy, again ending in
				// UseGravity.
				iTween.MoveTo(gameObject,iTween.Hash("y",height,"speed",appearspeed,"islocal",true, "easetype" ,iTween.EaseType.easeOutBack,"oncomplete","UseGravity","oncompletetarget",gameObject));
			}
		}
	}
}
