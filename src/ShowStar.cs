/*
 * Shows a star count on a tk2dTextMesh and toggles a Lock object for one of four stage entries
 * chosen by s. The check runs when the object is enabled and each time GameEventManager raises
 * CheckLvBt while it stays enabled. For stage0, stage1 and stage2, an entry unlocks once the total
 * star count reaches its threshold. Unlocking is recorded in PlayerPrefs under a Challenge_LV key,
 * after which the entry shows that stage's own stars instead.
 */
using UnityEngine;

public class ShowStar : MonoBehaviour {

    public enum stage { 
        stageS0,
        stage0,
        stage1,
        stage2
    }

    public stage s;
    public GameObject Lock;
    /// <summary>
    /// Filled in Awake, which runs before OnEnable, so CheckStarLock can use it on the first
    /// enable.
    /// </summary>
    tk2dTextMesh starnum;

	// Use this for initialization
	void Awake () {
        starnum = GetComponent<tk2dTextMesh>();
	}
	
    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means disabled entries never refresh;
        // the immediate check covers changes made while the entry was disabled.
        GameEventManager.CheckLvBt += CheckLvBt;
        CheckStarLock();
    }

    void OnDisable()
    {
        GameEventManager.CheckLvBt -= CheckLvBt;
    }

    void CheckLvBt()
    {
        CheckStarLock();
    }

    void CheckStarLock()
    {
            // stageS0 has no lock and always shows StarS0 out of 24.
            if (s == stage.stageS0)
            {
                Lock.SetActive(false);
                starnum.text = DateCtrl.StarS0.ToString() + "/24";
            }

            //第一关卡解锁
            if (s == stage.stage0)
            {
                // A missing key means the stage is still locked, so the total star count is
                // compared with the threshold. For example, StarAll 30 is not below 25, so the key
                // is set to 1, the refresh is raised, and the entry shows StarNum[0] plus
                // HStarNum[0] out of 144.
                if (!PlayerPrefs.HasKey("Challenge_LV0"))
                {
                    Lock.SetActive(true);
                    if (DateCtrl.StarAll < 25)
                    {
                        starnum.text = DateCtrl.StarAll.ToString() + "/25";
                    }
                    else
                    {
                        //解鎖Lv1
                        if (!PlayerPrefs.HasKey("Challenge_LV0") || PlayerPrefs.GetInt("Challenge_LV0") < 1)
                        {
                            // Once this key exists, every later check for this entry takes the
                            // else branch below, so the threshold is not tested again.
                            PlayerPrefs.SetInt("Challenge_LV0", 1);
                            //刷新 UI
                            GameEventManager.TriggerCheckLvBt();
                        }

                        Lock.SetActive(false);
                        starnum.text = (DateCtrl.StarNum[0] + DateCtrl.HStarNum[0]).ToString() + "/144";
                    }
                }
                else
                {
                    Lock.SetActive(false);
                    starnum.text = (DateCtrl.StarNum[0] + DateCtrl.HStarNum[0]).ToString() + "/144";
                }
            }

            //第二关卡解锁
            if (s == stage.stage1)
            {
                if (!PlayerPrefs.HasKey("Challenge_LV1"))
                {
                    Lock.SetActive(true);
                    if (DateCtrl.StarAll < 87)
                    {
                        starnum.text = DateCtrl.StarAll.ToString() + "/87";
                    }
                    else
                    {
                        //解鎖Lv2
                        if (!PlayerPrefs.HasKey("Challenge_LV1") || PlayerPrefs.GetInt("Challenge_LV0") < 1)
                        {
                            PlayerPrefs.SetInt("Challenge_LV1", 1);
                            //刷新 UI
                            GameEventManager.TriggerCheckLvBt();
                        }

                        Lock.SetActive(false);
                        starnum.text = (DateCtrl.StarNum[1] + DateCtrl.HStarNum[1]).ToString() + "/144";
                    }
                }
                else
                {
                    Lock.SetActive(false);
                    starnum.text = (DateCtrl.StarNum[1] + DateCtrl.HStarNum[1]).ToString() + "/144";
                }
            }

            //第三关卡解锁
            if (s == stage.stage2)
            {
                if (!PlayerPrefs.HasKey("Challenge_LV2"))
                {
                    Lock.SetActive(true);
                    if (DateCtrl.StarAll < 145)
                    {
                        starnum.text = DateCtrl.StarAll.ToString() + "/145";
                    }
                    else
                    {
                        //解鎖Lv3
                        if (!PlayerPrefs.HasKey("Challenge_LV2") || PlayerPrefs.GetInt("Challenge_LV1") < 1)
                        {
                            PlayerPrefs.SetInt("Challenge_LV2", 1);
                            //刷新 UI
                            GameEventManager.TriggerCheckLvBt();
                        }

                        Lock.SetActive(false);
                        starnum.text = (DateCtrl.StarNum[2] + DateCtrl.HStarNum[2]).ToString() + "/48";
                    }
                }
                else
                {
                    Lock.SetActive(false);
                    starnum.text = (DateCtrl.StarNum[2] + DateCtrl.HStarNum[2]).ToString() + "/48";
                }
            }

    }
}
