/*
 * Fills in the level-complete panel when it is enabled: saves the best time, pays coins and stars
 * measured against the best star count already in PlayerPrefs, runs achievement checks and
 * unlocks, then drops the Challenge panel into view. When that drop finishes, Score shows any
 * one-time item reward and starts Star_appear, which reveals the stars one by one and only then
 * enables the buttons. Saved keys join ChallengeChoose.StageN with the level's place inside its
 * stage, ChallengeCtrl.ChallengeLv - StageN * 24, so levels are numbered in blocks of 24 per
 * stage. OnDisable hides the stars again and closes the banner.
 */
using UnityEngine;
using System.Collections;

public class SuccessCtrl : MonoBehaviour {
	
	public GameObject GetStay;
	public GameObject GetCrash;
	public TextMesh T_currenttime;
	public TextMesh T_recordtime;
	public GameObject[] ThreeBt;
	public GameObject ShareVideo;
	public GameObject PropBt;
	public GameObject Challenge;
	public GameObject[] GetStar;
	public GameObject Bt_Next;
	public GameObject Bt_Restart;
	public tk2dTextMesh moneyT;
	public GameObject moneyP;
	public GameObject PleaseWait;
	
	public AudioClip M_Star_1;
	public AudioClip M_Star_2;
	public AudioClip M_Star_3;
	
	private void Awake () {
		
		// Prepares iTween on Challenge ahead of its first drop-in tween.
		iTween.Init(Challenge);
		
	}
	
	//载入时为各元素赋值
	//载入游戏数据
	private void Date_Initial(){
		
		//关闭道具图片
		GetStay.SetActive(false);
		GetCrash.SetActive(false);
		
		//显示所用时间
		LvUseTime();
		
		//关闭几个按钮
		foreach(GameObject myB in ThreeBt){
			// Buttons stay unclickable until Star_appear ends, so the panel cannot be left while
			// stars are still appearing.
			myB.collider.enabled = false;
		}
		
		ShareVideo.collider.enabled = false;
		PropBt.collider.enabled = false;
		
		// PleaseWait starts with zero Y scale so Score can grow it to full size.
		CSTransform.SetLocalScaleY(PleaseWait.transform, 0);
		PleaseWait.SetActive(false);
		
		moneyP.SetActive(false);
		moneyT.text = string.Empty;
		
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge){
			
			Challenge.SetActive(true);
			// Places the panel 6.6 units above the camera point, ready for OnEnable to bring it
			// down to 0.6 above.
			Challenge.transform.position = new Vector3(CameraCtrl.Camera_P.x, CameraCtrl.Camera_P.y + 6.6f, -2);
		}
		
		//物理题目时记录大关卡是否过关
		if(ChallengeChoose.StageN < 0) {
			if(ChallengeCtrl.ChallengeLv + 24 == 8) {
				DateCtrl.Instance.If_achieve(9, 0);
				Bt_Next.SetActive(true);
				CSTransform.SetLocalPositionX(Bt_Restart.transform, 0);
			}
			else {
				Bt_Next.SetActive(true);
				CSTransform.SetLocalPositionX(Bt_Restart.transform, 0);
			}
			
		}
		else if(ChallengeCtrl.ChallengeLv % 24 == 0) {
			// A level number divisible by 24 runs four achievement checks before showing Next as
			// usual.
			DateCtrl.Instance.If_achieve(11, 0);
			DateCtrl.Instance.If_achieve(13, 0);
			DateCtrl.Instance.If_achieve(15, 0);
			DateCtrl.Instance.If_achieve(17, 0);
			Bt_Next.SetActive(true);
			CSTransform.SetLocalPositionX(Bt_Restart.transform, 0);
		}
		//回字形题目时特殊处理
		else if(ChallengeChoose.StageN == 2 && ChallengeCtrl.ChallengeLv - 24 * ChallengeChoose.StageN == 16) {
			
			// Level 16 of stage 2 (ChallengeLv 64) hides Next, shows PleaseWait and moves Restart
			// to x 1.48.
			PleaseWait.SetActive(true);
			Bt_Next.SetActive(false);
			CSTransform.SetLocalPositionX(Bt_Restart.transform, 1.48f);
		}
		else {
			Bt_Next.SetActive(true);
			CSTransform.SetLocalPositionX(Bt_Restart.transform, 0);
		}
		
