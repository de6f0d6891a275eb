/*
 * Builds a challenge scene each time it is enabled, driven by the static ChallengeLv and
 * ChallengeChoose.StageN. Zero shows the level chooser. A negative value loads a special-stage
 * level prefab from Resources, and a positive value loads a numbered stage level. Set_Start then
 * places the foot, key, door and player from statics that the spawned level's OnEnable writes
 * during Instantiate. GameOver and GameSuccess show the level number and open the End or Success
 * scene, and GameSuccess also raises the saved progress in PlayerPrefs.
 */
using UnityEngine;
using System;

public class ChallengeCtrl : MonoBehaviour {
	public GameObject BG; 
	public Sprite[] StageBG;

	public tk2dTextMesh T_End_lv; 
	public tk2dTextMesh T_Success_lv;

	public GameObject ChooseLv,Player, Player_C, OnFoot, Key, Door, Land;
	public ChallengeLVCtrl[] Level;
	public ChallengeSLVCtrl[] SLevel;

	public ButtonCtrl BTM;
	public GameObject HardGO, HardC, HardE;

	public static int ChallengeLv;

	private void Date_Initial () {
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Main_Challenge;

		// Clears the star count that Star and Star_Fall increment during the level.
		Star.star_getnum = 0;

		if(ChallengeLv == 0) {
			ChooseLv.SetActive(true);
			Player_C.SetActive(false);
			OnFoot.SetActive(false);
			Key.SetActive(false);
			Door.SetActive(false);
			Land.SetActive(false);
		}
		else if(ChallengeLv < 0) {
			BTM.ShowIconTips();
			ChooseLv.SetActive(false);
			Player_C.SetActive(true);		
			Key.SetActive(true);
			Door.SetActive(true);
			Land.SetActive(true);
			
			// The resource index is ChallengeLv + 24. For example, -1 loads "StageS0_Lv23" and -23
			// loads "StageS0_Lv1".
			Instantiate(Resources.Load("StageLv/StageS0/StageS0_Lv"+(ChallengeLv+23+1)), Vector3.zero, Quaternion.identity);
			Set_Start();


			BG.GetComponent<SpriteRenderer>().sprite = StageBG[0];
			BG.gameObject.transform.localScale = new Vector3(1.05f, 1.02f, 1);
			BG.gameObject.transform.localPosition = new Vector3(0, 0, 2);

		}
		else {
			BTM.ShowIconTips();
			ChooseLv.SetActive(false);
			Player_C.SetActive(true);

			// Above level 48 there is no foot, so Set_Start puts the player directly at Start_P
			// without the 0.45 lift.
			if(ChallengeLv > 48) {
				OnFoot.SetActive(false);
			}
			else {
				OnFoot.SetActive(true);
			}
			Key.SetActive(true);
			Door.SetActive(true);
			Land.SetActive(true);
			// The level within the stage is ChallengeLv - StageN*24. For example, StageN 1 with
			// ChallengeLv 30 loads "Stage2/Stage2_Lv6".
			Instantiate(Resources.Load("StageLv/Stage"+(ChallengeChoose.StageN+1)+"/Stage"+ (ChallengeChoose.StageN+1) +"_Lv"+(ChallengeLv - ChallengeChoose.StageN*24)), Vector3.zero, Quaternion.identity);
			Set_Start();

			// The integer Range excludes its maximum, so indices 1 to 7 are picked. Index 0 is
			// used only by the special-stage branch.
			BG.GetComponent<SpriteRenderer>().sprite = StageBG[UnityEngine.Random.Range(1, 8)];
			BG.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1);
			BG.gameObject.transform.localPosition = new Vector3(0, UnityEngine.Random.Range(-1f, 1f), 2);
		}
		
