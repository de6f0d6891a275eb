/*
 * Handles the game's button and key input for menus and play screens. Clicks turn into scene
 * changes through SceneCtrl, level identifiers passed to LORMEMEX, and skill or flight events
 * raised through GameEventManager. State shared across screens lives in statics (bo_hard,
 * bo_SkillStay, mLevel, isRecording, isGiveGift) and in private fields (currentLV, mRestart,
 * mNext, currentItem). Level-select handlers set those fields, and the start, success and pause
 * handlers read them later. Levels use one global index, ChallengeCtrl.ChallengeLv, with 24 levels
 * per stage, so the in-stage number is ChallengeLv - 24*StageN.
 */
using UnityEngine;
using System.IO;
using BelviNia.Tools;

public class ButtonCtrl : MonoBehaviour {
	public GameObject NoPower;
	/// <summary>
	/// Awake and both share methods index elements 0 and 1, so this array needs at least two
	/// entries.
	/// </summary>
	public GameObject[] ShareObj;
	public PlayerCtrl cs_PlayerCtrl;
	public tk2dSprite music;
	/// <summary>
	/// Starts as 1 (sound on) on first run; MusicOnOff flips its sign, and Awake shows the second
	/// sprite for any stored value other than 1.
	/// </summary>
	private int musicID;
	public GameObject Bt_Pause;
	public GameObject Player;
	public GameObject P_Player;
	public GameObject BG_Hard;
	public GameObject CtrlStyleChoose;
	public GameObject CtrlStyleChoose1;
	public GameObject CG;

	/// <summary>
	/// Static, so the mode survives scene changes; it picks the "H"/"N" level prefix, the "h"/"n"
	/// image prefix and the difficulty text.
	/// </summary>
	public static bool bo_hard;
	/// <summary>
	/// While true, Update spends one power point and renews the stay skill each time
	/// PlayerCtrl.S_staytime reaches zero.
	/// </summary>
	public static bool bo_SkillStay = false;

	public AudioClip M_Onclick;			//按键
	public AudioClip M_Back;
	public AudioClip M_MainClick;
	public AudioClip BGM_Home;
	public AudioClip BGM_HomeH;

	public Transform IconTipsTrans;
	public Transform ToolTipTrans;

	/// <summary>
	/// Level identifier such as "N1_7" or "H0_3" (prefix, StageN, in-stage number), or
	/// "boss1"/"boss2"; passed to LORMEMEX.StartLevel and FailLevel.
	/// </summary>
	public static string mLevel;

	public GameObject PlayerFly;
	public GameObject PlayerSkill;

	//分享相关
	private string content;
	/// <summary>
	/// Image name built from lv, stage and level, for example "n1_5.jpg" for normal mode, stage 1,
	/// level 5.
	/// </summary>
	private string URL;
	private string stagename;
	private string lv;
	private string hard;

	public static bool isGiveGift;

	//购买相关
	private int mPayIndex = -1;
	private tk2dUIItem currentItem;		//当前选择的关卡
	/// <summary>
	/// When true, GameLVStart restarts through RestartLV instead of a fresh start;
	/// Main_Challenge_LV and RestartLV clear it.
	/// </summary>
	private bool mRestart;
	/// <summary>
	/// GameLVStart builds mLevel from the clicked item's name when this is false and from
	/// ChallengeLv when true.
	/// </summary>
	private bool mNext;					//是否进行下一关卡
	/// <summary>
	/// Global index of the chosen level (25 and 49 for the bosses); RestartLV restores ChallengeLv
	/// from it and the back handlers derive the list page from it.
	/// </summary>
	private int currentLV;

	public static bool isRecording;

	/// <summary>
	/// Holds StageN as it was when BuyStage ran, so the purchase callback writes keys for that
	/// stage.
	/// </summary>
	private int Sn;

	void OnApplicationQuit() {
	}

	void Awake(){
		Application.targetFrameRate = 60;

		// On first run the sound setting is stored as on.
		if(!PlayerPrefs.HasKey("Music")){
			musicID = 1;
			PlayerPrefs.SetInt("Music", musicID);
		}
		else{
			musicID = PlayerPrefs.GetInt("Music");
		}
		if(musicID == 1)
		{
			music.SetSprite("set_btn_sound1");
		}
		else
		{
			music.SetSprite("set_btn_sound2");
		}
	
		// The share objects stay visible only while IsGiveShareGift reports a reward still
		// available.
		if (SingletonBehaviour<SystemModel>.Instance.IsGiveShareGift()) {
			ShareObj[0].SetActive(true);
			ShareObj[1].SetActive(true);
		} else {
			ShareObj[0].SetActive(false);
			ShareObj[1].SetActive(false);
		}
	}
	
