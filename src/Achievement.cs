/*
 * Builds one row of the achievement list for the index at the end of the object's name. On enable
 * it subscribes to GameEventManager.CheckAchieve, sets the language-specific "Reward" label and
 * refreshes at once. CheckAchievement fills the shared DateCtrl.Target slots 9–18 from challenge
 * progress, reads the claimed tier from DateCtrl.Achieve[ID] and sets the reward icon, amount,
 * button state and progress text. It then calls a title method chosen by name. GetReward pays the
 * reward cached by the last refresh, advances the tier and calls the check triggers so listeners
 * can recount.
 */
using UnityEngine;

public class Achievement : MonoBehaviour
{
    private int ID;
    public int achievelv;
    public string[] reward;
    public int[] target;
    public GameObject Coin, Clover;
    public tk2dTextMesh titleT, rewardT, Reward, targetT, progressT;
    public tk2dSprite Button, achieveLV;

    private int progress;
    private int rewardlv, reward_Num;
    private string reward_Style;
    public AudioClip M_Down;

    void Awake()
    {
        // Strips the first 11 characters of the object name and parses the rest, so "Achievement7"
        // gives 7. A shorter name, or a suffix that is not an integer, throws here.
        ID = int.Parse(gameObject.name.Remove(0, 11));
        // Raises the text mesh's character cap to 50 so the longer condition strings can show.
        targetT.maxChars = 50;
    }

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so only enabled rows react and toggling the
        // row never adds a second handler.
        GameEventManager.CheckAchieve += CheckAchievement;
        // LanguageID 0 selects the Chinese strings and any other value the English ones. The label
        // is shifted because the two strings differ in width.
        if (LanguageCtrl.LanguageID == 0)
        {
            Reward.text = "奖励：";
            Reward.transform.SetLocalPositionX(-1.91f);
        }
        else
        {
            Reward.text = "Reward:";
            Reward.transform.SetLocalPositionX(-2.2f);
        }
        // Refreshes right away, since the row missed any check events while it was disabled.
        CheckAchievement();
    }

    void OnDisable()
    {
        GameEventManager.CheckAchieve -= CheckAchievement;
    }

    void CheckAchievement()
    {
        // Every row rewrites these ten shared slots on each refresh. Odd slots take the stored
        // challenge level minus one, clamped to 0..100, so Challenge_LV0 = 5 gives 4 and a missing
        // key (0) gives 0 rather than -1. Even slots copy star totals. Rows with ID 9–18 then read
        // their own slot as progress.
        DateCtrl.Target[9] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_LV-1", 0) - 1, 0, 100);
        DateCtrl.Target[10] = DateCtrl.StarS0;
        DateCtrl.Target[11] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_LV0", 0) - 1, 0, 100);
        DateCtrl.Target[12] = DateCtrl.StarNum[0];
        DateCtrl.Target[13] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_HLV0", 0) - 1, 0, 100);
        DateCtrl.Target[14] = DateCtrl.HStarNum[0];
        DateCtrl.Target[15] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_LV1", 0) - 1, 0, 100);
        DateCtrl.Target[16] = DateCtrl.StarNum[1];
        DateCtrl.Target[17] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_HLV1", 0) - 1, 0, 100);
        DateCtrl.Target[18] = DateCtrl.HStarNum[1];
        // rewardlv is the number of tiers already claimed. While tiers remain, the next tier's
        // target is published in AchieveTarget[ID].
        rewardlv = DateCtrl.Achieve[ID];
        if (rewardlv < achievelv)
            DateCtrl.AchieveTarget[ID] = target[rewardlv];
        progress = DateCtrl.Target[ID];

        // Same test as rewardlv < achievelv: a tier is still open. The else branch handles a fully
        // claimed achievement.
        if (rewardlv <= achievelv - 1)
        {
            // A reward entry is a style letter followed by a number: "j200" gives reward_Num 200
            // and reward_Style "j". An empty or one-character entry throws here. These cached
            // values are what GetReward later pays out.
            reward_Num = int.Parse(reward[rewardlv].Remove(0, 1));
            reward_Style = reward[rewardlv].Remove(1, reward[rewardlv].Length - 1);
            CoinStyle();
            // Sprite ids for the tier badge follow the tier index.
            achieveLV.spriteId = rewardlv;
            rewardT.text = reward_Num.ToString();
            // A reached target counts toward DateCtrl.AchieveNum, which AchievementBt uses to
            // animate its button. Button sprites use blocks of 23 ids per language. This branch
            // uses 5 (claimable), the locked branch 7 and the finished branch 6. With LanguageID
            // 1, claimable becomes 28.
            if (progress >= target[rewardlv])
            {
                DateCtrl.AchieveNum++;
                Button.collider.enabled = true;
                Button.spriteId = 5 + LanguageCtrl.LanguageID * 23;
            }
            else
            {
                Button.collider.enabled = false;
                Button.spriteId = 7 + LanguageCtrl.LanguageID * 23;
            }
            if (LanguageCtrl.LanguageID == 0)
            {
                // The numerator is capped at the last tier's target. With targets {10, 50, 100} at
                // tier 1, progress 30 shows "进度30/50" and progress 130 shows "进度100/50".
                if (progress <= target[target.Length - 1])
                    progressT.text = "进度" + progress.ToString() + "/" + target[rewardlv].ToString();
                else
                    progressT.text = "进度" + target[target.Length - 1].ToString() + "/" + target[rewardlv].ToString();
            }
            else
            {
                // Same capping as above, without the Chinese prefix.
                if (progress <= target[target.Length - 1])
                    progressT.text = progress.ToString() + "/" + target[rewardlv].ToString();
                else
                    progressT.text = target[target.Length - 1].ToString() + "/" + target[rewardlv].ToString();
            }
        }
        else
        {
            // All tiers are claimed, so the row shows the last reward's icon and amount and the
            // last badge (rewardlv − 1). The button is disabled on the finished sprite and the
            // progress text is cleared.
            reward_Style = reward[reward.Length - 1].Remove(1, reward[reward.Length - 1].Length - 1);
            CoinStyle();
            achieveLV.spriteId = rewardlv - 1;
            // Parsing and reprinting normalises the number, so "j0050" shows "50".
            rewardT.text = int.Parse(reward[reward.Length - 1].Remove(0, 1)).ToString();
            Button.collider.enabled = false;
            Button.spriteId = 6 + LanguageCtrl.LanguageID * 23;
            progressT.text = string.Empty;
        }
        // Calls the title method by name. ID 12 with LanguageID 1 runs EAchievement12, so a method
        // must exist for every ID in each language set.
        if (LanguageCtrl.LanguageID == 0)
        {
            Invoke("Achievement" + ID.ToString(), 0);
        }
        else
        {
            Invoke("EAchievement" + ID.ToString(), 0);
        }
    }

    /// <summary>
    /// Plays the press sound through the shared effect player.
    /// </summary>
    void Down()
    {
        EffectMusicController.Instance.Play(M_Down);
    }

    /// <summary>
    /// Relies on reward_Num and reward_Style from this row's last refresh. The button is only
    /// enabled when that refresh found an open, reached tier. IDs above 8, the challenge
    /// achievements, also store an IfAchieve flag and open the share panel.
    /// </summary>
    void GetReward()
    {
        if (ID > 8)
        {
            PlayerPrefs.SetInt("IfAchieve" + ID.ToString(), 1);
            AchievementCtrl.Instance.OpenShare(ID);
        }
        // Zeroed before the check triggers, so the refreshed rows can recount the claimable total
        // from scratch.
        DateCtrl.AchieveNum = 0;
        // Style "j" pays coins; any other letter pays clovers, matching the icon chosen in
        // CoinStyle.
        if (reward_Style == "j")
            DateCtrl.Coin += reward_Num;
        else
            DateCtrl.Clover += reward_Num;
        DateCtrl.Achieve[ID]++;
        // Unlocks "power" only when the tiers claimed for IDs 7 and 8 add up to exactly 10.
        // UnlockSkillProgress shows this same sum out of 10.
        if (DateCtrl.Achieve[7] + DateCtrl.Achieve[8] == 10)
        {
            PlayerPrefs.SetInt("power", 1);
        }
        GameEventManager.TriggerCheckAchieve();
        GameEventManager.TriggerCheckNum();
    }

    /// <summary>
    /// Each AchievementN method sets the Chinese title and condition for ID N. The counted ones
    /// quote the current tier's target, or the last target once every tier is claimed.
    /// </summary>
    void Achievement0()
    {
        titleT.text = "跳跃达人";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：点击跳跃" + target[rewardlv].ToString() + "次";
        else
            targetT.text = "达成条件：点击跳跃" + target[target.Length - 1].ToString() + "次";
    }

    void Achievement1()
    {
        titleT.text = "碰来碰去";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：碰撞" + target[rewardlv].ToString() + "次";
        else
            targetT.text = "达成条件：碰撞" + target[target.Length - 1].ToString() + "次";
    }

    void Achievement2()
    {
        titleT.text = "死亡是神马？";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：死亡" + target[rewardlv].ToString() + "次";
        else
            targetT.text = "达成条件：死亡" + target[target.Length - 1].ToString() + "次";
    }

    void Achievement3()
    {
        titleT.text = "信春哥";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：复活" + target[rewardlv].ToString() + "次";
        else
            targetT.text = "达成条件：复活" + target[target.Length - 1].ToString() + "次";
    }

    void Achievement4()
    {
        titleT.text = "土豪去哪了？";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：金币消耗" + target[rewardlv].ToString();
        else
            targetT.text = "达成条件：金币消耗" + target[target.Length - 1].ToString();
    }

    void Achievement5()
    {
        titleT.text = "土豪我们做朋友！";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：四叶草消耗" + target[rewardlv].ToString();
        else
            targetT.text = "达成条件：四叶草消耗" + target[target.Length - 1].ToString();
    }

    void Achievement6()
    {
        titleT.text = "翻滚吧咕啾";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：使用反向技能" + target[rewardlv].ToString() + "次";
        else
            targetT.text = "达成条件：使用反向技能" + target[target.Length - 1].ToString() + "次";
    }

    void Achievement7()
    {
        titleT.text = "我想静静";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：使用静止技能" + target[rewardlv].ToString() + "次";
        else
            targetT.text = "达成条件：使用静止技能" + target[target.Length - 1].ToString() + "次";
    }

    void Achievement8()
    {
        titleT.text = "咻！";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：使用冲刺技能" + target[rewardlv].ToString() + "次";
        else
            targetT.text = "达成条件：使用冲刺技能" + target[target.Length - 1].ToString() + "次";
    }

    /// <summary>
    /// From ID 9 on, the condition is a single clear or full-star goal, so both branches set the
    /// same text.
    /// </summary>
    void Achievement9()
    {
        titleT.text = "新手上路";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：蘑菇洞穴通关";
        else
            targetT.text = "达成条件：蘑菇洞穴通关";
    }

    void Achievement10()
    {
        titleT.text = "潜力无限";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：蘑菇洞穴满星通关";
        else
            targetT.text = "达成条件：蘑菇洞穴满星通关";
    }

    void Achievement11()
    {
        titleT.text = "深入丛林";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：荆棘花园普通难度通关";
        else
            targetT.text = "达成条件：荆棘花园普通难度通关";
    }

    void Achievement12()
    {
        titleT.text = "荆棘达人";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：荆棘花园普通难度满星通关";
        else
            targetT.text = "达成条件：荆棘花园普通难度满星通关";
    }

    void Achievement13()
    {
        titleT.text = "丛林之王";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：荆棘花园噩梦难度通关";
        else
            targetT.text = "达成条件：荆棘花园噩梦难度通关";
    }

    void Achievement14()
    {
        titleT.text = "荆棘的传说";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：荆棘花园噩梦难度满星通关";
        else
            targetT.text = "达成条件：荆棘花园噩梦难度满星通关";
    }

    void Achievement15()
    {
        titleT.text = "小心蜘蛛";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：蜘蛛丛林普通难度通关";
        else
            targetT.text = "达成条件：蜘蛛丛林普通难度通关";
    }

    void Achievement16()
    {
        titleT.text = "蜘蛛侠";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：蜘蛛丛林普通难度满星通关";
        else
            targetT.text = "达成条件：蜘蛛丛林普通难度满星通关";
    }

    void Achievement17()
    {
        titleT.text = "虐蛛之王";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：蜘蛛丛林噩梦难度通关";
        else
            targetT.text = "达成条件：蜘蛛丛林噩梦难度通关";
    }

    void Achievement18()
    {
        titleT.text = "盘丝大仙";
        if (rewardlv <= achievelv - 1)
            targetT.text = "达成条件：蜘蛛丛林噩梦难度满星通关";
        else
            targetT.text = "达成条件：蜘蛛丛林噩梦难度满星通关";
    }

    /// <summary>
    /// The English counterparts of the methods above, chosen when LanguageID is not 0. They use the
    /// same target selection.
    /// </summary>
    void EAchievement0()
    {
        titleT.text = "Jumper";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: Jump " + target[rewardlv].ToString()  + " times";
        else
            targetT.text = "Required: Jump " + target[target.Length - 1].ToString() + " times";
    }

    void EAchievement1()
    {
        titleT.text = "Impacts";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: " + target[rewardlv].ToString() + " impacts";
        else
            targetT.text = "Required: " + target[target.Length - 1].ToString() +  " impacts";
    }

    void EAchievement2()
    {
        titleT.text = "Date Azrael";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: Lose " + target[rewardlv].ToString() + " times";
        else
            targetT.text = "Required: Lose " + target[target.Length - 1].ToString() + " times";
    }

    void EAchievement3()
    {
        titleT.text = "Revive";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: Revive " + target[rewardlv].ToString() + " times";
        else
            targetT.text = "Required: Revive " + target[target.Length - 1].ToString() + " times";
    }

    void EAchievement4()
    {
        titleT.text = "Spend Money";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: Spend " + target[rewardlv].ToString() + " golds";
        else
            targetT.text = "Required: Spend " + target[target.Length - 1].ToString() + " golds";
    }

    void EAchievement5()
    {
        titleT.text = "Spend Money Lavishly";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: Spend " + target[rewardlv].ToString() + " clovers";
        else
            targetT.text = "Required: Spend " + target[target.Length - 1].ToString() + " clovers";
    }

    void EAchievement6()
    {
        titleT.text = "Tumble";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: Use skill 'Reverse' " + target[rewardlv].ToString() + " times";
        else
            targetT.text = "Required: Use skill 'Reverse' " + target[target.Length - 1].ToString() + " times";
    }

    void EAchievement7()
    {
        titleT.text = "Have a rest";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: Use skill 'Quiescence' " + target[rewardlv].ToString() + " times";
        else
            targetT.text = "Required: Use skill 'Quiescence' " + target[target.Length - 1].ToString() + " times";
    }

    void EAchievement8()
    {
        titleT.text = "Hurry up";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Required: Use skill 'Dash' " + target[rewardlv].ToString() + " times";
        else
            targetT.text = "Required: Use skill 'Dash' " + target[target.Length - 1].ToString() + " times";
    }

    /// <summary>
    /// As in the Chinese set, IDs 9–18 state a fixed goal with no number, so both branches match.
    /// </summary>
    void EAchievement9()
    {
        titleT.text = "Newbie Guide";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Mushroom Cave'";
        else
            targetT.text = "Clear 'Mushroom Cave'";
    }

    void EAchievement10()
    {
        titleT.text = "Potencial";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Mushroom Cave'(all 3 stars)";
        else
            targetT.text = "Clear 'Mushroom Cave'(all 3 stars)";
    }

    void EAchievement11()
    {
        titleT.text = "Go on adventure";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Throne Garden'(Normal)";
        else
            targetT.text = "Clear 'Throne Garden'(Normal)";
    }

    void EAchievement12()
    {
        titleT.text = "Conquer thrones";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Throne Garden'(Normal;all 3 stars)";
        else
            targetT.text = "Clear 'Throne Garden'(Normal;all 3 stars)";
    }

    void EAchievement13()
    {
        titleT.text = "King of Forest";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Throne Garden'(Hell)";
        else
            targetT.text = "Clear 'Throne Garden'(Hell)";
    }

    void EAchievement14()
    {
        titleT.text = "God of thrones";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Throne Garden'(Hell;all 3 stars)";
        else
            targetT.text = "Clear 'Throne Garden'(Hell;all 3 stars)";
    }

    void EAchievement15()
    {
        titleT.text = "Spiders!";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Spider Forest'(Normal)";
        else
            targetT.text = "Clear 'Spider Forest'(Normal)";
    }

    void EAchievement16()
    {
        titleT.text = "Spider Man";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Spider Forest'(Normal;all 3 stars)";
        else
            targetT.text = "Clear 'Spider Forest'(Normal;all 3 stars)";
    }

    void EAchievement17()
    {
        titleT.text = "Queen of spiders";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Spider Forest'(Hell)";
        else
            targetT.text = "Clear 'Spider Forest'(Hell)";
    }

    void EAchievement18()
    {
        titleT.text = "God of spiders";
        if (rewardlv <= achievelv - 1)
            targetT.text = "Clear 'Spider Forest'(Hell;all 3 stars)";
        else
            targetT.text = "Clear 'Spider Forest'(Hell;all 3 stars)";
    }

    /// <summary>
    /// Shows the coin icon for style "j" and the clover icon for anything else, so exactly one of
    /// the two is active.
    /// </summary>
    void CoinStyle()
    {
        if (reward_Style == "j")
        {
            Coin.SetActive(true);
            Clover.SetActive(false);
        }
        else
        {
            Coin.SetActive(false);
            Clover.SetActive(true);
        }
    }
}
