/*
 * Level-select button whose level number is parsed from its object name after the first two
 * characters; for example, "Bt12" gives 12. On enable and on each CheckLvBt event, it compares
 * that number with the saved progress for the current stage and mode. It then either unlocks the
 * button and shows stars or greys it out and disables its collider.
 */
using UnityEngine;

public class ChallengeLvBt : MonoBehaviour {
	public tk2dTextMesh LvT;
	public tk2dSprite[] star;
	private tk2dSprite Btsprite;
	private int lv;

	void Awake () {
		Btsprite = this.GetComponent<tk2dSprite>();
		lv = int.Parse(this.gameObject.name.Remove(0, 2));
		LvT.scale = new Vector3(0.75f, 0.75f, 1);
		LvT.text = lv.ToString();
	}

	void OnEnable () {
		GameEventManager.CheckLvBt += CheckLvBt;
		CheckLvBt();
	}

	void OnDisable () {
		GameEventManager.CheckLvBt -= CheckLvBt;
	}

	private void CheckLvBt () {
		if(!ButtonCtrl.bo_hard) {
			// The saved value is the next level to unlock, so lv <= saved means unlocked. With no
			// key GetInt returns 0, and every button stays locked.
			if(lv <= PlayerPrefs.GetInt("Challenge_LV"+ChallengeChoose.StageN)) {
				Btsprite.spriteId = 6;
				collider.enabled = true;
				LvT.gameObject.SetActive(true);

				// The key joins stage and level with no separator; for example, stage 1 level 2
				// reads "Challenge_Star12". The first N star sprites become 4 and the rest 5, so 2
				// stars gives 4, 4, 5.
				if(PlayerPrefs.HasKey("Challenge_Star"+ChallengeChoose.StageN+lv)) {	
					for(int i = 0; i < 3; i ++) {
						if(i < PlayerPrefs.GetInt("Challenge_Star"+ChallengeChoose.StageN+lv)) {
							star[i].spriteId = 4;
						}
						else {
							star[i].spriteId = 5;
						}
					}
				}
				else {
					for(int i = 0; i < 3; i ++) {
						star[i].spriteId = 5;
					}
				}
			}
			else {
				Btsprite.spriteId = 7;
				collider.enabled = false;
				LvT.gameObject.SetActive(false);
			}
		}
		else {
			// Hard mode uses the HLV and HStar keys and the hard button sprite 18. Locked buttons
			// look the same in both modes (sprite 7).
			if(lv <= PlayerPrefs.GetInt("Challenge_HLV"+ChallengeChoose.StageN)) {
				Btsprite.spriteId = 18;
				collider.enabled = true;
				LvT.gameObject.SetActive(true);

				if(PlayerPrefs.HasKey("Challenge_HStar"+ChallengeChoose.StageN+lv)) {	
					for(int i = 0; i < 3; i ++) {
						if(i < PlayerPrefs.GetInt("Challenge_HStar"+ChallengeChoose.StageN+lv)) {
							star[i].spriteId = 4;
						}
						else {
							star[i].spriteId = 5;
						}
					}
				}
				else {
					for(int i = 0; i < 3; i ++) {
						star[i].spriteId = 5;
					}
				}
			}
			else {
				Btsprite.spriteId = 7;
				collider.enabled = false;
				LvT.gameObject.SetActive(false);
			}
		}
	}
}
