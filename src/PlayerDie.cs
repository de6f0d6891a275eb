/*
 * Runs the revive popup shown on death: an icon bobbing above the death point, a revive button
 * with a clover price, and a clip bar that empties as time runs out. The static reliveNum picks
 * the price (1, 5, 10, 15 or 20 clovers for 0 to 4), rises after each revive, and is reset to 0 by
 * the GameOver event. On a first death, marked by the firstDead pref being 0, the price reads 0,
 * the button is not clickable, and appearTip plays only a short timer preview. Otherwise appear
 * fades the popup in and runs the three-second bar, then triggers game over unless Relive has
 * already started restart.
 */
using UnityEngine;
using System.Collections;

public class PlayerDie : MonoBehaviour {
	
	public TextMesh ReviveT;
	public GameObject clover;
	public GameObject player;
	public GameObject Bt_relive;
	public tk2dTextMesh price;
	private GameObject Player;
	public tk2dTextMesh RelivePrice;
	public tk2dClippedSprite Rtime;
	private float RtimeX;
	/// <summary>
	/// Shared by every popup instance: the count of paid revives in the current run, or -1 during a
	/// first death.
	/// </summary>
	public static int reliveNum;
	private Vector3 Die_P;
	private float height;
	private bool bo_reduce = false;
	private bool bo_openProp = false;
	
	private Rect ClipRect;
	private ButtonCtrl btnCtrl;
	
	public AudioClip M_click;
	private Vector3 restartP;
	
	private void Awake(){
		// Reused by Update on every frame so a new Rect is not built each time.
		ClipRect = new Rect(0,0,0,0);
		GameObject ButtonM = GameObject.Find("ButtonM");
		if (ButtonM != null){
		btnCtrl = ButtonM.GetComponent<ButtonCtrl>();
		}
	}
	
	private void OnEnable ()
	{
		GameEventManager.GameOver += GameOver;
		Player = GameObject.FindGameObjectWithTag("Player");
		if (LanguageCtrl.LanguageID == 0){
			ReviveT.text = "复活";
		}
		else 
		{
			ReviveT.text = "Revive";
		}
		switch (reliveNum)
		{
			case (0):
				RelivePrice.text = "1";
				break;
			case (1):
				RelivePrice.text = "5";
				break;
			case (2):
				RelivePrice.text = "10";
				break;
			case (3):
				RelivePrice.text = "15";
				break;
			case (4):
				RelivePrice.text = "20";
				break;
			default:
				break;
				
		}
		if (PlayerPrefs.GetInt("firstDead",0) == 0){
			RelivePrice.text = "0";
			// -1 is the only reliveNum value that Relive accepts for the first-death revive.
			reliveNum = -1;
		}
		// A popup below y=0 places the button higher and lifts the bobbing icon by 0.4.
		if (transform.position.y <0)
		{
			Bt_relive.transform.SetLocalPositionY(1.3f);
			height = 0.4f;
		}
		else
		{
			Bt_relive.transform.SetLocalPositionY(0.8f);
			height = 0;
		}
		RtimeX = 0;
		bo_reduce = false;
		Rtime.ClipRect = new Rect(0,0,1,1);
		transform.SetPositionZ(-1.6f);
		// All four parts start fully transparent so the appear coroutines can fade them in.
		clover.renderer.material.color = new Color(1,1,1,0);
		player.renderer.material.color = new Color(1,1,1,0);
		Bt_relive.renderer.material.color = new Color(1,1,1,0);
		price.renderer.material.color = new Color(1,1,1,0);
		if (PlayerPrefs.GetInt("firstDead",0) == 0){
			Bt_relive.collider.enabled = false;
			StartCoroutine("appearTip");} 
		else{
			Bt_relive.collider.enabled = true;
			StartCoroutine("appear");}
		// Die_P is captured after the Z change and serves as the base height for the bob loop.
		Die_P = transform.position;
		bo_openProp = false;
		
		MoveUp();
	}
	
