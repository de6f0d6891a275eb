/*
 * Fills a per-stage reward popup for ChallengeChoose.StageN with three goals: a best-record
 * target, a total-score target, and a record of 80 that unlocks hard mode. On each enable it sets
 * localized titles, moves to the camera and scales in while NoClick blocks input. It then runs
 * CheckDate, which writes progress text and enables a goal's button collider only when that goal
 * is met. GetReward applies the claimed goal to the DateCtrl counters and reruns CheckDate, so
 * each claim raises the next target. ButtonCtrl.bo_hard switches every read and write to the
 * H-prefixed arrays.
 */
using UnityEngine;
using System.Collections;

public class BossReward : MonoBehaviour {
	
	public TextMesh[] TargetTitle;
	
	public GameObject Bt_Difficulty, BG;
	public GameObject[] Target;
	public GameObject[] Bt_Target;
	public tk2dTextMesh[] targetT;
	public tk2dTextMesh[] rewardT;
	
	public GameObject NoClick;
	
	public tk2dTextMesh reward_lock;
	
	public AudioClip M_back, M_click;
	
	private void OnEnable () 
	{
		if (LanguageCtrl.LanguageID == 0){
			TargetTitle[0].text = "最高分";
			TargetTitle[1].text = "总得分";
			TargetTitle[2].text = "80分解锁";
			TargetTitle[3].text = "噩梦";}
		else
		{
			TargetTitle[0].text = "Record";
			TargetTitle[1].text = "Total score";
			TargetTitle[2].text = "80 unlock";
			TargetTitle[3].text = "Hell";
		}
		
		// ChangePage.bo_use stays false while this popup is open, and OnDisable sets it back to
		// true.
		ChangePage.bo_use = false;
		
		transform.position = new Vector3(CameraCtrl.Camera_P.x,CameraCtrl.Camera_P.y,-1);
		// Reactivates every goal row, which undoes the hard-mode hiding of Target[2] from an
		// earlier opening.
		foreach (GameObject tar in Target){
			tar.SetActive(true);
		}
		StartCoroutine("OpenScene");
		CheckDate();
		
	}
	
	private void OnDisable () {
		ChangePage.bo_use = true;
		
	}
	
	private void Bt_Back(){
		EffectMusicController.Instance.Play(M_back);
	}
	
	private void Bt_Click(){
		EffectMusicController.Instance.Play(M_click);
	}
	
	private void CheckDate(){
		if (!ButtonCtrl.bo_hard){
		// The record target is (BossReward+1)*10, so after two claims (BossReward 2) a record of
		// 25 shows 25/30 and the button stays off.
		targetT[0].text = DateCtrl.Record[ChallengeChoose.StageN].ToString()+"/"+((DateCtrl.BossReward[ChallengeChoose.StageN]+1)*10).ToString();
		rewardT[0].text = "+1";	
		// The score target is 200 + ScoreReward*400, which gives 200, then 600, then 1000.
		targetT[1].text = DateCtrl.ScoreAll[ChallengeChoose.StageN].ToString()+"/"+ (200 + DateCtrl.ScoreReward[ChallengeChoose.StageN]*400).ToString();
		rewardT[1].text = "+2";
		// Progress shown for the unlock goal stops at 80/80 once the record passes 80.
		if (DateCtrl.Record[ChallengeChoose.StageN] <=80){
			targetT[2].text = DateCtrl.Record[ChallengeChoose.StageN].ToString()+"/80";}
		else
		{
			targetT[2].text = "80/80";
		}
		
		if (DateCtrl.Record[ChallengeChoose.StageN] >= (DateCtrl.BossReward[ChallengeChoose.StageN]+1)*10){
			Bt_Target[0].collider.enabled = true;
		}
		else
		{
			Bt_Target[0].collider.enabled = false;
		}
		if (DateCtrl.ScoreAll[ChallengeChoose.StageN] >= 200 + DateCtrl.ScoreReward[ChallengeChoose.StageN]*400){
			Bt_Target[1].collider.enabled = true;
		}
		else
		{
			Bt_Target[1].collider.enabled = false;
		}
		if (DateCtrl.Record[ChallengeChoose.StageN] >= 80){
			Bt_Target[2].collider.enabled = true;
		}
		else
		{
			Bt_Target[2].collider.enabled = false;
		}
		}
		else
		{
			targetT[0].text = DateCtrl.HRecord[ChallengeChoose.StageN].ToString()+"/"+((DateCtrl.HBossReward[ChallengeChoose.StageN]+1)*10).ToString();
			rewardT[0].text = "+1";	
			targetT[1].text = DateCtrl.HScoreAll[ChallengeChoose.StageN].ToString()+"/"+ (200 + DateCtrl.HScoreReward[ChallengeChoose.StageN]*400).ToString();
			rewardT[1].text = "+2";
			// Hard mode has no unlock goal, so its row is hidden and this branch leaves
			// Bt_Target[2] unset.
			Target[2].SetActive(false);
			
			if (DateCtrl.HRecord[ChallengeChoose.StageN] >= (DateCtrl.HBossReward[ChallengeChoose.StageN]+1)*10){
				Bt_Target[0].collider.enabled = true;
			}
			else
			{
				Bt_Target[0].collider.enabled = false;
			}
			if (DateCtrl.HScoreAll[ChallengeChoose.StageN] >= 200 + DateCtrl.HScoreReward[ChallengeChoose.StageN]*400){
				Bt_Target[1].collider.enabled = true;
			}
			else
			{
				Bt_Target[1].collider.enabled = false;
			}
		}
		// Runs after the collider checks, so an already-unlocked stage ends with the unlock button
		// disabled even when its record is 80 or more.
		if (PlayerPrefs.GetInt("UnLock_Hard"+ChallengeChoose.StageN.ToString()) == 1)
		{
			CallBackBossReward();
		}
	}
	
