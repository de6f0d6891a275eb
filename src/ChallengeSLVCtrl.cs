/*
 * Special-stage counterpart of ChallengeLVCtrl: it writes its start, key and door positions into
 * ChallengeLVCtrl's statics, which Set_Start reads. It resets PlayerDie.reliveNum and reparents
 * itself under "Main_Challenge". It uses the same deactivate-then-reopen step after 0.2 seconds on
 * its first enable, and it recycles on ClearAll unless a relive is in progress.
 */
using UnityEngine;

public class ChallengeSLVCtrl : MonoBehaviour {
	public Vector3 Start_Position,Key_Position,Door_Position;
	private GameObject MainChallengeObj;
	private int open_num;

	void Awake () {
		open_num = 0;
		MainChallengeObj = GameObject.Find("Main_Challenge");
	}
	
	private void Date_Initial () {
		PlayerDie.reliveNum = 0;

		ChallengeLVCtrl.Start_P = Start_Position;
		ChallengeLVCtrl.Key_P = Key_Position;
		ChallengeLVCtrl.Door_P = Door_Position;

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
		if(this.gameObject.activeSelf  && !End_Prop.bo_relive) {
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
