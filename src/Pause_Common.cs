/*
 * Runs the pause panel on unscaled time. Enabling notes the start time, plays the appear sound and
 * starts the Pause clip. When bo_PlayClick is set to true elsewhere, the next Update starts
 * Pause_Close, and once that clip ends the Pause scene is closed.
 */
using UnityEngine;

public class Pause_Common : MonoBehaviour {
    private float Pausetime;//Pause总时间
    private float PauseStarttime;//Pause开始时间

    public static bool bo_PlayClick;//Play是否被点击
    private bool bo_Close;

    public AudioClip M_Pause_appear;
    public AudioClip M_Bt_appear;
    public AudioClip M_Bt_collision;
    public AudioClip M_Play_appear;
    public AudioClip M_Play_collision;

    void Awake() {
        bo_PlayClick = false;//Play是否被点击
    }

    void OnEnable() {
        PauseStarttime = Time.realtimeSinceStartup;
        EffectMusicController.Instance.Play(M_Pause_appear, 1.0f);
        bo_Close = false;
        // AnimIgnoreTimeScale is used because Time.timeScale is 0 during a pause (see PauseCtrl).
        StartCoroutine(AnimIgnoreTimeScale.Play(animation, "Pause", false));
    }

    void Update() {
        if(bo_PlayClick) {
            bo_PlayClick = false;
            bo_Close = true;

            StartCoroutine(AnimIgnoreTimeScale.Play(animation, "Pause_Close", false));
        }

        // bo_Close holds this back until a close has been asked for; otherwise the test would
        // already pass while Pause_Close is not playing.
        if(bo_Close && !animation.IsPlaying("Pause_Close")) {
            SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.Pause);
        }
    }

    /// <summary> 对音乐进行测试 </summary>
    private void M_Pauese() {
        // realtimeSinceStartup keeps running while timeScale is 0; for example, 3.5 s after
        // OnEnable this prints 1 and 2.
        Pausetime = Time.realtimeSinceStartup - PauseStarttime;
        if(Pausetime > 2.3f)
            print("1");
        if(Pausetime > 3.33f)
            print("2");
        if(Pausetime > 4.56f)
            print("3");
        if(Pausetime > 5.88f)
            print("4");
    }


    private void Bt_appear() {
        EffectMusicController.Instance.Play(M_Bt_appear);
    }

    private void Bt_collision() {
        EffectMusicController.Instance.Play(M_Bt_collision);
    }

    private void Play_appear() {
        EffectMusicController.Instance.Play(M_Play_appear);
    }

    private void Play_collision() {
        EffectMusicController.Instance.Play(M_Play_collision);
    }
}
