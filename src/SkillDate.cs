/*
 * Runs the skill shop panel for four skills, "turn", "stay", "crash" and "power", where owning a
 * skill means its PlayerPrefs key exists and SkillID (saved by DateCtrl) is the equipped one.
 * UnLock handles a click on a skill: it stores the clicked object's name in the static s, then
 * either equips the skill or opens the IfPay panel. SkillClick confirms from that panel, reads s
 * again, and either equips the skill or asks TJSDK for a payment whose success callback writes the
 * key and closes the panel. CheckDate redraws the price, owned and equipped markers after each
 * action and on enable.
 */
using BelviNia.Tools;
using UnityEngine;

public class SkillDate : MonoBehaviour
{
	public GameObject[] equipped;

	public GameObject[] price;

	public GameObject[] have;

	public tk2dSprite choose;

	/// <summary>
	/// Equipped skill: 0 is turn, 1 is stay, 2 is crash.
	/// </summary>
	public static int SkillID;

	public AudioClip M_click;

	private string mSkill;

	private int mMoney;

	private string item;

	public GameObject IfPay;

	public GameObject BuyGo;

	private int mPayIndex = -1;

	/// <summary>
	/// Name of the last skill clicked in UnLock; SkillClick reads it, so UnLock must run first.
	/// </summary>
	public static string s;

	private void OnEnable()
	{
		this.CheckDate();
	}

	private void Update()
	{
	}

	private void Bt_Click()
	{
		EffectMusicController.Instance.Play(this.M_click);
	}

