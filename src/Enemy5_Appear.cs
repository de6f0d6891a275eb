/*
 * Spawns copies of Enemy at a random offset of up to ±Range_X and ±Range_Y from this object, but
 * only while Enemy5.Num is below limitNum. The cooldown comes from ThistleCtrl.Enemy5_cd in the
 * Main_Thistle scene and from AppearCD elsewhere. It is reloaded from the same source each time it
 * runs out, in both single and burst mode.
 */
using UnityEngine;

public class Enemy5_Appear : MonoBehaviour {
	public GameObject Enemy;
	public float Range_X = 0;
	public float Range_Y = 0;
	public float AppearCD = 0;
	public bool bursts = false;
	public float burststime = 0;
	public int limitNum = 0;
	
	private float cd = 0;
	private float burstcd = 0;
	private Vector3 rangeP = new Vector3(0,0,0);
	
	void Awake()
	{
		rangeP = new Vector3(0, 0, 0);
	}
	
	void OnEnable()
	{
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle) 
		{
			cd = ThistleCtrl.Enemy5_cd;
		} 
		else 
		{
			cd = AppearCD;
		}

		// The burst window is loaded here and again each time a cooldown is reloaded in burst
		// mode.
		burstcd = burststime;
	}
	
	void Update()
	{
		// A limitNum of 0 means no cap.
		if (((limitNum > 0 && Enemy5.Num < limitNum) || limitNum == 0))
		{
			if (bursts == true)
			{
				if (cd > 0)
				{
					cd -= Time.deltaTime;
				}
				else
				{
					// In burst mode, once the cooldown expires, one instance spawns every frame
					// until burststime has elapsed. The count therefore depends on frame rate:
					// burststime 0.5 at 60 fps gives about 30, less if limitNum stops it first.
					if (burstcd > 0)
					{
						burstcd -= Time.deltaTime;
						rangeP.x = Random.Range(-Range_X,Range_X);
						rangeP.y = Random.Range(-Range_Y,Range_Y);
						Instantiate(Enemy, transform.position + rangeP, Quaternion.identity);
					}
					else
					{
						if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle) {
							cd = ThistleCtrl.Enemy5_cd;
						} else {
							cd = AppearCD;
						}

						burstcd = burststime;
					}
				}
			}
			else
			{
				if (cd > 0)
				{
					cd -= Time.deltaTime;
				}
				else
				{
					if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle) {
						cd = ThistleCtrl.Enemy5_cd;
					} else {
						cd = AppearCD;
					}
					// The offset is drawn fresh for each spawn and has no z part, so spawns share
					// this object's z.
					rangeP.x = Random.Range(-Range_X,Range_X);
					rangeP.y = Random.Range(-Range_Y,Range_Y);
					Instantiate(Enemy, transform.position + rangeP, Quaternion.identity);
				}
			}
		}
		
	}
	

}
