using UnityEngine;
using System.Collections;

/// <summary>
/// Gift pack panel (SystemModel.systemTrans[Gift]). SetGiftID picks the pack before the panel opens;
/// NO, or the end of a payment, closes it as the sign panel closes its own.
/// </summary>
public class GiftModel : SingletonBehaviour<GiftModel> {

	private static GiftID mGiftID;

	public static void SetGiftID(GiftID id) {
		mGiftID = id;
	}

	public void HandleBtnNO() {
		StartCoroutine("Close");
	}

	//處理payCode 回傳
	public void HandleGiftCallBack(string paycode) {
		Debug.Log("Gift " + mGiftID + " pay code " + paycode);
		HandleBtnNO();
	}

	IEnumerator Close()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,"time",0.6f,"easetype",iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
		SingletonBehaviour<SystemModel>.Instance.HideCover();
	}
}
