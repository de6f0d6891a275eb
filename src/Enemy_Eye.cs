/*
 * Blinks this object on a random timer between BlinkCD_min and BlinkCD_max. Each blink tweens the
 * Y scale to 0 at speed 8, and when that tween completes, back to 1.
 */
using UnityEngine;

public class Enemy_Eye : MonoBehaviour {
	private float BlinkTime;
	public float BlinkCD_min = 0;
	public float BlinkCD_max = 0;

	void OnEnable()
	{
		// Opening on enable restores full scale if the object was disabled mid-blink.
		Eye_open();
		BlinkTime = Random.Range(BlinkCD_min, BlinkCD_max);
	}
	
	void Update()
	{
		//眨眼
		if (BlinkTime > 0)
		{
			BlinkTime -= Time.deltaTime;
		}
		else
		{
			// The next interval is drawn when a blink starts, so the blink's own duration counts
			// toward it.
			BlinkTime = Random.Range(BlinkCD_min, BlinkCD_max);
			Eye_close();
		}
	}
	
	void Eye_close()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1,0,1),"speed",8f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","Eye_open"));
	}
	
	void Eye_open()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1,1,1),"speed",8f,"easetype",iTween.EaseType.linear));
	}
}
