/*
 * Keeps the player's saved progress in static fields, loading it from PlayerPrefs at startup and
 * writing it back on demand. Awake first runs one-time first-launch and version migrations, then
 * Date_Initial seeds any missing keys, GetRecord fills the static lists and counters, and
 * CheckDate resets player stats and saves. Per-stage lists hold StageN entries and achievement
 * lists hold 19, so SetRecord and If_achieve rely on GetRecord having run first. Coin and Clover
 * are kept as an int paired with a Base64 string, and the string is what reads return.
 */
using System;
using System.Collections.Generic;
using BelviNia;
using UnityEngine;

public class DateCtrl : MonoBehaviour
{
	/// <summary>
	/// Grows by frame time in Update only while bo_LvTime is true; nothing in this class resets it.
	/// </summary>
	public static float LvTime;

	public static bool bo_LvTime = false;

	/// <summary>
	/// Shield, Smaller and Slower are loaded and saved as decimal strings through TJPlayerPrefs,
	/// not as PlayerPrefs ints.
	/// </summary>
	public static int Shield
	{
		get;
		set;
	}

	public static int Smaller
	{
		get;
		set;
	}

	public static int Slower
	{
		get;
		set;
	}

	/// <summary>
	/// mCoin and mmCoinStr must stay in step: mmCoinStr holds the Base64 encoding of mCoin's
	/// decimal text.
	/// </summary>
	private static int mCoin = 0;
    private static string mmCoinStr;
    public static int Coin
    {
        get
        {
            // The encoded string is the source of truth; mCoin is overwritten from it on every
            // read.
            mCoin = int.Parse(Base64.base64decode(mmCoinStr));
            return mCoin;
        }
        set
        {
            // A write is accepted only while mCoin still encodes to mmCoinStr. Example: pair is 50
            // and encode("50"); Coin = 70 passes and stores 70 with encode("70"). If mCoin had
            // been changed to 999 on its own, the check fails, 70 is dropped and mCoin goes back
            // to 50.
            if (Base64.base64encode(mCoin.ToString()).Equals(mmCoinStr))
            {
                mCoin = value;
                mmCoinStr = Base64.base64encode(mCoin.ToString());
            }
            else
            {
                mCoin = int.Parse(Base64.base64decode(mmCoinStr));
            }
        }
    }

    /// <summary>
    /// Same paired int and Base64 string scheme as Coin, with the same accept-or-restore setter.
    /// </summary>
    private static int mClover = 0;
    private static string mmCloverStr;
    public static int Clover
    {
        get
        {
            mClover = int.Parse(Base64.base64decode(mmCloverStr));
            return mClover;
        }
        set
        {
            if (Base64.base64encode(mClover.ToString()).Equals(mmCloverStr))
            {
                mClover = value;
                mmCloverStr = Base64.base64encode(mClover.ToString());
            }
            else
            {
                mClover = int.Parse(Base64.base64decode(mmCloverStr));
            }
        }
    }

    /// <summary>
    /// Number of stages; every per-stage list below gets exactly StageN entries in GetRecord, each
    /// saved under its key name plus the stage index.
    /// </summary>
    public static int StageN = 3;

	public static List<int> StarNum = new List<int>();

	public static List<int> HStarNum = new List<int>();

	public static List<int> StarRewaed = new List<int>();

	public static List<int> HStarRewaed = new List<int>();

	public static List<int> Record = new List<int>();

	public static List<int> HRecord = new List<int>();

	public static List<int> BossReward = new List<int>();

	public static List<int> HBossReward = new List<int>();

	public static List<int> ScoreReward = new List<int>();

	public static List<int> HScoreReward = new List<int>();

	public static List<int> ScoreAll = new List<int>();

	public static List<int> HScoreAll = new List<int>();

	/// <summary>
	/// Loaded from and saved to the "StarAll" string key.
	/// </summary>
	public static int StarAll;

	/// <summary>
	/// Prefab spawned by If_achieve whenever an achievement completes.
	/// </summary>
	public GameObject AchievePrompt;

	/// <summary>
	/// Achieve, Target and AchieveTarget each get 19 entries in GetRecord, indexed by achievement
	/// ID 0 to 18; AchieveTarget entries start at 0.
	/// </summary>
	public static List<int> Achieve = new List<int>();

	public static List<int> Target = new List<int>();

	public static List<int> AchieveTarget = new List<int>();

	public static int AchieveNum;

	public static int Score;

