/*
 * Animates an egg whose Eye child follows the player, blinks and shakes. While the player is
 * alive, the eye is offset 0.02 toward the player every frame. A random 4–8 s timer blinks it by
 * tweening its Y scale shut and then open. This object's animation plays on its own 4–8 s timer.
 */
using UnityEngine;

public class Enemy_Egg : MonoBehaviour {
	public GameObject Eye;
	private Vector3 Eye_P;
	private float BlinkTime;
	private float ShakeTime;
	
	void OnEnable()
	{
		// The eye starts closed with a Y scale of 0 and only opens when the first blink ends,
		// about one second in.
		Eye.transform.localScale = new Vector3(1f,0,1f);
		BlinkTime = 1;
		ShakeTime = Random.Range(3f,6f);
		Invoke("Watch", 0.1f);
	}
	
	void Update()
	{
		if (PlayerCtrl.bo_alive)
		{
			Watch();
		}
		
		//眨眼
		if (BlinkTime > 0)
		{
			BlinkTime -= Time.deltaTime;
		}
		else
		{
			BlinkTime = Random.Range(4f, 8f);
			Eye_close();
		}
		
		//抖動
		if (ShakeTime > 0)
		{
			ShakeTime -= Time.deltaTime;
		}
		else
		{
			ShakeTime = Random.Range(4f, 8f);
			animation.Play();
		}
	}
	
	void Watch()
	{
		//眼球
		Eye_P = (PlayerCtrl.P_P - Eye.transform.position).normalized;
		// Scaling the unit direction keeps the pupil on a 0.02 radius around the eye's centre.
		Eye_P *= 0.02f;
		Eye.transform.localPosition = new Vector3(Eye_P.x,Eye_P.y, -0.0001f);
	}
	
	void Eye_close()
	{
		iTween.ScaleTo(Eye,iTween.Hash("scale",new Vector3(1,0,1),"speed",8f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","Eye_open"));
	}
	
	void Eye_open()
	{
		iTween.ScaleTo(Eye,iTween.Hash("scale",new Vector3(1,1,1),"speed",8f,"easetype",iTween.EaseType.linear));
	}
}