		if(!ButtonCtrl.bo_hard) {
			//普通难度下下的球亮星规则
			if(!PlayerPrefs.HasKey("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())) {
				
				
				// A first clear pays 50 coins per star: 3 stars adds 150 coins and 3 to StarAll,
				// and stores 3 under the level's key.
				DateCtrl.Coin += Star.star_getnum * 50;
				
				moneyP.SetActive(true);
				moneyT.text = "+" + (Star.star_getnum * 50).ToString();
				
				DateCtrl.StarAll += Star.star_getnum;
				
				// Negative stages add to StarS0, all others to StarNum[StageN].
				if(ChallengeChoose.StageN < 0) {
					DateCtrl.StarS0 += Star.star_getnum;
				}
				else {
					DateCtrl.StarNum[ ChallengeChoose.StageN ] += Star.star_getnum;
				}
				PlayerPrefs.SetInt("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24), Star.star_getnum);
			}
			//获得更多星
			else {
				// A replay pays only for stars beyond the stored best: going from 1 to 3 stars
				// adds 2 stars and 100 coins, while equal or fewer stars change nothing.
				if(Star.star_getnum > PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24))) {
					
					// Each difference below reads the old stored value, so the SetInt that
					// replaces it has to stay last; moved earlier, every difference would be zero.
					DateCtrl.Coin += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24))) * 50;
					
