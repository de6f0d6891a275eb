/*
 * Releases up to Max copies of Enemy9_nostar just above this object while the player is alive,
 * playing the Suspension animation and a shake sound for each. The first appears after 0.5 s and
 * the rest every appearCD seconds. ClearAll resets the counter and the delay so a new set can
 * appear.
 */
using UnityEngine;

public class Enemy9_Appear : MonoBehaviour {
	public GameObject Enemy9_nostar;
	private tk2dSpriteAnimator suspension;
	public int Max = 0;
	public float appearCD = 0;
	private float cd;
	private int num;
	public AudioClip M_shake;
	
	void Awake()
	{
		suspension = GetComponent<tk2dSpriteAnimator>();
	}
	
	void OnEnable()
	{
		GameEventManager.ClearAll += Relive;
		cd = 0.5f;
		num = 0;

	}
	
	void OnDisable()
	{
		GameEventManager.ClearAll -= Relive;
	}
	void Relive()
	{
		cd = 0.5f;
		num = 0;
	}
	
	void Update()
	{
		if (PlayerCtrl.bo_alive)
		{
			if (num < Max)
			{
				cd -= Time.deltaTime;
				if (cd < 0)
				{
					suspension.Play("Suspension");
					EffectMusicController.Instance.Play(M_shake,0.2f);
					cd = appearCD;
					// The spawn sits 0.3 above this object at a fixed z of -0.099, whatever this
					// object's z is.
					Instantiate(Enemy9_nostar, new Vector3(transform.position.x, transform.position.y + 0.3f, -0.099f), Quaternion.identity);
					num ++;
				}
			}
		}
	}
}