	void Start(){
		
	}
	/// <summary>
	/// Subscriptions live only while enabled; OnDisable removes the same six handlers, so a
	/// disabled instance receives no events.
	/// </summary>
	void OnEnable(){
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.CheckIcon += CheckGameIcon;
		GameEventManager.CheckPlayer += CheckPlayer;
		GameEventManager.CheckPlayerAll += CheckPlayerAll;
	}
	
	void OnDisable(){
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameSuccess -= GameSuccess;
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.CheckIcon -= CheckGameIcon;
		GameEventManager.CheckPlayer -= CheckPlayer;
		GameEventManager.CheckPlayerAll -= CheckPlayerAll;
		
	}

	/// <summary>
	/// A value of 0 disables the fly and skill button colliders; any other value enables both.
	/// </summary>
	void CheckPlayerAll(int vaule)
	{
		if(vaule == 0)
		{
			PlayerFly.collider.enabled = false;
			PlayerSkill.collider.enabled = false;
		}
		else 
		{
			PlayerFly.collider.enabled = true;
			PlayerSkill.collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Invoke works by method name, so renaming StartPlayerAll breaks this silently; after time
	/// seconds it broadcasts CheckPlayerAll(1) to every subscribed instance.
	/// </summary>
	public void TriggerPlayerAll(float time)
	{
		Invoke("StartPlayerAll",time);
	}

	void StartPlayerAll()
	{
		GameEventManager.TriggerCheckPlayerAll(1);
	}

	/// <summary>
	/// Zero disables every BoxCollider under IconTipsTrans; any other value enables them all and
	/// then switches the root's own collider back off.
	/// </summary>
	void CheckGameIcon(float value){
		BoxCollider[] boxes = this.IconTipsTrans.GetComponentsInChildren<BoxCollider>();
		if(value == 0f){
			for(int i=0; i<boxes.Length; i++){
				boxes[i].enabled = false;
			}
		}
		else{
			for(int i=0; i<boxes.Length; i++){
				boxes[i].enabled = true;
			}
			// GetComponentsInChildren includes the root object, so the loop above turned this
			// collider on too.
			this.IconTipsTrans.collider.enabled = false;	//防止重生时提示点击暂停形成Icon的遮挡
		}
	}

	void ShowUmengShare()		//友盟分享
	{
		// When offline, the method returns before granting a reward or building any text.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		// Reset on every share attempt; ShareSDKCallBack reads it.
		isGiveGift = false;
		if (SingletonBehaviour<SystemModel>.Instance.IsGiveShareGift()) {
			isGiveGift = true;
			// The reward grants two Clover, refreshes counters through TriggerCheckNum, hides both
			// share objects and records the time through SaveTime.
			DateCtrl.Clover += 2;
			GameEventManager.TriggerCheckNum ();
			ShareObj[0].SetActive(false);
			ShareObj[1].SetActive(false);
			SingletonBehaviour<SignModel>.Instance.SaveTime();
		}

		if(LanguageCtrl.LanguageID == 0)
		{//中文
			if(bo_hard)
			{
				lv="h";
				hard = "(噩梦)";
			}
			else{
				lv="n";
				hard = "(普通)";
			}
		}
		else
		{
			//英文
			if(bo_hard)
			{
				lv="h";
				hard = "(Hell)";
			}
			else{
				lv="n";
				hard = "(Normal)";
			}
		}
		// Example: stage -1 level 5 is stored as ChallengeLv -19, so -19 - 24*(-1) = 5 and URL
		// becomes "n-1_5.jpg" in normal mode. A StageN outside -1..2 leaves stagename unchanged
		// from its previous value.
		if(SceneCtrl.CurrentScene==SceneCtrl.SceneName.Main_Challenge)
		{			
			LORMEMEX.Event("game_sharenormal");
			if(LanguageCtrl.LanguageID == 0)
			{		//中文
				switch(ChallengeChoose.StageN)
				{
					case -1:
					stagename="蘑菇洞穴";
					break;
					
					case 0:
					stagename="荆棘花园";
					break;
					
					case 1:
					stagename="蜘蛛丛林";
					break;
					
					case 2:
					stagename="封印之井";
					break;	
				}
			}
			else
			{			//英文
				switch(ChallengeChoose.StageN)
				{
					case -1:
					stagename="'Mushroom Cave'";
					break;
					
					case 0:
					stagename="'Throne Garden'";
					break;
					
					case 1:
					stagename="'Spider Forest'";
					break;
					
					case 2:
					stagename="'Well of Death'";
					break;	
				}
			}
			if(LanguageCtrl.LanguageID == 0)
			{//中文
				content="手残党勿入！我在《奇妙的森林》顺利通过"+stagename+hard+"第"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN)+"关！快来围观大神操作。";
			}
			else{
				content="Bravo! I cleared the stage "+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN)+" in "+stagename+hard+".";
			}
			URL=lv+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN)+".jpg";
		}