	private void GetReward(tk2dUIItem bt){
		// The goal index is the button name with its first six characters removed and parsed as an
		// integer. A remainder other than 0, 1 or 2 matches no case, and a non-numeric remainder
		// makes int.Parse throw.
		switch (int.Parse(bt.name.Remove(0,6))) {
			case (0):
				if (!ButtonCtrl.bo_hard){
					DateCtrl.BossReward[ChallengeChoose.StageN] ++;
					DateCtrl.Clover +=1;}
				else
				{
					DateCtrl.HBossReward[ChallengeChoose.StageN] ++;
					DateCtrl.Clover +=1;}
				break;
			case (1):
				if (!ButtonCtrl.bo_hard){
					DateCtrl.ScoreReward[ChallengeChoose.StageN] ++;
					DateCtrl.Clover +=2;}
				else
				{
					DateCtrl.HScoreReward[ChallengeChoose.StageN] ++;
					DateCtrl.Clover +=2;
				}
				break;
			case (2):
				// Stores both unlock flags in PlayerPrefs, tells the challenge screen to change
				// difficulty, and then blacks out the button.
				LORMEMEX.Event("boss"+ChallengeChoose.StageN.ToString()+"_unlockhard");
				PlayerPrefs.SetInt("UnLock_Hard"+ChallengeChoose.StageN.ToString(),1);
				PlayerPrefs.SetInt("Challenge_HLV"+ChallengeChoose.StageN.ToString(),1);
				SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Challenge].GetComponent<ChallengeCtrl>().ChangeHard();
				CallBackBossReward();
				break;
		}
		
		// Refreshes text and colliders against the counters just raised.
		CheckDate();
	}
	
	private IEnumerator OpenScene(){
		NoClick.SetActive(true);
		// Starts from zero scale so the tween grows the panel, and NoClick blocks input for the
		// 0.6 s of the animation.
		BG.transform.localScale = Vector3.zero;
		iTween.ScaleTo(BG, iTween.Hash("scale", new Vector3(0.84f,0.97f,1), "time", 0.6f, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(0.6f);
		NoClick.SetActive(false);
	}
	
	private IEnumerator Bt_close(){
		NoClick.SetActive(true);
		iTween.ScaleTo(BG, iTween.Hash("scale", Vector3.zero, "time", 0.6f, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(0.6f);
		NoClick.SetActive(false);
		// Deactivating runs OnDisable, which restores ChangePage.bo_use.
		gameObject.SetActive(false);
	}

	public void CallBackBossReward(){
		reward_lock.text = "已解锁";
		// Turns the unlock button black and disables it; CheckDate calls this for stages already
		// unlocked, and GetReward calls it right after an unlock.
		Bt_Target[2].GetComponent<SpriteRenderer>().color = new Color(0,0,0);
		Bt_Target[2].collider.enabled = false;
	}
}
