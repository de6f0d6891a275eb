/*
 * A tutorial object shown only outside hard mode, which fades out over 1 second on GameStart. In
 * hard mode, deactivating inside OnEnable runs OnDisable, which removes the subscription just
 * added.
 */
using UnityEngine;

public class Lv_teach : MonoBehaviour {

	void OnEnable () {
		GameEventManager.GameStart += GameStart;

		if(ButtonCtrl.bo_hard) {
			this.gameObject.SetActive(false);
		}
		else {
			this.gameObject.SetActive(true);
		}
	}

	void OnDisable () {
		GameEventManager.GameStart -= GameStart;

		iTween.Stop(this.gameObject);
	}

	private void GameStart () {
		iTween.FadeTo(this.gameObject, 0, 1);
	}
}
