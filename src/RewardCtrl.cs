/*
 * Drives a star-reward chest for the current challenge stage. CheckReward reads the claimed level
 * and collected stars from DateCtrl (the H arrays in hard mode) and shows stars against the next
 * target. It makes the chest clickable and animated only when the target is met. GetReward pays
 * clovers, raises the level and runs the check again.
 */
using UnityEngine;
using BelviNia.Common;

public class RewardCtrl : MonoBehaviour {
	
	private tk2dSprite treasure;
	public tk2dTextMesh StarNum;
	public GameObject Num;
	private int Star_have;
	private int Star_need;
	private int RewardLv;
	
	public AudioClip M_click;


	private void Awake () {
		// Subscribed in Awake and removed only on application quit, so the CheckReward event still
		// reaches a disabled chest and can reactivate it.
		GameEventManager.CheckReward += CheckReward;
		treasure = GetComponent<tk2dSprite>();
	}
	
	private void OnEnable () {
		
		// A negative stage cannot index the DateCtrl arrays, so the chest is hidden and
		// CheckReward is skipped.
		if (ChallengeChoose.StageN < 0)
		{
			transform.gameObject.renderer.enabled = false;
			transform.gameObject.collider.enabled = false;
			Num.SetActive(false);
		}
		else
		{
			transform.gameObject.renderer.enabled = true;
			transform.gameObject.collider.enabled = true;
			Num.SetActive(true);
			CheckReward();
		}
		
	}
	private void OnDisable () {
	}
	
	private void OnApplicationQuit(){
		GameEventManager.CheckReward -= CheckReward;
	}
	private void OnApplicationOuit(){
	}
	
	private void CheckReward(){
		CheckRewardLv();
		SetStar();
		StarNum.text = Star_have.ToString()+"/"+Star_need.ToString();
		// Six levels can be claimed; at level 6 or above, the chest stops animating and
		// deactivates itself.
		if (RewardLv<6)
		{
			gameObject.SetActive(true);
			if (Star_have >= Star_need)
			{
				treasure.spriteId=3;
				collider.enabled = true;
				gameObject.animation.Play();
			}
			else
			{
				treasure.spriteId=0;
				collider.enabled = false;
				if (gameObject.animation.isPlaying)
				{
					gameObject.animation.Stop();
					// Clears the rotation left behind by the stopped animation.
					transform.localEulerAngles = Vector3.zero;
				}
			}
		}
		else
		{
			gameObject.animation.Stop();
			transform.localEulerAngles = Vector3.zero;
			gameObject.SetActive(false);
		}
	}
	private void CheckRewardLv(){
		if (!ButtonCtrl.bo_hard){
			RewardLv = DateCtrl.StarRewaed[ChallengeChoose.StageN];
		}
		else
		{
			RewardLv = DateCtrl.HStarRewaed[ChallengeChoose.StageN];
		}
	}
	private void SetStar(){
		if (!ButtonCtrl.bo_hard){
			Star_have = DateCtrl.StarNum[ChallengeChoose.StageN];		
		}
		else
		{
			Star_have = DateCtrl.HStarNum[ChallengeChoose.StageN];
		}
			// Each level needs 12 more stars than the last: level 0 needs 12, and level 2 needs
			// 36.
			Star_need = (RewardLv+1)*12;
	}
	
	private void GetReward(){
		LORMEMEX.Event("level_starreward");
		EffectMusicController.Instance.Play(M_click);
		if (!ButtonCtrl.bo_hard){
			int num = 0;
			// Every level from 0 to 5 pays one clover in normal mode and two in hard mode.
			switch (RewardLv)
			{
				case (0):
					num = 1;
					break;
				case (1):
					num = 1;
					break;
				case (2):
					num = 1;
					break;
				case (3):
					num = 1;
					break;
				case (4):
					num = 1;
					break;
				case (5):
					num = 1;
					break;
			}
			SingletonBehaviour<TipsSystem>.Instance.ShowTip(0,transform.position);
			DateCtrl.Clover += num;
			DateCtrl.StarRewaed[ChallengeChoose.StageN] ++;
		}
		else
		{
			int num = 0;
			switch (RewardLv)
			{
				case (0):
					num = 2;
					break;
				case (1):
					num = 2;
					break;
				case (2):
					num = 2;
					break;
				case (3):
					num = 2;
					break;
				case (4):
					num = 2;
					break;
				case (5):
					num = 2;
					break;
			}
			SingletonBehaviour<TipsSystem>.Instance.ShowTip(1,transform.position);
			DateCtrl.Clover += num;
			DateCtrl.HStarRewaed[ChallengeChoose.StageN] ++;
		}
		CheckReward();
	}
}
