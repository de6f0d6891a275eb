/*
 * Draws a web line from a fixed point to the enemy's local position each frame. The enemy is
 * joined to this object's HingeJoint only while it uses gravity. This object returns to the pool
 * when the enemy is inactive, or on a ClearAll without relive.
 */
using UnityEngine;

public class Enemy7M : MonoBehaviour {
	public tk2dSpriteAnimator enemy;
	private LineRenderer web;
	private Vector3 targetP;
	
	void Awake()
	{
		web = GetComponent<LineRenderer>();
		web.SetPosition(0, new Vector3(0,0,1.8f));
	}
	void OnEnable()
	{
		GameEventManager.ClearAll += ClearAll;
	}
	void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
	}
	
	void ClearAll()
	{
		if (End_Prop.bo_relive == false)
		{
			ObjectPoolExtensions.Recycle ( this );
		}
	}
	
	void Update()
	{
		if (!enemy.gameObject.activeSelf)
		{
			ObjectPoolExtensions.Recycle ( this );
		}
		targetP = enemy.transform.localPosition;
		// Both ends of the line share z 1.8, so the web is drawn at a single depth whatever the
		// enemy's z is.
		targetP.z = 1.8f;
		web.SetPosition(1, targetP);
		
		// Linking only during free fall lets the tweened descent and retreat move the enemy
		// without the joint pulling on it.
		if (enemy.rigidbody.useGravity)
		{
			GetComponent<HingeJoint>().connectedBody = enemy.rigidbody;
		}
		else
		{
			GetComponent<HingeJoint>().connectedBody = null;
		}
	}
}
