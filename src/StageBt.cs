/*
 * On enable and on each CheckLvBt event, waits 0.02 seconds and then hides its own renderer and
 * both name renderers while Cover is active. The delay means Cover's state is read after the
 * current event has been handled. OnDisable cancels any pending check.
 */
using UnityEngine;

public class StageBt : MonoBehaviour {
	public GameObject Cover;
	public GameObject[] Name;

	void OnEnable () {
		GameEventManager.CheckLvBt += CheckLvBt;
		CheckLvBt();
	}

	void OnDisable () {
		GameEventManager.CheckLvBt -= CheckLvBt;
		CancelInvoke("Check");
	}

	private void CheckLvBt () {
		Invoke("Check", 0.02f);
	}


	void Check () {
		if(Cover.activeSelf) {
			renderer.enabled = false;
			Name[0].renderer.enabled= false;
			Name[1].renderer.enabled= false;
		}
		else {
			renderer.enabled = true;
			Name[0].renderer.enabled= true;
			Name[1].renderer.enabled= true;
		}
	}
}
