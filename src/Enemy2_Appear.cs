/*
 * Spawner that waits Delay seconds and then, every CD seconds, plays its appear animation and
 * instantiates Enemy at Appear_P while the enabled Enemy2 count is below limitNum; a limitNum of 0
 * means no limit, and GameOver or GameSuccess stops spawning.
 */
using UnityEngine;
using System.Collections;

public class Enemy2_Appear : MonoBehaviour
{
	public GameObject Enemy;
	public Vector3 Appear_P;
	public float Delay;
	public float CD;
	private float Appear_CD;
	public int limitNum;
	public AudioClip M_Enemy2_appear;
	private bool bo_Appear;

	#region 事件監聽
	void OnEnable ()
	{
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
		bo_Appear = Delay <= 0;
	}

	void OnDisable ()
	{ 
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameSuccess -= GameSuccess;
	}

	void GameSuccess ()
	{
		bo_Appear = false;
	}

	void GameOver ()
	{
		bo_Appear = false;
	}
	#endregion

	void Update () {
		if(Delay > 0){
			Delay -= Time.deltaTime;
			if(Delay <= 0)
			{
				bo_Appear = true;
			}
		}

		if (bo_Appear) {
			if (Appear_CD > 0) {
				Appear_CD -= Time.deltaTime;
			} else if (Enemy2.Num < limitNum || limitNum == 0) {
				Appear_CD = CD;
				StartCoroutine ("Appear");
			}
		}
	}

	/// <summary>
	/// The instance appears 0.2 s after the animation and sound start.
	/// </summary>
	IEnumerator Appear ()																// 出現動畫
	{
		animation.Play();
		EffectMusicController.Instance.Play(M_Enemy2_appear, 0.1f);
		yield return new WaitForSeconds(0.2f);
		Instantiate(Enemy, Appear_P, Quaternion.identity);
	}
}
