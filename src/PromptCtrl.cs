using UnityEngine;
using BelviNia.Tools;

public class PromptCtrl : MonoBehaviour {
    public GameObject bg;
    //sound
    public AudioClip M_click;

    void OnEnable() {
        // Pauses the game behind the popup; OnDisable sets it back to 1, not to any slowed rate.
        Time.timeScale = 0;
        CSTransform.SetPositionX(transform, CameraCtrl.Camera_P.x);//保持对齐
        // Bt_Close scales the whole popup to zero, so scale is reset here or the next showing
        // would stay invisible.
        transform.localScale = Vector3.one;//************重新设置scale

        bg.transform.localScale = Vector3.zero;
        // Needs ignoretimescale because timeScale is 0 now; 1.1 gives a slight overshoot pop.
        iTween.ScaleTo(bg, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1),
                                       "time", 0.6f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
    }

    void OnDisable() {
        Time.timeScale = 1;
        iTween.Stop(bg);
    }

    void Bt_Close() {
        EffectMusicController.Instance.Play(M_click);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero,
                                                "time", 0.6f, "easetype", iTween.EaseType.easeInBack,
                                                "oncomplete", "CloseScene", "oncompletetarget", gameObject, "ignoretimescale", true));
    }

    /// <summary>
    /// 关闭弹窗
    /// </summary>
    void CloseScene() {
        // When StageN is not -1 and the BossReward screen is active, the boss reward
        // callback runs as the popup closes.
        if(ChallengeChoose.StageN != -1) {
            var bossReward = SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.BossReward];
            if(bossReward.activeSelf) {
                bossReward.GetComponent<BossReward>().CallBackBossReward();
            }
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 选关界面返回到挑战界面
    /// </summary>
    private void MoveToChallenge() {
        // Closes the popup first (its OnDisable restores the time scale the change waits on), resets
        // the challenge level before switching; MoveEnd runs as the callback after the change.
        gameObject.SetActive(false);
        ChallengeCtrl.ChallengeLv = 0;
        SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, () => {
            SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Challenge].GetComponent<ChallengeCtrl>().MoveEnd();
        }, false);
    }
}
