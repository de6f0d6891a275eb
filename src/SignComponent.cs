/*
 * Drives the daily sign-in panel, which scales up from zero on enable and fills each SignItemModel
 * from SignModel's day states. OK calls SignModel.onSignDayState with today's index. SignModel's
 * handler marks that day signed and calls back HandleDayState, which grants rewards into DateCtrl
 * and hides the button.
 */
using UnityEngine;
using System.Collections;

public class SignComponent : MonoBehaviour {
	public tk2dUIItem Btn_OK;   
	public tk2dUIItem Btn_NO;
	public SignItemModel[] SignItems;
	public ItemRewardComponent mItemReward;

	private bool isOpen;
	public AudioClip M_back;
	public AudioClip M_click;

	void OnEnable() {

		// This increment is paired with the decrement in OnDisable, so every enable must be
		// matched by a disable to keep the count balanced.
		SceneCtrl.SecondScenceNum+=1;
		ChallengeChoose.bo_choosestage=false;
		transform.localScale = Vector3.zero;
		InitSign();
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.6f,"easetype",iTween.EaseType.easeOutBack
			,"oncomplete","ShowComplete"));
	}

	public void Show(){
		// isOpen stays true until ShowComplete, so calls during the 0.6-second scale-in are
		// ignored, as are calls made before SignModel has set mInitflag.
		if(isOpen) return;
		if( !SingletonBehaviour<SignModel>.Instance.mInitflag ) return;
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
		isOpen = true;
		InitSign();
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.6f,"easetype",iTween.EaseType.easeOutBack
			,"oncomplete","ShowComplete","oncompletetarget",gameObject));
	}

	void ShowComplete(){
		isOpen = false;
	}

	public void OnDisable() {
		isOpen = false;
		SceneCtrl.SecondScenceNum-=1;
		ChallengeChoose.bo_choosestage=true;
		iTween.Stop(gameObject);
	}

	void Bt_back()
	{
		EffectMusicController.Instance.Play(M_back);
	}
	
	void Bt_Down() 
	{		
		EffectMusicController.Instance.Play(M_click);
	}

	private void HandleBtnOK() {
		if( SignModel.onSignDayState != null ) {
			SignModel.onSignDayState( SingletonBehaviour<SignModel>.Instance.signDaysCount );
			// This runs only when a handler is subscribed. The same day index is stored in
			// PropFeedBack.SpriteID before that scene opens.
			PropFeedBack.SpriteID=SingletonBehaviour<SignModel>.Instance.signDaysCount;
			SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.PropFeedBack);
		}
	}

	public void HandleBtnNO() {
		StartCoroutine("Close");
	}
	
	public IEnumerator Close()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,"time",0.6f,"easetype",iTween.EaseType.easeInBack));
		// Waits the tween's full 0.6 seconds before deactivating, which then runs OnDisable.
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
		SingletonBehaviour<SystemModel>.Instance.HideCover();
	}

	//if firstsignday  init sign var and component
	private void InitSign() {
		SignState[] states = SingletonBehaviour<SignModel>.Instance.SignDaysState;
		// The loop walks the model's seven states, so SignItems needs at least that many entries.
		for (int i = 0; i < states.Length ;i++) {
			SignItems[i].InitSignItem(states[i]);
		}
	}

	//when click OK Btn , we signend the daynumber 
	public void HandleDayState( int dayNum ) {
		//change sign button sprite 
		SignItems[dayNum].InitSignItem(SingletonBehaviour<SignModel>.Instance.SignDaysState[dayNum]);
		// dayNum is zero-based. For example, day 2 adds 10 Clover and 1500 Coin, and indexes
		// outside 0 to 6 grant nothing.
		switch(dayNum ) {
		case 0:
			DateCtrl.Smaller+=2;
			DateCtrl.Slower+=2;
			break;
		case 1:
			DateCtrl.Smaller+=2;
			DateCtrl.Slower+=2;
			DateCtrl.Coin+=1000;
			break;
		case 2:
			DateCtrl.Clover+=10;
			DateCtrl.Coin+=1500;
			break;
		case 3:
			DateCtrl.Smaller+=2;
			DateCtrl.Slower+=2;
			DateCtrl.Shield+=1;
			break; 
		case 4:
			DateCtrl.Shield+=3;
			DateCtrl.Coin+=2000;
			break;
		case 5:
			DateCtrl.Smaller+=4;
			DateCtrl.Slower+=4;
			DateCtrl.Shield+=2;
			DateCtrl.Coin+=1500;
			break;
		case 6:
			DateCtrl.Smaller+=6;
			DateCtrl.Slower+=6;
			DateCtrl.Shield+=4;
			DateCtrl.Coin+=3000;
			DateCtrl.Clover+=10;
			break;
		default:
			break;
		}

 		GameEventManager.TriggerCheckNum();
		Btn_OK.gameObject.SetActive(false); 
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
