/*
 * Toggles a settings panel: each click flips this button's Z rotation and slides Set_choose
 * between local y 0.3 (closed) and opensize (open); OnEnable resets it to closed.
 */
using UnityEngine;
using BelviNia.Tools;

public class SetCtrl : MonoBehaviour {

	public GameObject Set_choose;
	bool bo_open;
	public float opensize;
	/// <summary>
	/// Static, so the chosen control style is shared by every instance and survives this object
	/// being disabled.
	/// </summary>
	public static int CtrlStyle = 0;
	public GameObject CtrlStyleChoose;
	void OnEnable(){
		bo_open = false;
		CSTransform.SetEulerAnglesZ (transform, 180);
		CSTransform.SetLocalPositionY(Set_choose.transform,0.3f);
		// As Set_GameStyle does: CtrlStyle 1 places the selector at x -2.9; any other value at 1.25.
		if(CtrlStyle!=1){
			CSTransform.SetLocalPositionX(CtrlStyleChoose.transform,1.25f);
		}else{
			CSTransform.SetLocalPositionX(CtrlStyleChoose.transform,-2.9f);
		}
	}

	void BtDown(){

	}

	void Set_Game(){
		SceneCtrl.Instance.OpenScene (SceneCtrl.SceneName.SetGame);
	}

	void SetOnClick(){
		// Stopping the running tween first keeps a half-finished slide from fighting the new one
		// when clicks come quickly.
		iTween.Stop (Set_choose);
		if (!bo_open) {
			CSTransform.SetEulerAnglesZ (transform, 0);
			iTween.MoveTo (Set_choose,iTween.Hash("y",opensize,"speed",8,"easetype",iTween.EaseType.linear,"islocal",true));
			bo_open=true;
		} else {
			CSTransform.SetEulerAnglesZ (transform, 180);
			iTween.MoveTo (Set_choose, iTween.Hash("y",0.3f,"speed",8,"islocal",true,"easetype",iTween.EaseType.linear));
			bo_open=false;
		}
	}
}
