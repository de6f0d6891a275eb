/*
 * Tells the player how many stars the current stage still needs and finds the first level without
 * three stars. With SDK state None or Ads it only hides jiesuoGo and returns, so the page lock and
 * text are skipped. GetStar stores the target stage and level, then asks ChallengeChoose to switch
 * to them.
 */
using UnityEngine;

public class StarTargetCtrl : MonoBehaviour
{
    public tk2dTextMesh starT;

    public AudioClip M_click;

    public static int TargetStage;
    public static int TargetLv;
    public GameObject jiesuoGo;
    void OnEnable()
    {

        // None and Ads return here; Pay, PayAndAds and Test go on to the lock and the star text.
        switch (GameAddSet.sdkState)
        {
            case GameSDKState.Pay:
            case GameSDKState.PayAndAds:
            case GameSDKState.Test:

                break;
            case GameSDKState.None:
            case GameSDKState.Ads:
                jiesuoGo.SetActive(false);
                return;
        }
        ChangePage.bo_use = false;
        if (LanguageCtrl.LanguageID == 0)
        {
            CSTransform.SetLocalPositionX(starT.gameObject.transform, -0.7f);
        }
        else
        {
            CSTransform.SetLocalPositionX(starT.gameObject.transform, 1.14f);
        }
       
        
        // Remaining stars = stage threshold minus total stars: 25, 87 or 145 for stages 0, 1 and
        // 2; for example, 30 stars in stage 1 shows 57. Other stage numbers leave the text
        // unchanged.
        switch (ChallengeChoose.StageN)
        {
            case 0:
                starT.text = (25 - DateCtrl.StarAll) + "";
                break;
            case 1:
                starT.text = (87 - DateCtrl.StarAll) + "";
                break;
            case 2:
                starT.text = (145 - DateCtrl.StarAll) + "";
                break;
        }
    }



    void OnDisable()
    {
        ChangePage.bo_use = true;   
    }

    void BtDown()
    {
        EffectMusicController.Instance.Play(M_click);
    }

    void GetStar()
    {
        GetTarget();
        ChallengeChoose.Instance.ChangtoTarget();
    }

    /// <summary>
    /// Scans stage -1, levels 1 to 8, then stages 0 to 2, levels 1 to 24, reading keys such as
    /// "Challenge_Star-13" or "Challenge_Star012". The first level below 3 stars wins, and an unset
    /// key reads 0. If every level has 3 stars, TargetStage and TargetLv keep their old values.
    /// </summary>
    void GetTarget()
    {
        for (int i = -1; i <= 2; i++)
        {
            if (i == -1)
            {
                for (int j = 1; j <= 8; j++)
                {
                    if (PlayerPrefs.GetInt("Challenge_Star" + i + j) < 3)
                    {
                        TargetStage = i;
                        TargetLv = j;
                        return;
                    }
                }
            }
            else
            {
                for (int j = 1; j <= 24; j++)
                {
                    if (PlayerPrefs.GetInt("Challenge_Star" + i + j) < 3)
                    {
                        TargetStage = i;
                        TargetLv = j;
                        
                        return;
                    }
                }
            }

        }
    }

}
