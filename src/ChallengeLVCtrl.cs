/*
 * Placed on each challenge level prefab: on enable it copies its start, key and door positions
 * into statics that ChallengeCtrl.Set_Start reads, and shows the hard or normal variant. It also
 * resets PlayerDie.reliveNum and reparents the level under the "Main_Challenge" object found in
 * Awake.
 */
using UnityEngine;

public class ChallengeLVCtrl : MonoBehaviour {
	public Vector3 Start_Position,Key_Position,Door_Position;
	public static Vector3 Start_P, Key_P, Door_P;
	public GameObject N, H;

	private GameObject MainChallengeObj;
	private int open_num;
	private void Awake () {
		open_num = 0;
		MainChallengeObj = GameObject.Find("Main_Challenge");
	}
	
	private void Date_Initial () {
		PlayerDie.reliveNum = 0;

		Start_P = Start_Position;
		Key_P = Key_Position;
		Door_P = Door_Position;

		if(ButtonCtrl.bo_hard) {
			H.SetActive(true);
			N.SetActive(false);
		}
		else {
			H.SetActive(false);
			N.SetActive(true);
		}

		// On the first enable the level deactivates itself and schedules FirstOpen 0.2 seconds
		// later. The second enable runs Date_Initial again but skips this block, because open_num
		// is now 1.
		if(open_num < 1) {
			open_num ++;
			this.gameObject.SetActive(false);
			Invoke("FirstOpen", 0.2f);
		}
	}
	
	private void Date_Up () {
		
	}
	
	private void OnEnable () {
		GameEventManager.ClearAll += ClearAll;
		Date_Initial();
		this.transform.parent = MainChallengeObj.transform;
	}
	
	private void OnDisable () {
		GameEventManager.ClearAll -= ClearAll;
	}

	private void ClearAll () {
		// Recycles only an active level and not during a relive, so reviving keeps the current
		// level in place.
		if(this.gameObject.activeSelf && !End_Prop.bo_relive) {
			this.Recycle();
		}
	}

	void Update () {
		Date_Up();
	}

	private void FirstOpen () {
		this.gameObject.SetActive(true);
	}
}
