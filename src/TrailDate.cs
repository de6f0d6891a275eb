/*
 * Runs the trail shop, where owning trail i means the key "Trail" plus i exists and "Trail_Show"
 * stores the selected trail. Check redraws the price, owned and equipped markers for every trail
 * and moves the selection sprite. TrailClick reads the trail index from the clicked object's name,
 * then selects it if owned or requests a payment whose success callback records ownership and
 * selects it.
 */
using System.Collections.Generic;
using BelviNia.Tools;
using UnityEngine;

public class TrailDate : MonoBehaviour
{
	public tk2dSprite choose;

	public GameObject[] price;

	public GameObject[] equipped;

	public GameObject[] have;

	public AudioClip M_click;

	private int TrailID;

    private int mPayIndex = -1;

    private int mTrail = -1;

	private void OnEnable()
	{
		this.Check();
	}

	private void Bt_Click()
	{
		EffectMusicController.Instance.Play(this.M_click);
	}

	private void Check()
	{
        TrailID = PlayerPrefs.GetInt("Trail_Show");
        // The loop length comes from price, so equipped and have must be at least as long.
        for (int i = 0; i < price.Length; i++)
        {
            equipped[i].SetActive(false);
            have[i].SetActive(false);
            if (PlayerPrefs.HasKey("Trail" + i.ToString()))
            {
                price[i].SetActive(false);
                if (TrailID == i)
                {
                    have[i].SetActive(false);
                    equipped[i].SetActive(true);
                }
                else
                {
                    have[i].SetActive(true);
                    equipped[i].SetActive(false);
                }
            }
            else
            {
                price[i].SetActive(true);
            }
        }
		// Only trails 0 to 2 move the selection sprite; a higher index leaves it in place.
		switch (TrailID)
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

	private void TrailClick(tk2dUIItem trail)
	{
        // Name layout: two digits, then five more characters, then the trail index; for example
        // "12Trail3" gives mPayIndex 12 and val 3.
        mPayIndex = int.Parse(trail.name.Substring(0, 2));
		int val = int.Parse(trail.name.Remove(0, 7));
		// Kept in a field so the payment callback uses this click's trail.
		mTrail = val;
		if (!PlayerPrefs.HasKey("Trail" + val.ToString()))
		{
            TJSDK.Instance.PayAndroid(1.ToString(), "轨迹" + val, "1元购买轨迹" + val, (b) =>
            {
                if(b)
                {
                    PlayerPrefs.SetInt("Trail" + mTrail.ToString(), 1);
                    PlayerPrefs.SetInt("Trail_Show", mTrail);
                }
            });
		}
		else
		{
			PlayerPrefs.SetInt("Trail_Show", val);
		}
		this.Check();
	}

	public void HandleTrailPayCallBack(string paycode)
	{
	}
}