	private void OnDisable ()
	{
		// Stopping the tweens also breaks the MoveUp/MoveDown loop, which would otherwise keep
		// rescheduling itself.
		GameEventManager.GameOver -= GameOver;
		iTween.Stop(clover);
		iTween.Stop(player);
		iTween.Stop(Bt_relive);
		iTween.Stop(price.gameObject);
		StopCoroutine("appear");
		StopCoroutine("restart");
	}
	
	private void Bt_Click(){
		EffectMusicController.Instance.Play(M_click);
	}	
	
	private void GameOver(){
		reliveNum = 0;
		
	}
	
	private void Update ()
	{
		if (bo_reduce)
		{
			// The clip moves left by a third of its width per second, so the bar is empty three
			// seconds after bo_reduce is set; after 1.5 s, x is -0.5.
			RtimeX -= Time.deltaTime/3;
			ClipRect.x = RtimeX;
			ClipRect.y = 0;
			ClipRect.width = 1;
			ClipRect.height = 1;
			Rtime.ClipRect = ClipRect;			
		}
		// While End_Prop.bo_open is set, the countdown is paused and reset. When the flag clears,
		// the bar is refilled and appear restarts from its fade-in.
		if (End_Prop.bo_open && !bo_openProp)
		{
			bo_openProp = true;
			StopCoroutine("appear");
			RtimeX = 0;
			bo_reduce = false;
		}
		if (bo_openProp && !End_Prop.bo_open)
		{
			ClipRect.x = 0;
			ClipRect.y = 0;
			ClipRect.width = 1;
			ClipRect.height = 1;
			Rtime.ClipRect = ClipRect;
			bo_openProp = false;
			StartCoroutine("appear");
		}
	}
	
	private void MoveUp(){
		// Raises the icon 0.1 above its base over one second and chains to MoveDown on completion,
		// which chains back here.
		iTween.MoveTo(player, iTween.Hash("y", Die_P.y+height+0.1f,"time", 1f,"easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveDown"));
	}
	
	private void MoveDown(){
		iTween.MoveTo(player, iTween.Hash("y", Die_P.y+height,"time", 1f,"easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveUp"));
	}
	
	public void Relive(){
		LORMEMEX.Event("game_relive");
		if (PlayerPrefs.GetInt("firstDead",0) == 0){
			// A first-death revive still deducts one clover.
			if (reliveNum == -1 &&DateCtrl.Clover >= 1){
				DateCtrl.Clover -= 1;
				GameEventManager.TriggerCheckNum();
				StartCoroutine("restart");
			}
		}
		else{
			// The tier comes from reliveNum, and each tier needs at least its own price in
			// clovers.
			if (reliveNum == 0 &&DateCtrl.Clover >= 1)
			{
				DateCtrl.Clover -= 1;
				LORMEMEX.Use("relive1",1,1);
				DateCtrl.Instance.If_achieve(5,1);
				GameEventManager.TriggerCheckNum();
				StartCoroutine("restart");
			}
			else if (reliveNum == 1 &&DateCtrl.Clover >= 5)
			{
				DateCtrl.Clover -= 5;
				LORMEMEX.Use("relive5",1,5);
				DateCtrl.Instance.If_achieve(5,5);
				GameEventManager.TriggerCheckNum();
				StartCoroutine("restart");
			}
			else if (reliveNum == 2 &&DateCtrl.Clover >= 10)
			{
				DateCtrl.Clover -= 10;
				LORMEMEX.Use("relive10",1,10);
				DateCtrl.Instance.If_achieve(5,10);
				GameEventManager.TriggerCheckNum();
				StartCoroutine("restart");
			}
			else if (reliveNum == 3 &&DateCtrl.Clover >= 15)
			{
				DateCtrl.Clover -= 15;
				LORMEMEX.Use("relive15",1,15);
				DateCtrl.Instance.If_achieve(5,15);
				GameEventManager.TriggerCheckNum();
				StartCoroutine("restart");
			}
			else if (reliveNum == 4 &&DateCtrl.Clover >= 20)
			{
				DateCtrl.Clover -= 20;
				LORMEMEX.Use("relive20",1,20);
				DateCtrl.Instance.If_achieve(5,20);
				GameEventManager.TriggerCheckNum();
				StartCoroutine("restart");
			}
			else
			{
				// When clovers fall short for the current tier, this opens the Prop scene with its
				// shop flag set, and Update pauses the countdown while that screen is open.
				SingletonBehaviour<SystemModel>.Instance.ShowCover();
				End_Prop.bo_showshop = true;
				SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
			}
		}
	}
	
