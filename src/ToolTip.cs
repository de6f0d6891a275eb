/*
 * Runs the popup shown before a challenge level. On enable it resets state, shows the level number
 * within its stage and scales in with iTween. When the scale starts it refreshes the skill panel
 * for SkillDate.SkillID and shows the cover; when it finishes, closing is allowed. PropBuy
 * reserves at most one of each prop per opening, decrementing stock. Hide refunds every reserved
 * prop and clears the End_Prop flags once closing is allowed.
 */
using UnityEngine;

public class ToolTip : MonoBehaviour
{
    public tk2dTextMesh LVNum;
    public Transform TurnTrans;
    public Transform StayTrans;
    public Transform CrashTrans;
    private bool bo_open = true, mCancel = false;
    public AudioClip M_back, M_click;

    /// <summary>
    /// Starts at zero scale so the scale-in tween grows the popup from nothing. mCancel stays false
    /// until that tween completes.
    /// </summary>
    private void Date_Initial()
    {
        bo_open = true;
        mCancel = false;
        transform.localScale = Vector3.zero;
        transform.position = new Vector3(0, 0, -1.5f);

        LVNum.text = ChallengeCtrl.ChallengeLv.ToString();

        // Levels above 24 are shown relative to the stage: ChallengeLv 30 with StageN 1 shows 6.
        // Negative levels are shifted up by 24, so -3 shows 21.
        if(ChallengeCtrl.ChallengeLv > 24)
        {
            LVNum.text = (ChallengeCtrl.ChallengeLv - 24 * ChallengeChoose.StageN).ToString();
        }

        if(ChallengeCtrl.ChallengeLv < 0)
        {
            LVNum.text = (ChallengeCtrl.ChallengeLv + 24).ToString();
        }

        LVNum.Commit();
    }

    private void OnEnable()
    {
        // Kept false while the popup is open and set back to true in OnDisable.
        ChangePage.bo_use = false;
        Date_Initial();
        GameEventManager.CheckSkill += CheckSkill;

        // Stops any running tween first, so reopening restarts the 0.6 s scale-in after a 0.1 s
        // delay. CanClick runs at the start and CanCancel at completion.
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f,
            "easetype", iTween.EaseType.easeOutBack, "islocal", true, "delay", 0.1f,
            "onstart", "CanClick", "onstarttarget", gameObject,
            "oncomplete", "CanCancel", "oncompletetarget", gameObject));
    }

    private void Bt_Back()
    {
        EffectMusicController.Instance.Play(M_back);
    }
    private void Bt_Click()
    {
        EffectMusicController.Instance.Play(M_click);
    }
    /// <summary>
    /// Also reactivates the popup if it was switched off before the tween started.
    /// </summary>
    void CanClick()
    {
        GameEventManager.TriggerCheckSkill();
        SingletonBehaviour<SystemModel>.Instance.ShowCover();
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
    }

    /// <summary>
    /// Until this runs, Hide ignores close requests.
    /// </summary>
    void CanCancel()
    {
        mCancel = true;
    }

    void OnDisable()
    {
        ChangePage.bo_use = true;
        bo_open = false;
        SingletonBehaviour<SystemModel>.Instance.HideCover();
        GameEventManager.CheckSkill -= CheckSkill;
    }

    void CheckSkill()
    {
        // SkillID 0 shows the turn panel, 1 the stay panel and 2 the crash panel. Any other value
        // falls back to the turn panel.
        switch (SkillDate.SkillID)
        {
            case 0:
                TurnTrans.gameObject.SetActive(true);
                CrashTrans.gameObject.SetActive(false);
                StayTrans.gameObject.SetActive(false);
                break;
            case 1:
                TurnTrans.gameObject.SetActive(false);
                CrashTrans.gameObject.SetActive(false);
                StayTrans.gameObject.SetActive(true);
                break;
            case 2:
                TurnTrans.gameObject.SetActive(false);
                CrashTrans.gameObject.SetActive(true);
                StayTrans.gameObject.SetActive(false);
                break;
            default:
                TurnTrans.gameObject.SetActive(true);
                CrashTrans.gameObject.SetActive(false);
                StayTrans.gameObject.SetActive(false);
                break;
        }
        GameEventManager.TriggerCheckNum();
    }

    /// <summary>
    /// The pressed button's name selects the prop. A prop already reserved this opening is ignored.
    /// Otherwise one is taken from stock and its End_Prop flag set; with no stock, the Prop scene
    /// is opened instead.
    /// </summary>
    void PropBuy(tk2dUIItem bt)
    {
        string propName = bt.gameObject.name;
        if (propName == "slower")
        {
            if (!End_Prop.bo_slower)
            {
                if (DateCtrl.Slower > 0)
                {
                    End_Prop.bo_slower = true;
                    DateCtrl.Slower--;
                    LORMEMEX.Use("slower", 1, 8.0);
                    GameEventManager.TriggerCheckNum();
                }
                else
                    SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
            }
        }
        if (propName == "shield")
        {
            if (!End_Prop.bo_shield)
            {
                if (DateCtrl.Shield > 0)
                {
                    End_Prop.bo_shield = true;
                    DateCtrl.Shield--;
                    LORMEMEX.Use("shield", 1, 10.0);
                    GameEventManager.TriggerCheckNum();
                }
                else
                    SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
            }
        }
        if (propName == "smaller")
        {
            if (!End_Prop.bo_smaller)
            {
                if (DateCtrl.Smaller > 0)
                {
                    End_Prop.bo_smaller = true;
                    DateCtrl.Smaller--;
                    LORMEMEX.Use("smaller", 1, 8.0);
                    GameEventManager.TriggerCheckNum();
                }
                else
                    SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
            }
        }
    }

    /// <summary>
    /// Deactivating the popup here triggers OnDisable. Each reserved prop is then returned to stock
    /// and its flag cleared, undoing what PropBuy took.
    /// </summary>
    public void Hide()
    {
        if (mCancel == true)
        {
            ChallengeCtrl.ChallengeLv = 0;
            gameObject.SetActive(false);
            if (End_Prop.bo_smaller)
                DateCtrl.Smaller++;
            if (End_Prop.bo_shield)
                DateCtrl.Shield++;
            if (End_Prop.bo_slower)
                DateCtrl.Slower++;
            End_Prop.bo_smaller = false;
            End_Prop.bo_shield = false;
            End_Prop.bo_slower = false;
        }
    }
}
