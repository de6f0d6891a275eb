/*
 * Pauses the game while the object is enabled: time stops and Pause_Com is shown. Disabling clears
 * bo_Pause, hides Pause_Com and restores time.
 */
using UnityEngine;

public class PauseCtrl : MonoBehaviour {
    public GameObject Pause_Com;
    public static bool bo_PlayClick;//Play是否被点击
    public static bool bo_Pause; //是否是开启状态
	
    void Awake () {
        bo_PlayClick = true;
	}

    void OnEnable() {
        bo_Pause =true;//pause开启
        transform.position = CameraCtrl.Camera_P;//保持对齐
        CSTransform.SetPositionZ(transform, 0);//保持对齐

        Time.timeScale = 0;//停止TimeScale
        Pause_Com.SetActive(true);//碰撞器开启
    }

    void OnDisable() {        
        bo_Pause = false;
        // Resumes at 0.75 instead of 1 while End_Prop.bo_slower is set, so a slowed run stays
        // slowed after the pause.
        if(End_Prop.bo_slower) {
            Time.timeScale = 0.75f;//开启TimeScale
        }
        else {
            Time.timeScale = 1;//开启TimeScale
        }
        Pause_Com.SetActive(false);//碰撞器关闭
    }
}