	private IEnumerator restart(){
		DateCtrl.Instance.If_achieve(3,1);
		// The camera speed is twice the distance back to the start, so the camera covers that
		// distance in 0.5 s, the same time as the tweens; at 6 units apart the speed is 12.
		CameraCtrl.speed = Mathf.Abs(ChallengeLVCtrl.Start_P.x - CameraCtrl.Camera_P.x)*2;
		GameEventManager.TriggerCheckPlayerAll(0);
		btnCtrl.ShowIconTips(0.5f);
		End_Prop.bo_relive = true;
		
		Bt_relive.collider.enabled = false;
		StopCoroutine("appear");
		GameEventManager.TriggerClearAll();
		GameEventManager.TriggerRelive();
		CameraCtrl.bo_move = false;
		
		iTween.FadeTo(clover, 0, 0.5f);
		iTween.FadeTo(player, 0, 0.5f);
		iTween.FadeTo(Bt_relive, 0, 0.5f);
		iTween.FadeTo(price.gameObject, 0, 0.5f);
		
		Player.collider.enabled = false;
		iTween.ScaleTo(Player, Vector3.zero, 0.5f);
		// Stages 2 and -1 respawn exactly on the start point, and every other stage respawns 0.45
		// higher.
		if (ChallengeChoose.StageN == 2 || ChallengeChoose.StageN == -1)
		{
			restartP = new Vector3(0,0,0.0001f);
		}
		else
		{
			restartP = new Vector3(0,0.45f,0.0001f);
		}
		iTween.MoveTo(Player, iTween.Hash("position", ChallengeLVCtrl.Start_P + restartP, "time", 0.5f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.5f);
		
		// The player is switched off and on around the teleport, and PlayerCtrl.P_P is updated to
		// the new position.
		Player.SetActive(false);
		Player.transform.position = ChallengeLVCtrl.Start_P + restartP;
		PlayerCtrl.P_P = Player.transform.position;
		Player.SetActive(true);
		// Capped at 4 so every later revive keeps the 20-clover price.
		if (reliveNum < 4)
		{
			reliveNum = reliveNum + 1;
		}
		
		CameraCtrl.bo_move = true;
		btnCtrl.TriggerPlayerAll(0.5f);
		
		this.Recycle();
	}
	
	private IEnumerator appear(){
		iTween.FadeTo(clover, 1, 0.5f);
		iTween.FadeTo(player, 1, 0.5f);
		iTween.FadeTo(Bt_relive, 1, 0.5f);
		iTween.FadeTo(price.gameObject, 1, 0.5f);
		yield return new WaitForSeconds(0.5f);
		bo_reduce = true;
		// One second after the bar starts, the popup fades out over two seconds, ending as the bar
		// empties, and then game over fires.
		yield return new WaitForSeconds(1f);
		iTween.FadeTo(clover, 0, 2f);
		iTween.FadeTo(player, 0, 2f);
		iTween.FadeTo(Bt_relive, 0, 2f);
		iTween.FadeTo(price.gameObject, 0, 2f);
		yield return new WaitForSeconds(2f);
		GameEventManager.TriggerGameOver();
		this.Recycle();
	}
	private IEnumerator appearTip(){
		iTween.FadeTo(clover, 1, 0.5f);
		iTween.FadeTo(player, 1, 0.5f);
		iTween.FadeTo(Bt_relive, 1, 0.5f);
		iTween.FadeTo(price.gameObject, 1, 0.5f);
		yield return new WaitForSeconds(0.5f);
		// Lets the bar shrink for only 0.2 s and leaves it there; this coroutine never triggers
		// game over.
		bo_reduce = true;
		yield return new WaitForSeconds(0.2f);
		bo_reduce = false;
	}
}
