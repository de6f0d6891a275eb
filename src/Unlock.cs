/*
 * A lock cover that stays visible until its condition is met. In StageLv mode it hides once the
 * saved progress for Stage (normal or hard key, by mode) reaches UnlockTarget. In Star mode it
 * hides once normal plus hard stars for Stage reach UnlockTarget. The object subscribes in Awake
 * and unsubscribes only on application quit, so CheckLvBt still reaches it while inactive and can
 * reactivate it.
 */
using UnityEngine;

public class Unlock : MonoBehaviour {
	public enum Style {
		StageLv,
		Star
	}

	public bool bo_Stage;
	public Style s;
	public int UnlockTarget, Stage;
	

	void Awake () {
		GameEventManager.CheckLvBt += CheckLvBt;
	}

	void OnEnable () {
		CheckLvBt();
	}

	void OnDisable () {
	}

	void OnApplicationQuit () {
		GameEventManager.CheckLvBt -= CheckLvBt;
	}

	private void CheckLvBt () {
		if(s == Style.StageLv) {
			if(!ButtonCtrl.bo_hard) {
				// With no saved key the cover stays shown. A saved value of at least UnlockTarget
				// hides it; for example, target 10 with saved 10 hides it.
				if(PlayerPrefs.HasKey("Challenge_LV"+Stage)) {
					if(PlayerPrefs.GetInt("Challenge_LV"+Stage) >= UnlockTarget) {
						this.gameObject.SetActive(false);
					}
					else {
						this.gameObject.SetActive(true);
					}
				}
				else {
					this.gameObject.SetActive(true);
				}
			}
			else {
				if(PlayerPrefs.HasKey("Challenge_HLV"+Stage)) {
					if(PlayerPrefs.GetInt("Challenge_HLV"+Stage) >= UnlockTarget) {
						this.gameObject.SetActive(false);
					}
					else {
						this.gameObject.SetActive(true);
					}
				}
				else {
					this.gameObject.SetActive(true);
				}
			}
		}

		if(s == Style.Star) {
			// For example, 12 normal plus 5 hard stars gives 17, which is below a target of 20, so
			// the cover stays shown.
			if(DateCtrl.StarNum[Stage] + DateCtrl.HStarNum[Stage] < UnlockTarget) {
				this.gameObject.SetActive(true);
			}
			else {
				this.gameObject.SetActive(false);
			}
		}
	}
}
