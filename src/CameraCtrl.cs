/*
 * Moves the camera sideways to follow the player in the play scenes, within plus or minus
 * moveLimt, and publishes its position and whether it moved in static fields. The GameOver and
 * GameSuccess events stop following, ClearAll resets the camera position, and CameraShake shakes
 * the camera vertically.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour {

	//Set by Inspector
	public GameObject Player;
	public GameObject PlayerCtrl;
	public GameObject URAnchor;
	
	//Initial
	public static float moveLimt = 1f;
	public static bool mMove = false;
	public static bool bo_move;
	public static float speed = 2f;
	private Vector3 distance;
	public static Vector3 Camera_P;

	void Awake ()
	{
		// The limit grows on narrower screens. At 4:3 (1.333) it is 1 + 0.167 × 3.2 ≈ 1.53; at
		// 16:9 (1.778) it is 1 − 0.278 × 3.2 ≈ 0.11; at an aspect of 1.5 it is exactly 1.
		moveLimt = 1.0f + (1.5f - (float)Screen.width / (float)Screen.height) * 3.2f;
		iTween.Init(this.gameObject);
		BelviNia.Tools.TJSingleton<TJSDK>.Instance.Setup ();
		bo_move = true;
		mMove = false;
	}
	
	//Date Initial
	private void Date_Up()
	{
		// Each physics step this refreshes the shared camera position and the player-minus-camera
		// offset before the follow check uses them.
		Camera_P = this.transform.position;
		distance = Player.transform.position - this.transform.position;
	}
	
	
	void OnEnable ()
	{
		GameEventManager.CameraShake += CameraShake;
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
	}
	
	void OnDisable ()
	{
		GameEventManager.CameraShake -= CameraShake;
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameSuccess -= GameSuccess;
	}

	private void GameOver()
	{
		bo_move = false;
	}

	private void GameSuccess()
	{
		bo_move = false;
	}
	
	private void ClearAll()
	{
		iTween.Stop (this.gameObject);
		// If the next scene is the spider scene with its intro animation, the camera is parked at
		// x 1 and stops following. Otherwise, unless the player is reviving, it recentres at x 0
		// and resumes following. During a revive the camera keeps its current position.
		if (SceneCtrl.NextScene == SceneCtrl.SceneName.Main_Spider && SpiderCtrl.bo_playanim)
		{
			transform.position = new Vector3(1f, 0f, -10f);
			Camera_P = new Vector3(1f, 0f, -10f);
			bo_move = false;
		}
		else if(End_Prop.bo_relive == false)
		{
			transform.position = new Vector3(0f, 0f, -10f);
			Camera_P = new Vector3(0f, 0f, -10f);
			bo_move = true;
		}
	}

	//Camera Shake
	private void CameraShake(float t)
	{
		// Shakes with an amplitude of 0.3 on y for t seconds.
		iTween.ShakePosition (gameObject, 
		                      iTween.Hash ("y", 0.3f, 
		             "time", t));
	}

	//CameraMove;
	void FixedUpdate () 
	{
		if (PlayerCtrl.activeSelf) {
				if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge 
						|| SceneCtrl.CurrentScene == SceneCtrl.SceneName.Teach 
						|| SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider 
						|| SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle) {
						if (bo_move) {
								Date_Up ();
								// The camera has a dead zone of 1 unit: it moves only when the
								// player is more than 1 unit away on x and the camera is inside
								// the limit. It moves at speed units per second, since
								// Time.deltaTime inside FixedUpdate is the fixed step. mMove tells
								// other code whether the camera moved this step.
								if (distance.x > 1 && this.transform.position.x < moveLimt) {
										transform.Translate (speed * Time.deltaTime, 0, 0);
										mMove = true;
								} else if (distance.x < -1 && this.transform.position.x > -moveLimt) {
										transform.Translate (-speed * Time.deltaTime, 0, 0);
										mMove = true;
								} else
										mMove = false;
						}
				}
		}
	}
}