					moneyP.SetActive(true);
					moneyT.text = "+" + ((Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24))) * 50).ToString();
					
					DateCtrl.StarAll += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24)));
					//分区域记录
					if(ChallengeChoose.StageN < 0) {
						DateCtrl.StarS0 += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24)));
					}
					else {
						DateCtrl.StarNum[ ChallengeChoose.StageN ] += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24)));
					}
					//更新最新数据
					PlayerPrefs.SetInt("Challenge_Star" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24), Star.star_getnum);
				}
			}
		}
		//困难难度下的球亮星规则
		else {
			// Hard mode uses the Challenge_HStar keys and pays 100 coins per star, so 2 stars on a
			// first clear give 200; its stars go to HStarNum[StageN], so StageN must be 0 or more
			// here.
			if(!PlayerPrefs.HasKey("Challenge_HStar" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24))) {
				DateCtrl.Coin += Star.star_getnum * 100;
				
				moneyP.SetActive(true);
				moneyT.text = "+" + (Star.star_getnum * 100).ToString();
				
				DateCtrl.StarAll += Star.star_getnum;
				DateCtrl.HStarNum[ ChallengeChoose.StageN ] += Star.star_getnum;
				
				PlayerPrefs.SetInt("Challenge_HStar" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24), Star.star_getnum);
			}
			//获得更多星
			else {
				if(Star.star_getnum > PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24))) {
					
					DateCtrl.Coin += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24))) * 100;
					
					moneyP.SetActive(true);
					moneyT.text = "+" + ((Star.star_getnum - PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24))) * 100).ToString();
					
					DateCtrl.StarAll += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24)));
					DateCtrl.HStarNum[ ChallengeChoose.StageN ] += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24)));
					
					//更新最新数据
					PlayerPrefs.SetInt("Challenge_HStar" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24), Star.star_getnum);
				}
			}
		}
		
		//记录达成信息
		DateCtrl.Instance.If_achieve(10, 0);
		// These checks run after every completion, at either difficulty.
		DateCtrl.Instance.If_achieve(12, 0);
		DateCtrl.Instance.If_achieve(14, 0);
		DateCtrl.Instance.If_achieve(16, 0);
		DateCtrl.Instance.If_achieve(18, 0);
		
		LORMEMEX.FinishLevel(ButtonCtrl.mLevel);
	}
	
	private void OnEnable () {
		Date_Initial();
			
		// Once StarAll reaches 25, 87 or 145, the matching stage gets Challenge_LV set to 4, only
		// once each because the marker key is written at the same time.
		if(DateCtrl.StarAll >= 25 && !PlayerPrefs.HasKey("1.4StageUnLock0")) {
			PlayerPrefs.SetInt("1.4StageUnLock0", 0);
			PlayerPrefs.SetInt("Challenge_LV0", 4);
		}
		if(DateCtrl.StarAll >= 87 && !PlayerPrefs.HasKey("1.4StageUnLock1")) {
			PlayerPrefs.SetInt("1.4StageUnLock1", 0);
			PlayerPrefs.SetInt("Challenge_LV1", 4);
		}
		if(DateCtrl.StarAll >= 145 && !PlayerPrefs.HasKey("1.4StageUnLock2")) {
			PlayerPrefs.SetInt("1.4StageUnLock2", 0);
			PlayerPrefs.SetInt("Challenge_LV2", 4);
		}
		
		// Score runs only as the oncomplete of this tween, so the stars and the button re-enabling
		// depend on this tween being started.
		if(!PlayerCtrl.bo_isprompt){
			if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge){
				iTween.MoveTo(Challenge, iTween.Hash(
						 "y", CameraCtrl.Camera_P.y + 0.6f,
						 "speed", 5,
						 "easetype", iTween.EaseType.easeOutBack,
						 "oncompletetarget", gameObject, "oncomplete", "Score"
						));
			}
		}
		
		//广告
		switch(GameAddSet.adsState){
		// The banner is shown only when ads are fully on and the banner is ready; OnDisable closes
		// it again.
		case AdsState.All:
			if(BelviNia.Tools.TJSingleton<TJSDK>.Instance.IsBannerReady()){
				BelviNia.Tools.TJSingleton<TJSDK>.Instance.ShowBanner();
			}
			break;
		case AdsState.None:
			break;
		}
	}
	
	private void Score(){
		
		// Same level as the PleaseWait case in Date_Initial; here the sign grows to full size over
		// 1 s.
		if(ChallengeChoose.StageN == 2 && ChallengeCtrl.ChallengeLv - 24 * ChallengeChoose.StageN == 16) {
			iTween.ScaleTo(PleaseWait, new Vector3(1.0f, 1.0f, 1.0f), 1.0f);
		}
		
		
		// Level 24 of stage 0 and of stage 1 each show an item picture only once, guarded by the
		// stay and crash keys.
		if(ChallengeChoose.StageN == 0 && ChallengeCtrl.ChallengeLv - 24 * ChallengeChoose.StageN == 24 && !PlayerPrefs.HasKey("stay")) {
			GetStay.SetActive(true);
			iTween.ScaleTo(GetStay, new Vector3(1.0f, 1.0f, 1.0f), 1.0f);
			PlayerPrefs.SetInt("stay", 1);
		}
		
		if(ChallengeChoose.StageN == 1 && ChallengeCtrl.ChallengeLv - 24 * ChallengeChoose.StageN == 24 && !PlayerPrefs.HasKey("crash")) {
			GetCrash.SetActive(true);
			iTween.ScaleTo(GetCrash, new Vector3(1.0f, 1.0f, 1.0f), 1.0f);
			PlayerPrefs.SetInt("crash", 1);
		}
		
		StartCoroutine("Star_appear");
	}
	
	private void LvUseTime(){
		// The first clear stores the time and later only a smaller one replaces it, so the record
		// line below shows the best stored time; for example stored 12.50 and new 10.30 gives
		// 10.30.
		if(!PlayerPrefs.HasKey("UseTime" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())){
			PlayerPrefs.SetFloat("UseTime" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString(), DateCtrl.LvTime);
		}
		else{
			float temTime = PlayerPrefs.GetFloat("UseTime" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString());
			if(DateCtrl.LvTime < temTime){
				PlayerPrefs.SetFloat("UseTime" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString(), DateCtrl.LvTime);
			}
		}
		
		// LanguageID 0 picks Chinese text and any other value English; both show two decimals.
		if(LanguageCtrl.LanguageID == 0){
			T_currenttime.text = "当前成绩： " + DateCtrl.LvTime.ToString("f2") + "s";
			T_recordtime.text = "最佳成绩： " + PlayerPrefs.GetFloat("UseTime" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString()).ToString("f2") + "s";
		}
		else{
			T_currenttime.text = "Current time: " + DateCtrl.LvTime.ToString("f2") + "s";
			T_recordtime.text = "Best time: " + PlayerPrefs.GetFloat("UseTime" + ChallengeChoose.StageN.ToString() + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString()).ToString("f2") + "s";
		}
	}
	
	//关闭游戏数据时行为
	private void OnDisable () {
		// Stops the tweens on this object and its children.
		iTween.Stop(gameObject, true);
		Challenge.SetActive(false);
		
		foreach(GameObject myStar in GetStar){
			myStar.SetActive(false);
		}
		
		// Stopping by name works because Score started the coroutine by name.
		StopCoroutine("Star_appear");
		
		//关闭广告
		switch(GameAddSet.adsState){
		case AdsState.None:
			
			break;
		case AdsState.All:
			BelviNia.Tools.TJSingleton<TJSDK>.Instance.CloseBanner();
			break;
		}
		
	}
    private IEnumerator Star_appear () {
		// Each earned star lights the next GetStar entry with its own sound, 0.25 s apart; with 0
		// stars only the final 0.25 s wait runs before the buttons are enabled.
		if(Star.star_getnum > 0) {
			EffectMusicController.Instance.Play(M_Star_1);
			GetStar[0].SetActive(true);
			yield return new WaitForSeconds(0.25f);
		}
		if(Star.star_getnum > 1) {
			EffectMusicController.Instance.Play(M_Star_2);
			GetStar[1].SetActive(true);
			yield return new WaitForSeconds(0.25f);
		}
		if(Star.star_getnum > 2) {
			EffectMusicController.Instance.Play(M_Star_3);
			GetStar[2].SetActive(true);
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.25f);
		foreach(GameObject myB in ThreeBt){
			myB.collider.enabled = true;
		}
		
		ShareVideo.collider.enabled = true;
		PropBt.collider.enabled = true;
	}
	
	
	
}