		if(SceneCtrl.CurrentScene==SceneCtrl.SceneName.Main_Thistle)
		{
			LORMEMEX.Event("boss1_sharenormal");
			if(LanguageCtrl.LanguageID == 0)
			{//中文
				content="手残党勿入！我在《奇妙的森林》无尽模式"+hard+"中挑战获得"+DateCtrl.Score+"分，快来挑战我吧！";
			}
			else{
				content="Bravo! I gained "+DateCtrl.Score+" points in the Endless"+hard+" Mode.";
			}
			// The image suffix _1 or _0 follows EndCtrl.bo_newRecord.
			if(EndCtrl.bo_newRecord)
			{
				URL=lv+"0_25_1.jpg";
			}
			else{
				URL=lv+"0_25_0.jpg";
			}
		}
		if(SceneCtrl.CurrentScene==SceneCtrl.SceneName.Main_Spider)
		{
			LORMEMEX.Event("boss2_sharenormal");
			if(LanguageCtrl.LanguageID == 0)
			{//中文
				content="手残党勿入！我在《奇妙的森林》蜘蛛Boss"+hard+"中挑战获得"+DateCtrl.Score+"分，快来挑战我吧！";
			}
			else{
				content="Bravo! I gained "+DateCtrl.Score+" points in Charpter 'BOSS Spider'"+hard+".";
			}
			if(EndCtrl.bo_newRecord)
			{
				URL=lv+"1_25_1.jpg";
			}
			else{
				URL=lv+"1_25_0.jpg";
			}
		}
	}
	
	/// <summary>
	/// Builds the text before the network check; when offline it returns before any reward. Unlike
	/// ShowUmengShare, it leaves isGiveGift untouched.
	/// </summary>
	void ShowVideo(){			//视频分享

		if(LanguageCtrl.LanguageID == 0)
		{//中文
			if(bo_hard)
			{
				lv="h";
				hard = "(噩梦)";
			}
			else
			{
				lv="n";
				hard = "(普通)";
			}
			 switch(ChallengeChoose.StageN)
			{
				case -1:
				stagename="蘑菇洞穴";
				break;
				
				case 0:
				stagename="荆棘花园";
				break;
				
				case 1:
				stagename="蜘蛛丛林";
				break;
				
				case 2:
				stagename="封印之井";
				break;	
			}
		}
		else
		{			//英文
			if(bo_hard)
			{
				lv="h";
				hard = "(Hell)";
			}
			else
			{
				lv="n";
				hard = "(Normal)";
			}
			 switch(ChallengeChoose.StageN)
			{
				case -1:
				stagename="'Mushroom Cave'";
				break;
				
				case 0:
				stagename="'Throne Garden'";
				break;
				
				case 1:
				stagename="'Spider Forest'";
				break;
				
				case 2:
				stagename="'Well of Death'";
				break;	
			}
		}
		LORMEMEX.Event("game_sharevideo");
		if(LanguageCtrl.LanguageID == 0)
		{//中文
			content="手残党勿入！我在《奇妙的森林》顺利通过"+stagename+hard+"第"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN)+"关！快来围观大神操作。";
		}
		else{
			content="Bravo! I cleared the stage "+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN)+" in "+stagename+hard+".";
		}
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		if (SingletonBehaviour<SystemModel>.Instance.IsGiveShareGift()) {
			SingletonBehaviour<SignModel>.Instance.SaveTime();
			DateCtrl.Clover += 2;
			GameEventManager.TriggerCheckNum ();
			ShareObj[0].SetActive(false);
			ShareObj[1].SetActive(false);
		}
	}

	/// <summary>
	/// The pause button stops taking clicks once a run ends, whether by loss or success; ClearAll
	/// restores it.
	/// </summary>
	private void GameOver(){
			Bt_Pause.collider.enabled=false;
	}
	
	private void GameSuccess(){
			Bt_Pause.collider.enabled=false;
	}
	private void ClearAll(){
			Bt_Pause.collider.enabled=true;
	}
	
	/// <summary>
	/// While the player is alive and stay is active, one point is spent each time S_staytime hits
	/// zero; renewal stops once power_left drops below 1. J and K mirror the fly and skill buttons.
	/// </summary>
	void Update () {
		if(PlayerCtrl.bo_alive)
		{
			if(bo_SkillStay && PlayerCtrl.S_staytime<=0 && Power.power_left>=1)
			{
				Power.power_left-=1;
				GameEventManager.TriggerSkill_stay();
			}
		}

		if(Input.GetKeyDown(KeyCode.J))
		{
			FlyOnclick();
		}
		if(Input.GetKeyDown(KeyCode.K))
		{
			SkillOnClick();
		}
	}
	
	void Bt_Down()
	{
			EffectMusicController.Instance.Play(M_Onclick);
	}
	
	void Bt_Back()
	{
			EffectMusicController.Instance.Play(M_Back);
	}

	//成就系统
	void ShowAchievement(){
		if(SceneEvent.CurrentScene == SceneEvent.SceneID.Home){
			LORMEMEX.Event("home_achievement");
		}
		else{
			LORMEMEX.Event("level_achievement");
		}
		DateCtrl.AchieveNum = 0;
		SceneCtrl.Instance.OpenScene (SceneCtrl.SceneName.Achievement);
	}
	
	/// <summary>
	/// Player is reparented to P_Player before the scene reloads, and a paused timeScale of 0 is
	/// restored to 1 so the reloaded scene runs. PlayerCtrl.Stop is called only when paused.
	/// </summary>
	void RestartOnClick()
	{
		DateCtrl.bo_LvTime = false;
		Player.transform.parent = this.P_Player.transform;
		if(Time.timeScale == 0)
		{
			Time.timeScale = 1;
		}
		SingletonBehaviour<SystemModel>.Instance.HideCover();
		SceneCtrl.Instance.ChangeTo(SceneCtrl.CurrentScene, delegate() {
		}, false);
		CameraCtrl.bo_move = false;
		
		PlayerCtrl.bo_alive=false;
		if(PauseCtrl.bo_Pause)
		{
			cs_PlayerCtrl.Stop();
		}
		SpiderCtrl.bo_playanim=false;
		LORMEMEX.StartLevel(mLevel);
	}
	
	/// <summary>
	/// ChallengeLv is set from currentLV before ChangeTo, so the reloaded scene plays that level.
	/// </summary>
	void RestartLV()
	{
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.StartLvTip);
		mRestart = false;
		SingletonBehaviour<SystemModel>.Instance.HideCover();
		ChallengeCtrl.ChallengeLv = currentLV;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.CurrentScene, null, false);
		CameraCtrl.bo_move = false;
		
		PlayerCtrl.bo_alive = false;
		SpiderCtrl.bo_playanim = false;
		LORMEMEX.StartLevel(mLevel);
	}

	/// <summary>
	/// Multiplying by -1 toggles 1 and -1; both controllers then apply the new stored value.
	/// </summary>
	void MusicOnOff()
	{
		musicID*=-1;
		PlayerPrefs.SetInt("Music", musicID);
		PlayerPrefsController.Instance.ChangeBgMusicState();
		PlayerPrefsController.Instance.ChangeSoundEffectState();

		if(musicID == 1)
			music.SetSprite("set_btn_sound1");
		if(musicID == -1)
			music.SetSprite("set_btn_sound2");
	}

	/// <summary>
	/// ChallengeLv 0 makes the list scene open without a running level.
	/// </summary>
	void ChallengeOnClick()	//第一章
	{
		ChallengeCtrl.ChallengeLv=0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, null, false);
	}
	
	/// <summary>
	/// On the first normal-mode visit (Record[0] is 0), the CG in style 1 plays instead of loading
	/// the boss scene.
	/// </summary>
	void ThistleOnClick()	//boss1
	{
		currentLV = 25;
		mLevel = "boss1";
		LORMEMEX.StartLevel(mLevel);
		if(DateCtrl.Record[0]==0 && !bo_hard)
		{
			CGCtrl.style = 1;
			CG.SetActive(true);
		}
		else
		{
			SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Thistle, null, false);
		}
	}
	
	/// <summary>
	/// Same as ThistleOnClick but uses Record[1] and CG style 2, and sets SpiderCtrl.bo_playanim
	/// first.
	/// </summary>
	void SpiderOnClick()	//boss2
	{
		currentLV = 49;
		SpiderCtrl.bo_playanim=true;
		mLevel="boss2";
		LORMEMEX.StartLevel(mLevel);
		if(DateCtrl.Record[1]==0 && !bo_hard)
		{
			CGCtrl.style = 2;
			CG.SetActive(true);
		}
		else
		{
			SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Spider, null, false);
		}
	}
	
	void HomeOnClick()
	{
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Home, null, false);
	}

	void Main_Click()
	{	
		EffectMusicController.Instance.Play (M_MainClick);
		ChallengeCtrl.ChallengeLv=0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, null, false);
	}
	
	/// <summary>
	/// The item's name after its first two characters is the in-stage level; a non-numeric suffix
	/// makes int.Parse throw. Example: suffix "7" in stage 1 gives ChallengeLv 31 and mLevel
	/// "N1_7". The four End_Prop flags are cleared. Level 1 in normal mode outside stage 2 shows CG
	/// style 0 instead of the tooltip.
	/// </summary>
	void Main_Challenge_LV(tk2dUIItem LV)	//关卡列表
	{
			currentItem = LV;
			mRestart = false;
			ChallengeCtrl.ChallengeLv = int.Parse(currentItem.name.Remove(0,2))+ChallengeChoose.StageN*24;
			currentLV = ChallengeCtrl.ChallengeLv;
			End_Prop.bo_slower = false;
			End_Prop.bo_relive = false;
			End_Prop.bo_shield = false;
			End_Prop.bo_smaller = false;

			if(bo_hard)
			{
				mLevel = "H"+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN);
			}
			else{
				mLevel = "N"+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN);
			}
			if(int.Parse(currentItem.name.Remove(0,2)) == 1 && !bo_hard && ChallengeChoose.StageN!=2)
			{
				CGCtrl.style = 0;
				CG.SetActive(true);
			}
			else{
				ShowToolTip();
			}
		EffectMusicController.Instance.Play (M_Onclick);
	}

	/// <summary>
	/// Unless a restart is pending, this closes the start tip, zeroes the DeadCount of the End
	/// scene's EndCtrl and builds mLevel before loading the challenge scene.
	/// </summary>
	void GameLVStart()		//开始挑战关卡
	{
		if(!mRestart)
		{
			SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.StartLvTip);
			SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.End].GetComponent<EndCtrl>().DeadCount=0;
			if(!mNext)
			{
				if(bo_hard)
				{
					mLevel="H"+ChallengeChoose.StageN+"_"+currentItem.name.Remove(0,2);
				}
				else{
					mLevel="N"+ChallengeChoose.StageN+"_"+currentItem.name.Remove(0,2);
				}
			}
			else{
				if(bo_hard)
				{
					mLevel = "H"+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN);
				}
				else{
					mLevel = "N"+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN);
				}
			}
			SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, delegate() {
			}, false);
			LORMEMEX.StartLevel(mLevel);
		}
		else{
			RestartLV();
		}
	}
	
	/// <summary>
	/// The collider is on for t seconds, then ReIconTips turns it off; the parameterless overload
	/// shows the tips with it off.
	/// </summary>
	public void ShowIconTips(float t)
	{
		this.IconTipsTrans.gameObject.collider.enabled = true;
		Invoke("ReIconTips",t);
		this.IconTipsTrans.gameObject.SetActive(true);
	}

	public void ShowIconTips()
	{
		this.IconTipsTrans.gameObject.collider.enabled = false;
		this.IconTipsTrans.gameObject.SetActive(true);
	}

	void ReIconTips()
	{
		this.IconTipsTrans.gameObject.collider.enabled = false;
	}

	/// <summary>
	/// Only acts when leaving hard mode: it switches music, refreshes rewards, level buttons and
	/// counters, and fades BG_Hard out over 0.5 seconds.
	/// </summary>
	void Main_Normal()		//关卡列表正常
	{
		if(bo_hard)
		{
			LORMEMEX.Event("level_normal");
			bo_hard=false;
			BackgroundMusicController.Instance.Play(BGM_Home, 0.5f);
			GameEventManager.TriggerCheckReward();
			iTween.FadeTo(BG_Hard, 0, 0.5f);
			GameEventManager.TriggerCheckLvBt();
			GameEventManager.TriggerCheckNum();
		}
	}
	
	/// <summary>
	/// Requires the PlayerPrefs key "UnLock_Hard"+StageN; without it, or when already hard, nothing
	/// happens.
	/// </summary>
	void Main_Hard(tk2dUIItem bt)	//关卡列表困难
	{
		if(PlayerPrefs.HasKey("UnLock_Hard"+ChallengeChoose.StageN)){
			if(!bo_hard)
			{
				LORMEMEX.Event("level_hard");
				BackgroundMusicController.Instance.Play(BGM_HomeH, 0.5f);
				bo_hard=true;
				GameEventManager.TriggerCheckReward();
				iTween.FadeTo(BG_Hard, 1, 0.5f);
				GameEventManager.TriggerCheckLvBt();
				GameEventManager.TriggerCheckNum();
			}
		}
		else{}
	}
	
	/// <summary>
	/// Zero hides Player and any other value shows it; activeSelf checks skip redundant SetActive
	/// calls.
	/// </summary>
	void CheckPlayer(int value){
		if(value == 0)
		{
			if(Player.activeSelf)
			{
				Player.SetActive(false);
			}
		}
		else
		{
			if(!Player.activeSelf)
			{
				Player.SetActive(true);
			}
		} 
	}
	
	/// <summary>
	/// Icon colliders and the player are hidden before the shop opens; Shop_Close reverses both
	/// after TriggerCheckDate.
	/// </summary>
	void Shop_Open()		//道具
	{
		if(SceneEvent.CurrentScene == SceneEvent.SceneID.Level){
			LORMEMEX.Event("level_skill");
		}
		else{
			LORMEMEX.Event("game_skill");
		}
		GameEventManager.TriggerCheckIcon(0);
		GameEventManager.TriggerCheckPlayer(0);
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Shop);
	}
	
	void Shop_Close()		//道具
	{
		GameEventManager.TriggerCheckDate();
		GameEventManager.TriggerCheckIcon(1);
		GameEventManager.TriggerCheckPlayer(1);
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.Shop);
	}

	void BossReward(){
		LORMEMEX.Event("level_bossreward");
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.BossReward);
	}
	
	void Prop_Open(){		//在关卡中选择道具
		LORMEMEX.Event("game_shop");
		SingletonBehaviour<SystemModel>.Instance.ShowCover();
		GameEventManager.TriggerCheckPlayer(0);
		GameEventManager.TriggerCheckIcon(0);

		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
	}

	/// <summary>
	/// The page uses integer division: levels 1-12 give page 0 and levels 13-24 page 1. For
	/// example, currentLV 37 in stage 1 gives (37-24-1)/12 = 1.
	/// </summary>
	public void Success_Back()
	{
		DateCtrl.bo_LvTime = false;
		if(isRecording) {			//录屏状态下
			isRecording = false;
		}
		ChallengeCtrl.ChallengeLv = 0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, delegate() {
				GameEventManager.TriggerPageMove((currentLV-24*ChallengeChoose.StageN-1)/12);
		}, true);
		if(IconTipsTrans.gameObject.activeSelf)
		{
			this.IconTipsTrans.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Three branches. After stage -1 level 8 or a boss, it returns to the list and shows the new
	/// stage. After level 24 of stage 0 or 1 (ChallengeLv 24 or 48), it increments currentLV and
	/// calls MoveEnd. Otherwise it advances to the next level, except at level 3 of stages 0-2
	/// where a missing unlock key opens StarTarget instead.
	/// </summary>
	void Success_Next()
	{
		if(isRecording) {			//录屏状态下
			isRecording = false;
		}
		End_Prop.bo_slower = false;
		End_Prop.bo_relive = false;
		End_Prop.bo_shield = false;
		End_Prop.bo_smaller = false;
		if((ChallengeChoose.StageN==-1 && ChallengeCtrl.ChallengeLv+24==8)
			|| SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle
			|| SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider)
		{
			ChallengeCtrl.ChallengeLv = 0;
			ChangePage.bo_use=false;
			SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, delegate() {
				ChallengeChoose.Instance.ShowStageM();		//显示新章节
			}, true);
		}
		else if(ChallengeChoose.StageN==0 && ChallengeCtrl.ChallengeLv==24
			|| ChallengeChoose.StageN==1 && ChallengeCtrl.ChallengeLv-24==24)
		{
			currentLV += 1;
			ChallengeCtrl.ChallengeLv = 0;
			SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, delegate() {
				SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Challenge].GetComponent<ChallengeCtrl>().MoveEnd();
			}, true);
		}
		else
		{
			if((ChallengeChoose.StageN==0 && ChallengeCtrl.ChallengeLv==3)
				|| (ChallengeChoose.StageN==1 && ChallengeCtrl.ChallengeLv-24==3)
				|| (ChallengeChoose.StageN==2 && ChallengeCtrl.ChallengeLv-48==3))
			{
				if(!PlayerPrefs.HasKey("1.4StageUnLock"+ChallengeChoose.StageN))
				{

					ChallengeCtrl.ChallengeLv = 0;
					SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, delegate() {
						SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.StarTarget);
					}, true);
				}
				else
				{
					ChallengeCtrl.ChallengeLv+=1;
					currentLV = ChallengeCtrl.ChallengeLv;
					if(bo_hard)
					{
						mLevel = "H"+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN);
					}
					else{
						mLevel = "N"+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN);
					}
					print("++++++++++++"+mLevel);
					LORMEMEX.StartLevel(mLevel);
					SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, delegate() {
					}, false);
				}
			}
			else{
				ChallengeCtrl.ChallengeLv+=1;
				currentLV = ChallengeCtrl.ChallengeLv;
				if(bo_hard)
				{
					mLevel = "H"+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN);
				}
				else{
					mLevel = "N"+ChallengeChoose.StageN+"_"+(ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN);
				}
				print("++++++++++++"+mLevel);
				LORMEMEX.StartLevel(mLevel);
				SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, delegate() {
				}, false);
			}
		}
	}
	
	void ShowToolTip()
	{
		ToolTipTrans.gameObject.SetActive(true);
	}
	/// <summary>
	/// The name after its first nine characters is the style number; style 1 puts the marker at x
	/// -2.9, any other at 1.25.
	/// </summary>
	void Set_GameStyle(tk2dUIItem style)			//操控风格
	{
		SetCtrl.CtrlStyle = int.Parse(style.name.Remove(0,9));
		if(SetCtrl.CtrlStyle == 1)
		{
			CSTransform.SetLocalPositionX(CtrlStyleChoose.transform, -2.9f);
		}
		else
		{
			CSTransform.SetLocalPositionX(CtrlStyleChoose.transform, 1.25f);
		}
	}

	void Set_GameStyle1(tk2dUIItem style)			//操控风格
	{
	}

	/// <summary>
	/// Restores timeScale to 1 before closing the settings scene.
	/// </summary>
	void Set_GameClose()
	{
		Time.timeScale = 1;
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.SetGame);
	}


	void PauseOnClick()
	{
		LORMEMEX.Event("game_pause");
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Pause);
	}

	/// <summary>
	/// Only sets Pause_Common.bo_PlayClick; resuming is left to whatever reads that flag.
	/// </summary>
	void Pause_Play()			//继续游戏
	{
		Pause_Common.bo_PlayClick=true;
	}

	/// <summary>
	/// Resets the run like a restart and also zeroes the player's linear and angular velocity. It
	/// returns to the list page worked out as in Success_Back and reports mLevel to
	/// LORMEMEX.FailLevel.
	/// </summary>
	void Pause_Back()			//返回首页
	{
		DateCtrl.bo_LvTime = false;
		End_Prop.bo_slower = false;
		End_Prop.bo_relive = false;
		End_Prop.bo_shield = false;
		End_Prop.bo_smaller = false;
		Player.transform.parent = this.P_Player.transform;
		Time.timeScale = 1;
		CameraCtrl.bo_move = false;
		PlayerCtrl.bo_alive = false;
		Player.rigidbody.velocity = Vector3.zero;
		Player.rigidbody.angularVelocity = Vector3.zero;
		ChallengeCtrl.ChallengeLv = 0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, delegate() {
				GameEventManager.TriggerPageMove((currentLV-24*ChallengeChoose.StageN-1)/12);
		}, true);
		LORMEMEX.FailLevel(mLevel);
		if(IconTipsTrans.gameObject.activeSelf)
		{
			this.IconTipsTrans.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// On a true callback, this closes StarTarget, writes the unlock key that Success_Next checks
	/// for stage Sn and sets that stage's Challenge_LV to 4. A false callback changes nothing.
	/// </summary>
	void BuyStage(tk2dUIItem s)
	{
		Sn = ChallengeChoose.StageN;
		TJSingleton<TJSDK>.Instance.PayAndroid(6.ToString(), "解锁章节", "6元解锁章节", delegate(bool b) {
			if(b){
				SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.StarTarget);
				PlayerPrefs.SetInt("1.4StageUnLock"+Sn, 0);									//解锁该章节
				PlayerPrefs.SetInt("Challenge_LV"+Sn, 4);			//分章节 解锁每关挑战前面4关
				GameEventManager.TriggerCheckLvBt();
			}
		});
	}

	/// <summary>
	/// Opens only when ChallengeChoose.bo_choosestage allows moving to the next stage.
	/// </summary>
	void StarTarget(){
		if(ChallengeChoose.bo_choosestage){		//可以进行下一章节
			EffectMusicController.Instance.Play (M_Onclick);
			SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.StarTarget);
		}
	}

	void CloseStarTarget(){
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.StarTarget);
	}

	void OpenGiftPackage(){
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.GiftPackage);
	}

	void CloseGiftPackage(){
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.GiftPackage);
	}

	public void HandleChapterPayCallBack(string paycode)
	{
	}

	/// <summary>
	/// Forces CtrlStyle to 1, cancels any running stay skill and flies; when the player is not
	/// alive it also starts the game.
	/// </summary>
	void FlyOnclick()
	{
		SetCtrl.CtrlStyle = 1;
		if(SetCtrl.CtrlStyle == 1)		//飞行
		{
			if(PlayerCtrl.S_staytime>0)
			{
				bo_SkillStay=false;
				PlayerCtrl.S_staytime=0;
			}
			if(PlayerCtrl.bo_alive)
			{
				GameEventManager.TriggerFly();
			}
			else {
				GameEventManager.TriggerFly();
				GameEventManager.TriggerGameStart();
			}
		}
		if(SetCtrl.CtrlStyle == 2)		//技能
		{
			if(PlayerCtrl.bo_alive)
			{
		 		TriggerPropSkill();
			}
		}
	}

	
	/// <summary>
	/// In style 1 this fires the skill for a living player; in style 2 it acts as the fly button.
	/// </summary>
	void SkillOnClick()
	{
		if(SetCtrl.CtrlStyle == 1)		//飞行
		{
			if(PlayerCtrl.bo_alive)
			{
				TriggerPropSkill();
			}
		}
		if(SetCtrl.CtrlStyle == 2)		//技能
		{
			if(PlayerCtrl.S_staytime>0)
			{
				bo_SkillStay=false;
				PlayerCtrl.S_staytime=0;
			}
			if(PlayerCtrl.bo_alive)
			{
				GameEventManager.TriggerFly();
			}
			else {
				GameEventManager.TriggerFly();
				GameEventManager.TriggerGameStart();
			}
		}
	}
	
	/// <summary>
	/// Each skill needs power_left of at least 1. SkillID 0 turns, 1 stays (setting bo_SkillStay so
	/// Update renews it) and 2 crashes; each costs one point and reports achievement 6, 7 or 8.
	/// Without power, NoPower is shown.
	/// </summary>
	void TriggerSkill()
	{		
		if(Power.power_left>=1)
		{		
			switch(SkillDate.SkillID)
			{
			case 0:
				Power.power_left-=1;
				ThistleCtrl.P_direction = PlayerCtrl.P_direction;
				GameEventManager.TriggerSkill_turn();
				DateCtrl.Instance.If_achieve(6,1);
				break;
			case 1:
				bo_SkillStay=true;
				Power.power_left-=1;
				GameEventManager.TriggerSkill_stay();
				DateCtrl.Instance.If_achieve(7,1);
				break;
			case 2:
				Power.power_left-=1;
				GameEventManager.TriggerSkill_crash();
				DateCtrl.Instance.If_achieve(8,1);
				break;
			}
		}
		else
		{
			NoPower.SetActive(true);
		}
	}

	/// <summary>
	/// Prop skills 1-3 fire once without spending power and reset Prop_Skill.skill to 0; a value of
	/// 0 falls back to the power-based TriggerSkill.
	/// </summary>
	void TriggerPropSkill()
	{		
			switch(Prop_Skill.skill)
			{
			case 0:
				TriggerSkill();
				break;
			case 1:
				Prop_Skill.skill = 0;
				ThistleCtrl.P_direction = PlayerCtrl.P_direction;
				GameEventManager.TriggerSkill_turn();
				DateCtrl.Instance.If_achieve(6,1);
				break;
			case 2:
				bo_SkillStay=true;
				Prop_Skill.skill = 0;
				GameEventManager.TriggerSkill_stay();
				DateCtrl.Instance.If_achieve(7,1);
				break;
			case 3:
				Prop_Skill.skill = 0;
				GameEventManager.TriggerSkill_crash();
				DateCtrl.Instance.If_achieve(8,1);
				break;
			}
	}

	/// <summary>
	/// Releasing this button ends a running stay skill only when CtrlStyle is 2; Skill_Up does the
	/// same for style 1.
	/// </summary>
	void Fly_Up()
	{
		if(PlayerCtrl.bo_alive)
		{
			if(SetCtrl.CtrlStyle == 2 && PlayerCtrl.S_staytime > 0)
			{
				bo_SkillStay=false;
				PlayerCtrl.S_staytime=0;
			}
		}
	}

	void Skill_Up()
	{
		if(PlayerCtrl.bo_alive)
		{
			if(SetCtrl.CtrlStyle == 1 && PlayerCtrl.S_staytime > 0)
			{
				bo_SkillStay=false;
				PlayerCtrl.S_staytime=0;
			}
		}
	}

	public void DeleteLastVideo()
	{
	}

	/// <summary>
	/// Returns true only when the file existed and File.Delete completed; a missing file or any
	/// exception returns false.
	/// </summary>
	public bool DeleteFiles(string path)
	{
	
		bool isSucceed = false;
		try
		{
			if (File.Exists(path))
			{
				File.Delete(path);
				isSucceed = true;
			}
		}
		catch
		{
			return isSucceed;
		}
		return isSucceed;
	
	}
	void shareRECCallback(string data)
	{
	}

	void ShareSDKCallBack(string cb)
	{
		if(cb == "true" && isGiveGift && LanguageCtrl.LanguageID == 0)
		{
		}
	}
}
