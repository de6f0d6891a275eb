/*
 * Plays the shop button animation on enable and deactivates itself when GameStart fires.
 */
using UnityEngine;

public class IconTips : MonoBehaviour {
	public GameObject Bt_shop;

	void OnEnable () {
		GameEventManager.GameStart += Hide;
		Bt_shop.animation.Play();
	}

	void OnDisable(){
		GameEventManager.GameStart -= Hide;

	}
	void Hide(){
			gameObject.SetActive(false);
		}
}
