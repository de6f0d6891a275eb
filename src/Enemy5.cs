/*
 * Counts the live falling enemies in the static Num, which Enemy5_Appear reads to cap spawning.
 * Each instance gets a random scale and spin on enable, and destroys itself on ClearAll or once it
 * drops below y -5.
 */
using UnityEngine;

public class Enemy5 : MonoBehaviour {
	public static int Num = 0;
	public GameObject Enemy;

	private float size = 0;
	
	void OnEnable()
	{
		GameEventManager.ClearAll += ClearAll;

		Num++;
		// Scale is 0.2 to 0.35 on X and Y, and the spin is up to 8 radians per second either way.
		size = Random.Range( 0.2f, 0.35f);
		Enemy.transform.localScale = new Vector3( size, size, 1f);
		Enemy.rigidbody.angularVelocity = new Vector3(0,0,Random.Range( -8f, 8f));
	}
	
	void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;

		Num--;
	}
	
	void ClearAll()
	{
		Destroy(gameObject);
	}
	

	
	void Update()
	{
		if (Enemy.transform.position.y < -5) 
		{
			Destroy(gameObject);
		}
	}
}