	public static int StarS0;

	/// <summary>
	/// Assigned in Awake.
	/// </summary>
	public static DateCtrl Instance;

	/// <summary>
	/// Writes defaults only for keys that do not exist yet, so saved progress is never overwritten.
	/// </summary>
	private void Date_Initial()
	{
		for (int i = 0; i < DateCtrl.StageN; i++)
		{
			if (!PlayerPrefs.HasKey("Star" + i.ToString()))
			{
				PlayerPrefs.SetInt("Star" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("HStar" + i.ToString()))
			{
				PlayerPrefs.SetInt("HStar" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("StarReward" + i.ToString()))
			{
				PlayerPrefs.SetInt("StarReward" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("HStarReward" + i.ToString()))
			{
				PlayerPrefs.SetInt("HStarReward" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("Record" + i.ToString()))
			{
				PlayerPrefs.SetInt("Record" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("HRecord" + i.ToString()))
			{
				PlayerPrefs.SetInt("HRecord" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("BossReward" + i.ToString()))
			{
				PlayerPrefs.SetInt("BossReward" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("HBossReward" + i.ToString()))
			{
				PlayerPrefs.SetInt("HBossReward" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("ScoreReward" + i.ToString()))
			{
				PlayerPrefs.SetInt("ScoreReward" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("HScoreReward" + i.ToString()))
			{
				PlayerPrefs.SetInt("HScoreReward" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("ScoreAll" + i.ToString()))
			{
				PlayerPrefs.SetInt("ScoreAll" + i.ToString(), 0);
			}
			if (!PlayerPrefs.HasKey("HScoreAll" + i.ToString()))
			{
				PlayerPrefs.SetInt("HScoreAll" + i.ToString(), 0);
			}
		}
		// String-valued keys go through TJPlayerPrefs because GetRecord reads them back with
		// int.Parse, which throws on a missing or non-numeric value.
		if (!PlayerPrefs.HasKey("StarAll"))
		{
            TJPlayerPrefs.SetString("StarAll", "0");
		}
		// Starts at 1; If_achieve subtracts 1 for achievement 9, so a fresh save counts as 0.
		if (!PlayerPrefs.HasKey("Challenge_LV-1"))
		{
			PlayerPrefs.SetInt("Challenge_LV-1", 1);
		}
		
		if (!PlayerPrefs.HasKey("Shield"))
		{
            TJPlayerPrefs.SetString("Shield", "0");
		}
		if (!PlayerPrefs.HasKey("Slower"))
		{
            TJPlayerPrefs.SetString("Slower", "0");
        }
		if (!PlayerPrefs.HasKey("Smaller"))
		{
            TJPlayerPrefs.SetString("Smaller", "0");
        }
		if (!PlayerPrefs.HasKey("Coin"))
		{
            // Sets up the int and encoded string pair before storing the plain value.
            mCoin = 0;
            mmCoinStr = Base64.base64encode(mCoin.ToString());
            TJPlayerPrefs.SetString("Coin", mCoin.ToString());
		}
	}

	/// <summary>
	/// For the None, Ads and Test SDK states, grants trails 1 and 2 for free; any other state
	/// leaves them locked.
	/// </summary>
	private void ProopSet()
	{
		switch (GameAddSet.sdkState)
		{
		case GameSDKState.None:
		case GameSDKState.Ads:
		case GameSDKState.Test:
			PlayerPrefs.SetInt("Trail1", 1);
			PlayerPrefs.SetInt("Trail2", 1);
			return;
		}
	}

	/// <summary>
	/// Runs on first launch and migration blocks before Date_Initial and GetRecord, so everything
	/// they write is already in place when the values are loaded.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		// First-launch defaults: owns the "turn" skill and trail 0, selects trail 0 and writes
		// Clover as 0 so GetRecord can parse it.
		if (!PlayerPrefs.HasKey("First"))
		{
			PlayerPrefs.SetInt("turn", 1);
			PlayerPrefs.SetInt("Trail0", 1);
			PlayerPrefs.SetInt("Trail_Show", 0);
            mClover = 0;
            mmCloverStr = Base64.base64encode(mClover.ToString());
            TJPlayerPrefs.SetString("Clover", mClover.ToString());
			PlayerPrefs.SetInt("CtrlStyle", 1);
			this.ProopSet();
		}
		// Runs once, because "Version1.4" is written at the end. It raises the first three
		// challenge levels to at least 3.
		if (!PlayerPrefs.HasKey("Version1.4"))
		{
			if (PlayerPrefs.GetInt("Challenge_LV0", 0) < 3)
			{
				PlayerPrefs.SetInt("Challenge_LV0", 3);
			}
			if (PlayerPrefs.GetInt("Challenge_LV1", 0) < 3)
			{
				PlayerPrefs.SetInt("Challenge_LV1", 3);
			}
			
			if (PlayerPrefs.GetInt("Challenge_LV2", 0) < 3)
			{
				PlayerPrefs.SetInt("Challenge_LV2", 3);
			}
			// Writes an unlock key for each stage once its star total (25, 87 or 145) is reached
			// or its challenge level is past 3.
			if (PlayerPrefs.GetInt("StarAll") >= 25 || PlayerPrefs.GetInt("Challenge_LV0") > 3)
			{
				PlayerPrefs.SetInt("1.4StageUnLock0", 0);
			}
			if (PlayerPrefs.GetInt("StarAll") >= 87 || PlayerPrefs.GetInt("Challenge_LV1") > 3)
			{
				PlayerPrefs.SetInt("1.4StageUnLock1", 0);
			}
			if (PlayerPrefs.GetInt("StarAll") >= 145 || PlayerPrefs.GetInt("Challenge_LV2") > 3)
			{
				PlayerPrefs.SetInt("1.4StageUnLock2", 0);
			}
			PlayerPrefs.SetInt("Version1.4", 0);
		}
		// Runs once. Gives the "stay" or "crash" skill for free when the matching challenge level
		// is above 24; SkillDate treats those keys as ownership.
		if (!PlayerPrefs.HasKey("Version1.5"))
		{
			if (PlayerPrefs.GetInt("Challenge_LV0", 0) > 24 && !PlayerPrefs.HasKey("stay"))
			{
				PlayerPrefs.SetInt("stay", 1);
			}
			if (PlayerPrefs.GetInt("Challenge_LV1", 0) > 24 && !PlayerPrefs.HasKey("crash"))
			{
				PlayerPrefs.SetInt("crash", 1);
			}
			PlayerPrefs.SetInt("Version1.5", 0);
		}
		this.Date_Initial();
		// GetRecord must come after Date_Initial: it parses the string keys that Date_Initial and
		// the first-launch block create.
		this.GetRecord();
		this.CheckDate();
	}

	/// <summary>
	/// Stores a raw string per package name under "GiftPackage" plus the name.
	/// </summary>
	public static void SetGiftPackage(string str, string str2)
	{
		PlayerPrefs.SetString("GiftPackage" + str, str2);
	}

	public static bool IsGiftPackage(string str)
	{
		// True only when the stored text is exactly "true"; a missing key gives false.
		return PlayerPrefs.GetString("GiftPackage" + str).Equals("true");
	}

	private void OnEnable()
	{
		// Subscriptions are paired with the removals in OnDisable, so a disabled instance gets no
		// events.
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.CheckDate += CheckDate;
	}

	private void Update()
	{
		if (DateCtrl.bo_LvTime)
		{
			DateCtrl.LvTime += Time.deltaTime;
		}
	}

	private void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.CheckDate -= CheckDate;
	}

	/// <summary>
	/// Only the current score is reset; saved progress is left as it is.
	/// </summary>
	private void ClearAll()
	{
		DateCtrl.Score = 0;
	}

	/// <summary>
	/// Resets base player stats, then saves all progress.
	/// </summary>
	private void CheckDate()
	{
		this.SetRole();
		this.SetRecord();
	}

	/// <summary>
	/// Saves on quit and on pause so progress survives the app being closed.
	/// </summary>
	private void OnApplicationQuit()
	{
		this.SetRecord();
	}

	private void OnApplicationPause()
	{
		this.SetRecord();
	}

	/// <summary>
	/// Appends to the static lists instead of replacing them, so after one call each list has
	/// StageN entries or 19 achievement entries.
	/// </summary>
	private void GetRecord()
	{
		for (int i = 0; i < DateCtrl.StageN; i++)
		{
			DateCtrl.StarNum.Add(PlayerPrefs.GetInt("Star" + i.ToString(), 0));
			DateCtrl.HStarNum.Add(PlayerPrefs.GetInt("HStar" + i.ToString(), 0));
			DateCtrl.StarRewaed.Add(PlayerPrefs.GetInt("StarReward" + i.ToString(), 0));
			DateCtrl.HStarRewaed.Add(PlayerPrefs.GetInt("HStarReward" + i.ToString()));
			DateCtrl.Record.Add(PlayerPrefs.GetInt("Record" + i.ToString(), 0));
			DateCtrl.HRecord.Add(PlayerPrefs.GetInt("HRecord" + i.ToString(), 0));
			DateCtrl.BossReward.Add(PlayerPrefs.GetInt("BossReward" + i.ToString(), 0));
			DateCtrl.HBossReward.Add(PlayerPrefs.GetInt("HBossReward" + i.ToString(), 0));
			DateCtrl.ScoreReward.Add(PlayerPrefs.GetInt("ScoreReward" + i.ToString(), 0));
			DateCtrl.HScoreReward.Add(PlayerPrefs.GetInt("HScoreReward" + i.ToString(), 0));
			DateCtrl.ScoreAll.Add(PlayerPrefs.GetInt("ScoreAll" + i.ToString(), 0));
			DateCtrl.HScoreAll.Add(PlayerPrefs.GetInt("HScoreAll" + i.ToString(), 0));
		}
		for (int j = 0; j < 19; j++)
		{
			DateCtrl.Achieve.Add(PlayerPrefs.GetInt("Achievement" + j.ToString(), 0));
			DateCtrl.Target.Add(PlayerPrefs.GetInt("AchievementTarget" + j.ToString(), 0));
			DateCtrl.AchieveTarget.Add(0);
		}
		DateCtrl.AchieveNum = PlayerPrefs.GetInt("AchieveNum", 0);
		DateCtrl.StarS0 = PlayerPrefs.GetInt("Star-1", 0);
        // Syncs the int and string pair before assigning through Clover, so the setter's
        // consistency check passes; Coin below is handled the same way.
        mClover = int.Parse(TJPlayerPrefs.GetString("Clover"));
        mmCloverStr = Base64.base64encode(mClover.ToString());
        Clover = mClover;
		SkillDate.SkillID = PlayerPrefs.GetInt("Skill", 0);
		SetCtrl.CtrlStyle = PlayerPrefs.GetInt("CtrlStyle", 1);
        StarAll = int.Parse(TJPlayerPrefs.GetString("StarAll"));
        Shield = int.Parse(TJPlayerPrefs.GetString("Shield"));
		Slower = int.Parse(TJPlayerPrefs.GetString("Slower"));
		Smaller = int.Parse(TJPlayerPrefs.GetString("Smaller"));
        mCoin = int.Parse(TJPlayerPrefs.GetString("Coin"));
        mmCoinStr = Base64.base64encode(mCoin.ToString());
        Coin = mCoin;
    }

	/// <summary>
	/// Mirror of GetRecord: writes every list entry and counter back to the same keys. Indexing
	/// assumes GetRecord already filled the lists.
	/// </summary>
	private void SetRecord()
	{
		for (int i = 0; i < DateCtrl.StageN; i++)
		{
			PlayerPrefs.SetInt("Star" + i.ToString(), DateCtrl.StarNum[i]);
			PlayerPrefs.SetInt("HStar" + i.ToString(), DateCtrl.HStarNum[i]);
			PlayerPrefs.SetInt("StarReward" + i.ToString(), DateCtrl.StarRewaed[i]);
			PlayerPrefs.SetInt("HStarReward" + i.ToString(), DateCtrl.HStarRewaed[i]);
			PlayerPrefs.SetInt("Record" + i.ToString(), DateCtrl.Record[i]);
			PlayerPrefs.SetInt("HRecord" + i.ToString(), DateCtrl.HRecord[i]);
			PlayerPrefs.SetInt("BossReward" + i.ToString(), DateCtrl.BossReward[i]);
			PlayerPrefs.SetInt("HBossReward" + i.ToString(), DateCtrl.HBossReward[i]);
			PlayerPrefs.SetInt("ScoreReward" + i.ToString(), DateCtrl.ScoreReward[i]);
			PlayerPrefs.SetInt("HScoreReward" + i.ToString(), DateCtrl.HScoreReward[i]);
			PlayerPrefs.SetInt("ScoreAll" + i.ToString(), DateCtrl.ScoreAll[i]);
			PlayerPrefs.SetInt("HScoreAll" + i.ToString(), DateCtrl.HScoreAll[i]);
		}
		for (int j = 0; j < 19; j++)
		{
			PlayerPrefs.SetInt("Achievement" + j.ToString(), DateCtrl.Achieve[j]);
			PlayerPrefs.SetInt("AchievementTarget" + j.ToString(), DateCtrl.Target[j]);
		}
		PlayerPrefs.SetInt("AchieveNum", DateCtrl.AchieveNum);
		PlayerPrefs.SetInt("Star-1", DateCtrl.StarS0);
        // Writes through the Coin and Clover getters, so the saved value comes from the encoded
        // strings.
        TJPlayerPrefs.SetString("Clover", Clover.ToString());
		PlayerPrefs.SetInt("Skill", SkillDate.SkillID);
		PlayerPrefs.SetInt("CtrlStyle", SetCtrl.CtrlStyle);
        TJPlayerPrefs.SetString("StarAll", StarAll.ToString());
        TJPlayerPrefs.SetString("Shield", Shield.ToString());
        TJPlayerPrefs.SetString("Slower", Slower.ToString());
        TJPlayerPrefs.SetString("Smaller", Smaller.ToString());
        TJPlayerPrefs.SetString("Coin", Coin.ToString());
	}

	/// <summary>
	/// Puts fixed base values on the player's speed, flight, mass and power cap every time
	/// CheckDate runs.
	/// </summary>
	private void SetRole()
	{
		PlayerCtrl.P_speed = 3f;
		PlayerCtrl.P_fly = 4f;
		PlayerCtrl.P_mass = 10f;
		Power.power_max = 6;
	}

	/// <summary>
	/// Updates progress for achievement ID (0 to 18) and shows a prompt on completion. IDs 0 to 8
	/// add up the amount passed in; IDs 9 to 18 ignore add and take a snapshot of stored progress
	/// instead.
	/// </summary>
	public void If_achieve(int ID, int add)
	{
		if (ID <= 8)
		{
			DateCtrl.Target[ID] += add;
		}
		else
		{
			switch (ID)
			{
			case 9:
				// Challenge levels are stored one above the count; for example "Challenge_LV-1" =
				// 5 gives 4, and 0 clamps up to 0 instead of becoming -1.
				DateCtrl.Target[ID] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_LV-1", 0) - 1, 0, 100);
				break;
			case 10:
				DateCtrl.Target[ID] = DateCtrl.StarS0;
				break;
			case 11:
				DateCtrl.Target[ID] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_LV0", 0) - 1, 0, 100);
				break;
			case 12:
				DateCtrl.Target[ID] = DateCtrl.StarNum[0];
				break;
			case 13:
				DateCtrl.Target[ID] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_HLV0", 0) - 1, 0, 100);
				break;
			case 14:
				DateCtrl.Target[ID] = DateCtrl.HStarNum[0];
				break;
			case 15:
				DateCtrl.Target[ID] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_LV1", 0) - 1, 0, 100);
				break;
			case 16:
				DateCtrl.Target[ID] = DateCtrl.StarNum[1];
				break;
			case 17:
				DateCtrl.Target[ID] = Mathf.Clamp(PlayerPrefs.GetInt("Challenge_HLV1", 0) - 1, 0, 100);
				break;
			case 18:
				DateCtrl.Target[ID] = DateCtrl.HStarNum[1];
				break;
			}
		}
		// Completion means progress equals the entry in AchieveTarget.
		if (DateCtrl.Target[ID] == DateCtrl.AchieveTarget[ID])
		{
			// IDs 0 to 8 have no saved completion flag, so the count and prompt fire each time
			// progress lands on the target value.
			if (ID <= 8)
			{
				DateCtrl.AchieveNum++;
				AchievementPrompt.id = ID;
				// Spawns the prompt at the camera's current x, with fixed y and z.
				UnityEngine.Object.Instantiate(this.AchievePrompt, new Vector3(CameraCtrl.Camera_P.x, 2.04f, -3.5f), Quaternion.identity);
			}
			else if (!PlayerPrefs.HasKey("IfAchieve" + ID.ToString()))
			{
				// IDs 9 to 18 are marked done in a saved "IfAchieve" key, so each one is counted
				// and prompted only once.
				PlayerPrefs.SetInt("IfAchieve" + ID.ToString(), 1);
				DateCtrl.AchieveNum++;
				AchievementPrompt.id = ID;
				UnityEngine.Object.Instantiate(this.AchievePrompt, new Vector3(CameraCtrl.Camera_P.x, 2.04f, -3.5f), Quaternion.identity);
			}
		}
	}
}