		if(ChallengeChoose.StageN == 2) {
			BG.renderer.material.color = new Color32(161, 161, 161, 255);
		}
		else {
			BG.renderer.material.color = new Color(1, 1, 1, 1);
		}
	}
	
	private void Date_Up () {
		
	}

	private void OnEnable () {
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
		Date_Initial();
	}
	
	private void OnDisable () {
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameSuccess -= GameSuccess;
	}

	private void GameOver () {
		if(LanguageCtrl.LanguageID == 0) {
			// Shows the same per-stage number used to load the level: bare for LanguageID 0,
			// prefixed with "Lv " otherwise.
			T_End_lv.text = (ChallengeLv - ChallengeChoose.StageN*24).ToString();
		}
		else {
			T_End_lv.text = "Lv " + (ChallengeLv - ChallengeChoose.StageN*24).ToString();
		}

		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.End);
	}

	private void GameSuccess () {
		if(LanguageCtrl.LanguageID == 0) {
			T_Success_lv.text = (ChallengeLv - ChallengeChoose.StageN*24).ToString();
		}
		else {
			T_Success_lv.text = "Lv " + (ChallengeLv - ChallengeChoose.StageN*24).ToString();
		}

		// The stored value is the next level to unlock. It is raised to local+1 only when the
		// cleared level is at least the stored value, so replaying an earlier level never lowers
		// it. A missing key reads as 0, so the first clear always writes. For example, stored 5
		// and clearing level 5 gives 6.
		if(!ButtonCtrl.bo_hard) {
			// The special stage (StageN -1) always records normal progress, and its local number
			// is ChallengeLv + 24. Other stages record it only if their "1.4StageUnLock" key
			// exists. Hard mode writes the separate HLV key without that check.
			if(ChallengeChoose.StageN == -1) {
				if(ChallengeLv - ChallengeChoose.StageN*24 >= PlayerPrefs.GetInt("Challenge_LV"+ChallengeChoose.StageN)) {
					PlayerPrefs.SetInt("Challenge_LV"+ChallengeChoose.StageN, ChallengeLv - ChallengeChoose.StageN*24+1);
				}
			}
			else {
				if(PlayerPrefs.HasKey("1.4StageUnLock"+ChallengeChoose.StageN)) {
					if(ChallengeLv - ChallengeChoose.StageN*24 >= PlayerPrefs.GetInt("Challenge_LV"+ChallengeChoose.StageN)) {
						PlayerPrefs.SetInt("Challenge_LV"+ChallengeChoose.StageN, ChallengeLv - ChallengeChoose.StageN*24+1);
					}
				}
			}
		}
		else {
			if(ChallengeLv - ChallengeChoose.StageN*24 >= PlayerPrefs.GetInt("Challenge_HLV"+ChallengeChoose.StageN)) {
				PlayerPrefs.SetInt("Challenge_HLV"+ChallengeChoose.StageN, ChallengeLv - ChallengeChoose.StageN*24+1);
			}
		}

		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Success);
	}
	
	void Update () {
		Date_Up();
	}

	private void Set_Start () {
		OnFoot.transform.position = ChallengeLVCtrl.Start_P;
		Key.transform.position = ChallengeLVCtrl.Key_P;
		Door.transform.position = ChallengeLVCtrl.Door_P;

		// Standing on the foot lifts the player by 0.45, and the tiny z offset puts the player
		// slightly behind Start_P.
		if(OnFoot.activeSelf) {
			Player.transform.position = ChallengeLVCtrl.Start_P + new Vector3(0, 0.45f, 0.0001f);
		}
		else {
			Player.transform.position = ChallengeLVCtrl.Start_P + new Vector3(0, 0f, 0.0001f);
		}
		// PlayerCtrl.P_P receives the final spawn position.
		PlayerCtrl.P_P = Player.transform.position;
	}

	/// <summary>
	/// ContextMenu lets this run from the Inspector. It calls ChangePage.MoveEnd on each active
	/// stage page's child.
	/// </summary>
	[ContextMenu("MoveEnd")]
	public void MoveEnd() {
		GameObject[] StageLv = ChooseLv.GetComponent<ChallengeChoose>().StageLv;

		for(int i = 0; i < StageLv.Length; i ++) {
			Debug.Log("s : " + StageLv[i].name);
			if(StageLv[i].activeSelf) {
				PageMove(StageLv[i]);
			}
		}
	}

	private void PageMove(GameObject go) {
		Debug.Log(" : " + go.name);
		ChangePage ChP = go.GetComponentInChildren<ChangePage>();
		if(ChP != null) {
			ChP.MoveEnd();
		}
	}

	public void ChangeHard () {
		HardGO.renderer.material.color = new Color(1, 1, 1, 1);
		HardC.renderer.material.color = new Color(1, 1, 1, 1);
		HardE.renderer.material.color = new Color(1, 1, 1, 1);
	}
}
