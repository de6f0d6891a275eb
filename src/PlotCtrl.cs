/*
 * Steps through a four-panel story. Enabling plays Plot1, starts the plot music and marks Plot as
 * the current scene. Each NextClick plays the next panel, and the fourth click switches to the
 * Teach scene; pass switches there at once.
 */
using UnityEngine;

public class PlotCtrl : MonoBehaviour { 
    private int Next_n;

    //sound
    public AudioClip M_plot;
    public AudioClip M_click;

    void OnEnable() {
        Next_n = 0;

        animation.Play("Plot1");
        BackgroundMusicController.Instance.Play(M_plot, 0.7f);

        SceneCtrl.CurrentScene = SceneCtrl.SceneName.Plot;
    }

    void Update() {

    }

    /// <summary>
    /// 按钮按下音效
    /// </summary>
    private void Bt_Down() {
        EffectMusicController.Instance.Play(M_click);
    }


    /// <summary>
    /// 下一步点击
    /// </summary>
    private void NextClick() {
        switch(Next_n) {
            case 0:
                animation.Play("Plot2");
                break;
            case 1:
                animation.Play("Plot3");
                break;
            case 2:
                animation.Play("Plot4");
                break;
            case 3:
                SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Teach, null, false);
                break;
        }
        // Next_n keeps rising after the switch, so later clicks match no case and do nothing.
        Next_n++;
    }


    /// <summary>
    /// 跳过
    /// </summary>
    private void pass() {
        SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Teach, null, false);
    }
}
