using UnityEngine;
using System.Collections;

/// <summary>
/// Gift pack panel (SystemModel.systemTrans[Gift]). SetGiftID picks the pack before the panel opens;
/// it scales in on enable; NO, or the end of a payment, closes it as the sign panel closes its own.
/// </summary>
public class GiftModel : SingletonBehaviour<GiftModel> {

	private static GiftID mGiftID;

	public static void SetGiftID(GiftID id) {
		mGiftID = id;
	}

	void OnEnable() {
		// Starts at zero scale and grows in, as the sign panel does, so a pack closed by Close opens
		// again.
		transform.localScale = Vector3.zero;
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.6f,"easetype",iTween.EaseType.easeOutBack));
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
