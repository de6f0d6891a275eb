/*
 * Shows progress toward unlocking the skill named by SkillDate.s. "stay" and "crash" use stored
 * challenge levels out of 24, and "power" uses the claimed tiers of achievements 7 and 8 out of
 * 10. Any other value leaves every skill and ring object hidden.
 */
using UnityEngine;

public class UnlockSkillProgress : MonoBehaviour
{
    public TextMesh Num;
    public tk2dClippedSprite pro;
    public GameObject Skill1, Skill2, Skill3;
    public GameObject yuan1, yuan3;

    void Awake()
    {
        // Raises the number's sorting order so it draws above the sprites.
        Num.renderer.sortingOrder = 5;
    }

    void OnEnable()
    {
        // Everything is hidden first, so only the set matching SkillDate.s ends up visible.
        Skill1.SetActive(false);
        Skill2.SetActive(false);
        Skill3.SetActive(false);
        yuan1.SetActive(false);
        yuan3.SetActive(false);
        if (SkillDate.s == "stay")
        {
            yuan1.SetActive(true);
            Skill1.SetActive(true);
            if (LanguageCtrl.LanguageID == 0)
            {
                transform.SetLocalPositionY(-0.22f);
            }
            else
            {
                transform.SetLocalPositionY(-0.19f);
            }
            Num.text = PlayerPrefs.GetInt("Challenge_LV0").ToString();
            // The clip's x offset slides from -1 to 0 as the level goes from 0 to 24: level 12
            // gives -0.5. Mathf.Lerp clamps t, so levels above 24 stay at 0.
            pro.ClipRect = new Rect(Mathf.Lerp(-1, 0, PlayerPrefs.GetInt("Challenge_LV0") / 24f), 0, 1, 1);
        }
        if (SkillDate.s == "crash")
        {
            yuan1.SetActive(true);
            Skill2.SetActive(true);
            if (LanguageCtrl.LanguageID == 0)
            {
                transform.SetLocalPositionY(-0.22f);
            }
            else
            {
                transform.SetLocalPositionY(-0.19f);
            }
            Num.text = PlayerPrefs.GetInt("Challenge_LV1").ToString();
            pro.ClipRect = new Rect(Mathf.Lerp(-1, 0, PlayerPrefs.GetInt("Challenge_LV1") / 24f), 0, 1, 1);
        }
        if (SkillDate.s == "power")
        {
            yuan3.SetActive(true);
            Skill3.SetActive(true);
            if (LanguageCtrl.LanguageID == 0)
            {
                transform.SetLocalPositionY(-0.21f);
            }
            else
            {
                transform.SetLocalPositionY(-0.50f);
            }
            Num.text = (DateCtrl.Achieve[7] + DateCtrl.Achieve[8]).ToString();
            // The same sliding clip over 10 steps: a sum of 4 gives an offset of -0.6.
            pro.ClipRect = new Rect(Mathf.Lerp(-1, 0, (DateCtrl.Achieve[7] + DateCtrl.Achieve[8]) / 10f), 0, 1, 1);
        }
    }
}
