/*
 * Shows and hides the gift and sign-in panels held in systemTrans, with a cover object activated
 * behind the Show variants. It also forwards gift payment callbacks and share-gift checks to
 * components on those panels. Update maps several keys to opening panels or spawning a test tip.
 */
using UnityEngine;

public class SystemModel : SingletonBehaviour<SystemModel> {

	/// <summary>
	/// These values double as indexes into systemTrans, so Gift must sit at element 0 and Sign at
	/// element 1.
	/// </summary>
	public enum SystemID
	{
		Gift,
		Sign
	}

	public Transform[] systemTrans;

	public SignComponent Sign;

	public Transform CoverTrans;
	// Use this for initialization
	void Start () {
	
	}

	//show systemModel
	public void ShowGift(GiftID id) {
		ShowCover();
		GiftModel.SetGiftID(id);
		systemTrans[(int)SystemID.Gift].gameObject.SetActive(true);
	}

	public void ShowLargeGift() {
		ShowCover();
		GiftModel.SetGiftID(GiftID.Large);
		systemTrans[(int)SystemID.Gift].gameObject.SetActive(true);
	}

	public void ShowSign() {
		ShowCover();
		systemTrans[(int)SystemID.Sign].gameObject.SetActive(true);
		// Enabling the component as well as its object ensures SignComponent.OnEnable runs.
		systemTrans[(int)SystemID.Sign].GetComponent<SignComponent>().enabled = true;
	}

	/// <summary>
	/// Unlike the Show methods, this does not activate the cover.
	/// </summary>
	public void OpenSystem(SystemID systemid) {
		systemTrans[(int)systemid].gameObject.SetActive( true );

	}

	public void CloseSystem(SystemID systemid) {
		systemTrans[(int)systemid].gameObject.SetActive( false );
	}

	public void ShowCover() {
		CoverTrans.gameObject.SetActive(true);
	}

	public void HideCover() {
		CoverTrans.gameObject.SetActive(false);
	}

	//處理payCode 回傳
	public void HandleGiftPayCallBack(string paycode) {
		// The GiftModel must be on the same object as the Gift panel transform.
		systemTrans[(int)SystemID.Gift].GetComponent<GiftModel>().HandleGiftCallBack(paycode);
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.GetKeyDown(KeyCode.N) ) {
			ShowGift(GiftID.Novice);
		}
		if( Input.GetKeyDown(KeyCode.S) ) {
			ShowGift(GiftID.Super);
		}
		if( Input.GetKeyDown(KeyCode.L) ) {
			ShowGift(GiftID.Large);
		}
		if( Input.GetKeyDown(KeyCode.H)) {
			Debug.Log("1");
		}
		if( Input.GetKeyDown(KeyCode.M) ) {
			Debug.Log("1");
			ShowSign();
		}
		if(Input.GetKeyDown(KeyCode.T)){
			// The T key spawns a test tip with sprite 0 at the manager's origin.
			SingletonBehaviour<BelviNia.Common.TipsSystem>.Instance.ShowTip(0,Vector3.zero);
		}

	}

	public bool IsGiveShareGift() {
		return systemTrans[(int)SystemID.Sign].GetComponent<SignModel>().IsGiveShareGift();
	}
}