	/// <summary>
	/// Every marker is turned off first so exactly one of price, have or equipped shows per skill.
	/// The four arrays need at least four entries each.
	/// </summary>
	private void CheckDate()
	{
        for(int i = 0; i < 4; i++)
        {
            equipped[i].SetActive(false);
            price[i].SetActive(false);
            have[i].SetActive(false);
        }
		if (PlayerPrefs.HasKey("turn"))
		{
			if (SkillDate.SkillID == 0)
			{
				this.equipped[0].SetActive(true);
			}
			else
			{
				this.have[0].SetActive(true);
			}
		}
		else
		{
			this.price[0].SetActive(true);
		}
		if (PlayerPrefs.HasKey("stay"))
		{
			if (SkillDate.SkillID == 1)
			{
				this.equipped[1].SetActive(true);
			}
			else
			{
				this.have[1].SetActive(true);
			}
		}
		else
		{
			this.price[1].SetActive(true);
		}
		if (PlayerPrefs.HasKey("crash"))
		{
			if (SkillDate.SkillID == 2)
			{
				this.equipped[2].SetActive(true);
			}
			else
			{
				this.have[2].SetActive(true);
			}
		}
		else
		{
			this.price[2].SetActive(true);
		}
		// Power has no equip step; owning it shows it as equipped.
		if (PlayerPrefs.HasKey("power"))
		{
			equipped[3].SetActive(true);
		}
		else
		{
			price[3].SetActive(true);
		}
		// Moves and mirrors the selection sprite under the equipped skill; any other SkillID
		// leaves it where it was.
		switch (SkillDate.SkillID)
		{
		case 0:
			this.choose.spriteId = 4;
			CSTransform.SetLocalPositionX(this.choose.transform, -2.28f);
			CSTransform.SetLocalScaleX(this.choose.transform, 1f);
			return;
		case 1:
			this.choose.spriteId = 5;
			CSTransform.SetLocalPositionX(this.choose.transform, -0.77f);
			CSTransform.SetLocalScaleX(this.choose.transform, 1f);
			return;
		case 2:
			this.choose.spriteId = 5;
			CSTransform.SetLocalPositionX(this.choose.transform, 0.77f);
			CSTransform.SetLocalScaleX(this.choose.transform, -1f);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// The clicked object's name decides the skill, so the objects have to be named exactly turn,
	/// stay, crash or power.
	/// </summary>
	private void UnLock(tk2dUIItem name)
	{
		SkillDate.s = name.gameObject.name;
		this.mSkill = SkillDate.s;
		if (SkillDate.s == "turn")
		{
			if (PlayerPrefs.HasKey(SkillDate.s))
			{
				SkillDate.SkillID = 0;
				GameEventManager.TriggerCheckSkill();
			}
			else
			{
                IfPay.SetActive(true);
                // The panel scales to y 1 over 0.2 s; CloseUnLock checks that scale.
                iTween.ScaleTo(IfPay, iTween.Hash("y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
			}
		}
		if (SkillDate.s == "stay")
		{
            if (PlayerPrefs.HasKey(SkillDate.s))
			{
				SkillDate.SkillID = 1;
				GameEventManager.TriggerCheckSkill();
			}
			else
			{
                IfPay.SetActive(true);
                iTween.ScaleTo(IfPay, iTween.Hash("y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
            }
		}
		if (SkillDate.s == "crash")
		{
            if (PlayerPrefs.HasKey(SkillDate.s))
			{
				SkillDate.SkillID = 2;
				GameEventManager.TriggerCheckSkill();
			}
			else
			{
                IfPay.SetActive(true);
                iTween.ScaleTo(IfPay, iTween.Hash("y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
            }
		}
		if (SkillDate.s == "power" && !PlayerPrefs.HasKey(SkillDate.s))
		{
            IfPay.SetActive(true);
            iTween.ScaleTo(IfPay, iTween.Hash("y", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
		}
		// Under the None and Ads SDK states the buy button in the panel is hidden.
		switch(GameAddSet.sdkState)
        {
            case GameSDKState.None:
            case GameSDKState.Ads:
                BuyGo.SetActive(false);
                break;
        }
        CheckDate();
    }

	private void CloseUnLock()
	{
		// Acts only once the open tween has fully finished, so clicks during the animation are
		// ignored.
		if (this.IfPay.transform.localScale.y == 1f)
		{
			EffectMusicController.Instance.Play(this.M_click);
			CSTransform.SetLocalScaleY(this.IfPay.transform, 0f);
			this.IfPay.SetActive(false);
		}
	}

	private void SkillClick(tk2dUIItem skill)
	{
		// The skill comes from s as set by UnLock, not from the skill argument.
		this.mSkill = SkillDate.s;
		if (SkillDate.s == "turn")
		{
			if (PlayerPrefs.HasKey(SkillDate.s))
			{
				SkillDate.SkillID = 0;
				GameEventManager.TriggerCheckSkill();
			}
			else
			{
                // Turn is granted for free by writing its key.
                SkillID = 0;
                PlayerPrefs.SetInt(SkillDate.s, 1);
			}
		}
		if (SkillDate.s == "stay")
		{
			if (PlayerPrefs.HasKey(SkillDate.s))
			{
				SkillDate.SkillID = 1;
				GameEventManager.TriggerCheckSkill();
			}
			else
			{
                mPayIndex = 9;
                item = "stay";
                // The callback runs only on a successful payment: it equips the skill, saves
                // ownership under the key in s, and collapses the panel.
                TJSDK.Instance.PayAndroid(1.ToString(), "静止技能", "1元购买静止技能", (b) =>
                {
                    if (b)
                    {
                        SkillID = 1;
                        GameEventManager.TriggerCheckSkill();
                        PlayerPrefs.SetInt(s, 1);
                        CSTransform.SetLocalScaleY(this.IfPay.transform, 0f);
                        this.IfPay.SetActive(false);
                    }
                });
            }
		}
		if (SkillDate.s == "crash")
		{
			if (PlayerPrefs.HasKey(SkillDate.s))
			{
				SkillDate.SkillID = 2;
				GameEventManager.TriggerCheckSkill();
			}
			else
			{
                mPayIndex = 8;
                item = "crash";
                TJSDK.Instance.PayAndroid(1.ToString(), "冲刺技能", "1元购买冲刺技能", (b) =>
                {
                    if(b)
                    {
                        SkillID = 2;
                        GameEventManager.TriggerCheckSkill();
                        PlayerPrefs.SetInt(s, 1);
                        CSTransform.SetLocalScaleY(this.IfPay.transform, 0f);
                        this.IfPay.SetActive(false);
                    }
                });
            }
		}
		if (SkillDate.s == "power" && !PlayerPrefs.HasKey(SkillDate.s))
		{
            mPayIndex = 10;
            item = "power";
            // Power is only recorded as owned; it never changes SkillID.
            TJSDK.Instance.PayAndroid(3.ToString(), "魔力技能", "1元购买魔力技能", (b) =>
            {
                if (b)
                {
                    PlayerPrefs.SetInt(s, 1);
                    CSTransform.SetLocalScaleY(this.IfPay.transform, 0f);
                    this.IfPay.SetActive(false);
                }
            });
		}
        CheckDate();
	}

    public void HandleSkillPayCallBack(string paycode)
    {
    }
}
