/*
 * Drives the stage-selection screen: a swipe changes the static StageN, slides the Stage strip
 * with iTween, enlarges the selected marker and refreshes the arrows. StageN runs from -1 to
 * Stagenum.Length - 2, and the selected marker is always Stagenum[StageN + 1]. Choosing a stage
 * fades the Change overlay in, swaps StageM for the Lv page and the matching level group, then
 * fades it out; BackClick and ShowStageM return to the strip. StageN is static, so other scripts
 * such as the difficulty buttons read the chosen stage from here.
 */
using UnityEngine;
using System.Collections;

public class ChallengeChoose : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake so other scripts can reach this component; if several wake, the last one
	/// assigned is kept.
	/// </summary>
	public static ChallengeChoose Instance;
	
    public GameObject Stage;
	public GameObject StageM;
	public GameObject[] Stagenum;
	public GameObject Lv;
	public GameObject[] StageLv;
	public GameObject	StageS0;
	public GameObject BG_Hard;
	public GameObject Bt_Difficulty;
	public GameObject Change;
	public GameObject ArrowL;
	public GameObject ArrowR;
	
	/// <summary>
	/// Gates the start of a swipe; it is cleared while a stage opens so presses during the fade are
	/// ignored, and set again by Date_Initial and at the end of BackClick.
	/// </summary>
	public bool		bo_move;
	
	public AudioClip Bt_Down;//按钮音
    public AudioClip M_click;
    public AudioClip M_move;
    public AudioClip BGM_Home;
	
    private Vector3 mouseDP;
    private Vector3 mouseP;
    /// <summary>
    /// -1 is the marker at Stagenum[0], whose level page is StageS0 rather than an entry of
    /// StageLv.
    /// </summary>
    public static int StageN = -1;
    
    /// <summary>
    /// True from a press on the strip until a swipe passes the threshold; MoveStage checks it every
    /// frame.
    /// </summary>
    public static bool bo_choosestage;
	
	private void Awake () {
		Instance = this;
	}
	
	//载入游戏数据
	private void Date_Initial() {
		// Clears four End_Prop flags each time the screen is enabled or ShowStageM runs.
		End_Prop.bo_slower = false;
        End_Prop.bo_relive = false;
        End_Prop.bo_shield = false;
        End_Prop.bo_smaller = false;
		
		bo_move = true;
		
		CheckArrow();
	}
	
	private void OnEnable() {
        Date_Initial();
    }
	
	//刷新游戏数据
	private void Date_Up () {
		
	}
	
	//检测关卡左右箭头显示
	private void CheckArrow(){
		// At -1 there is nothing to the left and at Stagenum.Length - 2 nothing to the right; for
		// example with 4 markers the right arrow hides at StageN 2.
		if(StageN == -1){
            ArrowL.SetActive(false);
            ArrowR.SetActive(true);
        }
		else if(StageN == Stagenum.Length - 2){
			ArrowL.SetActive(true);
			ArrowR.SetActive(false);
		}
		else{
			ArrowL.SetActive(true);
			ArrowR.SetActive(true);
		}
	}
	
	private void Update () {
		
		//更新数据帧
		Date_Up();
		
		//上下滑动关卡界面
		if(StageM.activeSelf && ChangePage.bo_use) {
			MoveStage();
		}
		
	}
    private void MoveStage() {
        
        
        // A press starts a swipe only when moving is allowed and SceneCtrl.SecondScenceNum is 0;
        // the press point is taken in world space and flattened to z 0.
        if(Input.GetMouseButtonDown(0) && StageM.activeSelf && bo_move && SceneCtrl.SecondScenceNum == 0) {
            mouseDP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mouseDP.z = 0;
            bo_choosestage = true;

        }
        if(bo_choosestage) {
			
			// mouseP updates only while the button is held; after release the last dragged point
			// is kept.
			if(Input.GetMouseButton(0)){
            	mouseP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}

            // Dragging right by more than 1.2 world units goes to the previous stage; at -1 Move
            // only snaps the strip back to its current place.
            if(mouseP.x - mouseDP.x > 1.2f) {
				bo_choosestage = false;
                if(StageN == -1) {
                    EffectMusicController.Instance.Play(M_move);
                    Move();
                } else {
					EffectMusicController.Instance.Play(M_move);
                    StageN--;
                    Move();
					Scale();
                }
            }
            // Dragging left by more than 1.2 units advances, and at the last stage the strip is
            // just re-snapped.
            if(mouseP.x - mouseDP.x < -1.2f) {
				bo_choosestage = false;
                if(StageN == Stagenum.Length - 2) {
					EffectMusicController.Instance.Play(M_move);
                    Move();
                } else {
					EffectMusicController.Instance.Play(M_move);
                    StageN++;
                    Move();
					Scale();
                }
            }
			
			CheckArrow();
        }
    }

    private void Move() {
       
		// Stages sit 6 local units apart, so StageN 1 puts the strip at x -12 and StageN -1 at x
		// 0.
		iTween.MoveTo(Stage, iTween.Hash(
					 "x", (StageN + 1) * -6,
					 "time", 0.35f,
					 "islocal", true,
					 "easetype", iTween.EaseType.linear
					));
		
		// Only the centred marker keeps its collider, so only it can be clicked.
		foreach(GameObject myStagenum in Stagenum){
				myStagenum.collider.enabled = false;
			}
		Stagenum[StageN + 1].collider.enabled = true;
    }
	
	/// <summary>
	/// Each does the same step as a swipe without needing a press and keeps the same bounds.
	/// </summary>
	private void MoveRight(){//上下箭头控制关卡选择的三个方法
		EffectMusicController.Instance.Play(M_move);
		if(StageN == Stagenum.Length - 2) {
                    Move();
                } else {
                    StageN++;
                    Move();
					Scale();
                }
		CheckArrow();
	}
	
	private void MoveLeft(){
		EffectMusicController.Instance.Play(M_move);
		if(StageN == -1) {
                    Move();
                } else {
                    StageN--;
                    Move();
					Scale();
                }
		CheckArrow();
	}
	
	//设置关卡标记的大小
	private void Scale(){
		// Marker StageN + 1 grows to 0.9 and every other marker shrinks to 0.5, over the same 0.35
		// s as the slide.
		for(int a = 0; a < Stagenum.Length; a++){
			if(StageN + 1 == a){
				iTween.ScaleTo(Stagenum[a], iTween.Hash(
						 "scale", new Vector3(0.9f, 0.9f, 1),
						 "time", 0.35f,
						 "easetype", iTween.EaseType.linear
						));
			}
			else{
				iTween.ScaleTo(Stagenum[a], iTween.Hash(
						 "scale", new Vector3(0.5f, 0.5f, 1),
						 "time", 0.35f,
						 "easetype", iTween.EaseType.linear
						));
			}
		}
	}
	
	//设置几种按钮行为
	private void BT_Down(){//控制按钮声
		EffectMusicController.Instance.Play(Bt_Down);
	}
	
	//渐变显示切换场景
	private IEnumerator PassScene(){
		
		// Fades Change to opaque over 0.5 s, holds until 0.7 s, then fades it out and hides it 0.6
		// s later; it switches no page itself.
		Change.SetActive(true);
		iTween.FadeTo(Change, iTween.Hash(
				 "alpha", 1,
				 "time", 0.5f,
				 "easetype", iTween.EaseType.linear
				));
		
		yield return new WaitForSeconds(0.7f);
		
		iTween.FadeTo(Change, iTween.Hash(
				 "alpha", 0,
				 "time", 0.5f,
				 "easetype", iTween.EaseType.linear
				));
		
		yield return new WaitForSeconds(0.6f);
		
		iTween.Stop(Change);
		
		Change.SetActive(false);
	}
	
	public void ChangtoTarget(){
		// The coroutine is started by name, so it can also be stopped by name.
		StartCoroutine("CtT");
	}
	
	/// <summary>
	/// Opens the stage given by StarTargetCtrl.TargetStage with the same fade sequence as
	/// StageClick, but also sets StageN and picks the level page from TargetLv.
	/// </summary>
	private IEnumerator CtT(){
		
		int temNum = StarTargetCtrl.TargetStage;
		
		LORMEMEX.Event("home_stage"+temNum);
		
		EffectMusicController.Instance.Play(M_click);
		
		bo_move = false;//关闭关卡滑动
		bo_choosestage = false;
		
		Change.SetActive(true);
		iTween.FadeTo(Change, iTween.Hash(
				 "alpha", 1,
				 "time", 0.5f,
				 "easetype", iTween.EaseType.linear
				));		
		
		// The 0.6 s wait lets the 0.5 s fade finish, so the page swap below happens behind an
		// opaque overlay.
		yield return new WaitForSeconds(0.6f);
		
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.StarTarget);
		
		iTween.Stop(Stage);
		
		StageM.SetActive(false);
		
		StageN = StarTargetCtrl.TargetStage;
		
		foreach(GameObject temStageLv in StageLv){
			temStageLv.SetActive(false);
		}
		
		StageS0.SetActive(false);
		//转向特殊关卡
		if(temNum >= 0){//回字形或阶梯
			StageS0.SetActive(false);
			// A stage of 0 or more opens StageLv[stage]; a negative one opens StageS0 instead.
			StageLv[temNum].SetActive(true);
		}
		else{
			StageS0.SetActive(true);
		}
		
		Lv.SetActive(true);
		
		//显示关卡界面大小难度切换按钮
		if(StageN >= 0){
			GameEventManager.TriggerCheckReward();
		}
		
		// Levels up to 12 go to page 0 and later ones to page 1; for example TargetLv 15 triggers
		// page 1.
		if(StarTargetCtrl.TargetLv <= 12){
			GameEventManager.TriggerPageMove(0);
		}
		else{
			GameEventManager.TriggerPageMove(1);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		iTween.FadeTo(Change, iTween.Hash(
				 "alpha", 0,
				 "time", 0.5f,
				 "easetype", iTween.EaseType.linear
				));
		
		yield return new WaitForSeconds(0.6f);
		
		iTween.Stop(Change);
		
		Change.SetActive(false);
		
	}
	
	//关卡选择
	private IEnumerator StageClick(tk2dUIItem bt){
		
		// The stage number is the button name from its sixth character on; int.Parse throws if
		// that remainder is not a whole number, and -1 leads to the StageS0 page.
		int temNum = int.Parse(bt.name.Remove(0, 5));
		
		LORMEMEX.Event("home_stage"+temNum);
		
		EffectMusicController.Instance.Play(M_click);
		
		bo_move = false;//关闭关卡滑动
		bo_choosestage = false;
		
		Change.SetActive(true);
		iTween.FadeTo(Change, iTween.Hash(
				 "alpha", 1,
				 "time", 0.5f,
				 "easetype", iTween.EaseType.linear
				));		
		
		yield return new WaitForSeconds(0.6f);
		
		iTween.Stop(Stage);
		
		StageM.SetActive(false);
		
		foreach(GameObject temStageLv in StageLv){
			temStageLv.SetActive(false);
		}
		
		StageS0.SetActive(false);
		//转向特殊关卡
		if(int.Parse(bt.name.Remove(0, 5)) >= 0){//回字形或阶梯
			StageS0.SetActive(false);
			StageLv[int.Parse(bt.name.Remove(0, 5))].SetActive(true);
		}
		else{
			StageS0.SetActive(true);
		}
		
		Lv.SetActive(true);
		
		//显示关卡界面大小难度切换按钮
		if(StageN >= 0){
			// The reward check runs only for stages 0 and up.
			GameEventManager.TriggerCheckReward();
		}
		
		yield return new WaitForSeconds(0.1f);
		
		iTween.FadeTo(Change, iTween.Hash(
				 "alpha", 0,
				 "time", 0.5f,
				 "easetype", iTween.EaseType.linear
				));
		
		yield return new WaitForSeconds(0.6f);
		
		iTween.Stop(Change);
		
		Change.SetActive(false);
		
	}
	
	//从关卡界面返回关卡选择界面
	public IEnumerator BackClick(){
		
		// Because this is an iterator, calling it does nothing until the caller passes it to
		// StartCoroutine; swiping is re-enabled only after the fade-out ends.
		LORMEMEX.Event("level_back");
		
		Change.SetActive(true);
		iTween.FadeTo(Change, iTween.Hash(
				 "alpha", 1,
				 "time", 0.5f,
				 "easetype", iTween.EaseType.linear
				));
		
		yield return new WaitForSeconds(0.6f);
		
		BG_Hard.renderer.material.color = new Color(1, 1, 1, 0);
		ButtonCtrl.bo_hard = false;
		
		BackgroundMusicController.Instance.Play(BGM_Home, 0.5f);
		
		Lv.SetActive(false);
		
        StageM.SetActive(true);
		this.Move();
        Scale();
		
		yield return new WaitForSeconds(0.1f);
		
		iTween.FadeTo(Change, iTween.Hash(
				 "alpha", 0,
				 "time", 0.5f,
				 "easetype", iTween.EaseType.linear
				));
		
		yield return new WaitForSeconds(0.6f);
		
		iTween.Stop(Change);
		
		Change.SetActive(false);
		
		bo_move = true;
	}
	
	/// <summary>
	/// Returns to the strip at once without a fade and advances StageN by one before sliding, so it
	/// can only be used when a next stage exists: Stagenum[StageN + 1] must stay in range.
	/// </summary>
	public void ShowStageM(){
		BG_Hard.renderer.material.color = new Color(1, 1, 1, 0);
		ButtonCtrl.bo_hard = false;
		
		BackgroundMusicController.Instance.Play(BGM_Home, 0.5f);
		
		Lv.SetActive(false);
		
        StageM.SetActive(true);
		StageN++;
		iTween.MoveTo(Stage, iTween.Hash(
					 "x", (StageN + 1) * -6,
					 "time", 0.35f,
					 "islocal", true,
					 "easetype", iTween.EaseType.linear
					));
		
		foreach(GameObject myStagenum in Stagenum){
				myStagenum.collider.enabled = false;
			}
		Stagenum[StageN + 1].collider.enabled = true;
		
        Scale();
		
		// Date_Initial re-enables swiping and refreshes the arrows for the new StageN.
		Date_Initial();
		
		ChangePage.bo_use = true;
		
	}
}
