/*
 * Builds the end-of-run panel each time this object is enabled. Date_Initial first writes the run
 * score and the stage's best into the labels. It then adds the score to the stage total and stores
 * a new best, using the normal or the hard tables as ButtonCtrl.bo_hard selects. It may also open
 * BossReward the first time each of the two main modes ends. OnEnable then animates either the
 * Thistle panel or the Challenge panel into view, and OnDisable stops the tweens and hides both
 * panels for the next run.
 */
using UnityEngine;

public class EndCtrl : MonoBehaviour
{
    public GameObject Thistle;
    public GameObject Challenge;
    public GameObject newRecord;
    public tk2dTextMesh scoreT;
    public tk2dTextMesh recordT;
    public int DeadCount = 0;

    /// <summary>
    /// Static so other classes can read it; reset to false on every Date_Initial and set only when
    /// the score strictly beats the stored best.
    /// </summary>
    public static bool bo_newRecord;
    /// <summary>
    /// Prepares iTween on both panels before the first OnEnable starts tweening them.
    /// </summary>
    private void Awake()
    {
        iTween.Init(Thistle);
        iTween.Init(Challenge);
    }
    void Date_Initial()
    {
        bo_newRecord = false;
        newRecord.SetActive(false);
        if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider)
        {
            scoreT.text = DateCtrl.Score.ToString();
            if (!ButtonCtrl.bo_hard)
            {
                // The stage total grows on every run, but the best changes only on a strict
                // increase: with a best of 50, a score of 50 adds to the total and shows no
                // new-record marker.
                DateCtrl.ScoreAll[ChallengeChoose.StageN] += DateCtrl.Score;
                if (DateCtrl.Score > DateCtrl.Record[ChallengeChoose.StageN])
                {
                    DateCtrl.Record[ChallengeChoose.StageN] = DateCtrl.Score;
                    bo_newRecord = true;
                    newRecord.SetActive(true);
                }
                recordT.text = DateCtrl.Record[ChallengeChoose.StageN].ToString();
            }
            else
            {
                DateCtrl.HScoreAll[ChallengeChoose.StageN] += DateCtrl.Score;
                if (DateCtrl.Score > DateCtrl.HRecord[ChallengeChoose.StageN])
                {
                    DateCtrl.HRecord[ChallengeChoose.StageN] = DateCtrl.Score;
                    bo_newRecord = true;
                    newRecord.SetActive(true);
                    // Only the hard branch fires TriggerCheckNum when a new best is set.
                    GameEventManager.TriggerCheckNum();
                }
                recordT.text = DateCtrl.HRecord[ChallengeChoose.StageN].ToString();
            }
            //end界面出现引导
            if (PlayerPrefs.GetInt("firstThistle", 0) == 0 || PlayerPrefs.GetInt("firstSpider", 0) == 0){
                if (DateCtrl.Score >= 0) {
                    if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle) {
                        if (PlayerPrefs.GetInt("firstThistle") == 0){
                            SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.BossReward);
                        }
                        PlayerPrefs.SetInt("firstThistle", 1);
                    } else {
                        if (PlayerPrefs.GetInt("firstSpider") == 0) {
                            SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.BossReward);
                        }
                        PlayerPrefs.SetInt("firstSpider", 1);
                    }
                }
            }

            Thistle.SetActive(true);
            // Starts at zero scale so the ScaleTo in OnEnable grows it to full size, 0.6 above the
            // camera and at z -2 in front of the scene.
            Thistle.transform.localScale = new Vector3(0, 0, 0);
            Thistle.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y + 0.6f, -2);
        }
        if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge)
        {
            Challenge.SetActive(true);
            // Placed 6.6 above the camera; the MoveTo in OnEnable slides it down to 0.6 above, 6
            // units at speed 5.
            Challenge.transform.position = new Vector3(CameraCtrl.Camera_P.x, CameraCtrl.Camera_P.y + 6.6f, -2);
        }
        // Reached for every scene, including ones that match neither branch above.
        LORMEMEX.FailLevel(ButtonCtrl.mLevel);
    }



    void OnEnable()
    {
        // Must run before the tweens so each panel already has its start scale and position.
        Date_Initial();
        if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider)
        {
            iTween.ScaleTo(Thistle, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f,
           "easetype", iTween.EaseType.easeOutBack, "oncomplete", "CallBackMoveEnd", "oncompletetarget", gameObject));
        }
        if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge)
        {
            iTween.MoveTo(Challenge, iTween.Hash("y", CameraCtrl.Camera_P.y + 0.6f,
                "speed", 5, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "CallBackMoveEnd", "oncompletetarget", gameObject));
        }

        // Counts enables of this end panel on this instance; ShowGiftAndShop may wrap it back to
        // 1.
        DeadCount++;
        Debug.Log("Dead Count : " + DeadCount);
        ShowGiftAndShop();

    }

    void CallBackMoveEnd()
    {
        if (ButtonCtrl.isRecording)
        {
        }
    }

    void ShowGiftAndShop()
    {
        // Skipped while Main_Spider or Main_Thistle is active. In that case
        // DeadCount keeps growing without being wrapped.
        if (!SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Spider].activeSelf && !SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Thistle].activeSelf)
        {
            // Values 1 to 5 leave the count as is; any other value, such as 6, resets it to 1, so
            // the count cycles through 1 to 5.
            switch (DeadCount)
            {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    if (PlayerPrefs.GetInt("Challenge_LV0") > 2)
                    {
                    }
                    break;
                case 4:
                    break;
                case 5:
                    break;
                default:
                    DeadCount = 1;
                    break;

            }
        }
    }


    void OnDisable()
    {
        // The true argument includes children in the stop. Hiding both panels makes the next
        // enable start from Date_Initial's state.
        iTween.Stop(gameObject, true);
        Thistle.SetActive(false);
        Challenge.SetActive(false);
    }
}
