/*
 * Switches the game between screens, each one a GameObject in gameObjs indexed by its SceneName
 * value. ChangeTo stores the target and starts ChangeScene. ChangeScene fades the Change cover in,
 * raises ClearAll, closes every screen and opens the target through OpenScene, which picks music,
 * weather and the Player parent, then fades the cover out. The callback runs either while the
 * cover is still up or after it fades. Update maps Escape to closing the top panel, pausing,
 * leaving a result screen or quitting, depending on which screens are active.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

public class SceneCtrl : MonoBehaviour 
{
	/// <summary>
	/// The values are indices into gameObjs, so the array order must follow this order; for example
	/// Home is 14, so gameObjs[14] must be the Home screen.
	/// </summary>
	public enum SceneName
	{
		Title,
		Main_Thistle,
		End,
		Main_Challenge,
		Success,
		Shop,
		Pause,
		Prop,
		BossReward,
		Teach,
		SetGame,
		Plot,
		Main_Spider,
		Prompt,
		Home,
		Set,
		Exit,
		StartLvTip,
		Achievement,
		StarTarget,
		PropFeedBack,
		Endless,
        GiftPackage,
	}
	/// <summary>
	/// ChangeTo writes NextScene and ChangeScene reads it; CurrentScene is only read in this class,
	/// and TeachCtrl writes it.
	/// </summary>
	public static SceneName NextScene;
	public static SceneName CurrentScene;
	public GameObject Change;
	public GameObject PlayerCtrl;
	public GameObject Bt_Pause;

	public GameObject WeatherM;

	public GameObject[] gameObjs;
    public System.Action onComplete;

    public ButtonCtrl btnManager;
	public static int SecondScenceNum;

    public AudioClip BGM_Title;
    public AudioClip BGM_Home;
    public AudioClip BGM_HomeH;
    public AudioClip BGM_Teach;

    public AudioClip M_Defeat;
    public AudioClip M_Success;
    public AudioClip M_WaterFall;
    public AudioClip M_Fly;

	public static SceneCtrl Instance = null;
    private bool bo_half = false;

	/// <summary>
	/// Instance is set in Awake so that Start here, and other scripts, can call it. The player
	/// object stays off until a screen turns it on.
	/// </summary>
	void Awake()
	{
        iTween.Init(gameObject);
		Instance = this; 
		PlayerCtrl.SetActive(false);
	}

	// Use this for initialization
	void Start () 
	{
		ChangeTo(SceneName.Title);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( Input.GetKeyDown(KeyCode.Escape))
		{
			// On Home, Escape quits only when Home is the only active screen, systemTrans[0] is
			// off and systemTrans[1] is not at x scale 1; otherwise one press closes each open
			// panel: Prop, Set, the gift panel and the sign panel.
			if(gameObjs[(int)SceneName.Home].activeSelf)
			{
                if (isOnlyHome() && !SingletonBehaviour<SystemModel>.Instance.systemTrans[0].gameObject.activeSelf && SingletonBehaviour<SystemModel>.Instance.systemTrans[1].transform.localScale.x != 1)
                {
                    TJSDK.Instance.QuitGame();
                }
                else
                {
                    if (gameObjs[(int)SceneName.Prop].activeSelf)
				    {
					    gameObjs[(int)SceneName.Prop].GetComponent<End_Prop>().StartCoroutine("Bt_close");
				    }
                    if (gameObjs[(int)SceneName.Set].activeSelf)
                    {
                        gameObjs[(int)SceneName.Set].SetActive(false);
                    }

                    if (SingletonBehaviour<SystemModel>.Instance.systemTrans[0].gameObject.activeSelf)
                    {
                        SingletonBehaviour<GiftModel>.Instance.HandleBtnNO();
                    }
                    if (SingletonBehaviour<SystemModel>.Instance.systemTrans[1].transform.localScale.x == 1)
                    {
                        SingletonBehaviour<SystemModel>.Instance.systemTrans[1].GetComponent<SignComponent>().HandleBtnNO();
                    }
                }
			}
			if(gameObjs[(int)SceneName.Main_Challenge].activeSelf)
			{
                var ChooseLv = gameObjs[(int)SceneName.Main_Challenge].GetComponent<ChallengeCtrl>().ChooseLv;
                var chooseLvScript = ChooseLv.GetComponent<ChallengeChoose>();
                // In level choice, Escape quits from the stage map when neither the level list nor
                // a transition is showing. In the level list it closes Shop or BossReward, or else
                // goes back. With the start tip open it closes Shop or Prop, or else the tip.
                if (ChooseLv.activeSelf)
				{
					if(chooseLvScript.StageM.activeSelf && !chooseLvScript.Lv.activeSelf && !Change.activeSelf)
					{
						TJSDK.Instance.QuitGame();
					}
					if(chooseLvScript.Lv.activeSelf && !chooseLvScript.StageM.activeSelf && !Change.activeSelf)
					{
						if(!gameObjs[(int)SceneName.StartLvTip].activeSelf)
						{
							if(gameObjs[(int)SceneName.Shop].activeSelf)
							{
								gameObjs[(int)SceneName.Shop].GetComponent<ShopCtrl>().StartCoroutine("Bt_close");
							}
							else if(gameObjs[(int)SceneName.BossReward].activeSelf)
							{
								gameObjs[(int)SceneName.BossReward].GetComponent<BossReward>().StartCoroutine("Bt_close");
							}
							else
							{
							    StartCoroutine(chooseLvScript.BackClick());
							}
						}
						else
						{
							if(gameObjs[(int)SceneName.Shop].activeSelf)
							{
								gameObjs[(int)SceneName.Shop].GetComponent<ShopCtrl>().StartCoroutine("Bt_close");
							}
							else if(gameObjs[(int)SceneName.Prop].activeSelf)
							{
								gameObjs[(int)SceneName.Prop].GetComponent<End_Prop>().StartCoroutine("Bt_close");
							}
							else 
							
							{ 
								gameObjs[(int)SceneName.StartLvTip].GetComponent<ToolTip>().Hide();
							}
						}
					}
				}
				else if(!Change.activeSelf)
				{
					if(!gameObjs[(int)SceneName.End].activeSelf && !gameObjs[(int)SceneName.Success].activeSelf 
					&& GameObject.Find("C_die(Clone)") == null)
					{
						if(gameObjs[(int)SceneName.Prop].activeSelf)
						{
							gameObjs[(int)SceneName.Prop].GetComponent<End_Prop>().StartCoroutine("Bt_close");
						}
						else if(gameObjs[(int)SceneName.Shop].activeSelf)
						{
							gameObjs[(int)SceneName.Shop].GetComponent<ShopCtrl>().StartCoroutine("Bt_close");
						}
                        else
                        {
                            Instance.OpenScene(SceneName.Pause); 
                        }
					}
					else if(gameObjs[(int)SceneName.End].activeSelf || gameObjs[(int)SceneName.Success].activeSelf)
					{
						btnManager.Success_Back();
					}
					else if(GameObject.Find("C_die(Clone)") != null && gameObjs[(int)SceneName.Prop].activeSelf)
					{
						gameObjs[(int)SceneName.Prop].GetComponent<End_Prop>().StartCoroutine("Bt_close");
					}
					
				}
			}

			// On the other main stages Escape pauses, or goes back from a result screen.
			if(gameObjs[(int)SceneName.Main_Thistle].activeSelf || gameObjs[(int)SceneName.Main_Spider].activeSelf)
			{
				if(!gameObjs[(int)SceneName.End].activeSelf && !gameObjs[(int)SceneName.Success].activeSelf)
				{
					Instance.OpenScene(SceneName.Pause); 
				}
				else
				{
					btnManager.Success_Back();
				}
			}
		}
	}



	/// <summary>
	/// True when no screen other than Home is active; this also holds when Home itself is off or
	/// the array is empty.
	/// </summary>
	bool isOnlyHome()
	{
		bool back = true;
		for (int i = 0; i < gameObjs.Length; i++)
		{
			if(gameObjs[i].activeSelf && i != (int)SceneName.Home)
			{
				back = false;
			}
		}
		return back;
	}

	void CloseAll()
	{
		
		foreach(var x in gameObjs)
		{
			x.SetActive(false);
		}
	}
	
	/// <summary>
	/// Activates the screen without closing the others, so overlays such as Pause open on top of
	/// the current screen.
	/// </summary>
	public void OpenScene(SceneName scenename)
	{
		gameObjs[(int)scenename].SetActive(true);
		IfPause();
		if(scenename == SceneName.Title)
		{
            WeatherM.SetActive(false);
		    BackgroundMusicController.Instance.Stop();
		    Invoke("PlayBGM_Title",2f);
		}
		if(scenename == SceneName.Main_Thistle || scenename == SceneName.Main_Challenge || scenename == SceneName.Main_Spider)
		{
            // For challenge levels above 48, offset = level - 48. Every offset except 9 loops the
            // waterfall sound, and offsets 2, 3, 6, 8, 11, 13 and 15 also loop the fly sound. For
            // example, level 51 (offset 3) plays both and level 57 (offset 9) plays neither.
            if (scenename == SceneName.Main_Challenge && ChallengeCtrl.ChallengeLv > 48)
            {
                if ((ChallengeCtrl.ChallengeLv - 48) != 9)
                {
                    EffectMusicController.Instance.Play(M_WaterFall,"loop",0.6f);
                }
                if ((ChallengeCtrl.ChallengeLv - 48) == 2 || (ChallengeCtrl.ChallengeLv - 48) == 3 || (ChallengeCtrl.ChallengeLv - 48) == 6 || (ChallengeCtrl.ChallengeLv - 48) == 8 || (ChallengeCtrl.ChallengeLv - 48) == 11 || (ChallengeCtrl.ChallengeLv - 48) == 13 || (ChallengeCtrl.ChallengeLv - 48) == 15)
                {
                    EffectMusicController.Instance.Play(M_Fly,"loop2",0.35f); 
                }

            }
			// Challenge level 0 gets home music, the hard variant when bo_hard is set, and no
			// weather; every other main stage turns the weather on.
			if(scenename == SceneName.Main_Challenge && ChallengeCtrl.ChallengeLv == 0)
			{
				if(ButtonCtrl.bo_hard)
                {
                    BackgroundMusicController.Instance.Play(BGM_HomeH,0.5f);
                }else{
                    BackgroundMusicController.Instance.Play(BGM_Home,0.5f);
                }
				WeatherM.SetActive(false);
			}
			else
			{
				WeatherM.SetActive(true);
			}
			// The shared player becomes a child of the opened stage, so it goes inactive with that
			// stage when CloseAll turns it off.
			PlayerCtrl.transform.parent = gameObjs[(int)scenename].transform;
		}
		if(scenename == SceneName.Teach)
		{
			BackgroundMusicController.Instance.Play(BGM_Teach,0.5f);
			WeatherM.SetActive(false);
			PlayerCtrl.transform.parent = gameObjs[(int)scenename].transform;
		}
		if(scenename == SceneName.Home)
		{
            BackgroundMusicController.Instance.Play(BGM_Home, 0.5f);
            WeatherM.SetActive(false);
		}
		if(scenename == SceneName.End)
		{
			EffectMusicController.Instance.Play(M_Defeat);
		}
		if(scenename == SceneName.Success)
		{
			EffectMusicController.Instance.Play(M_Success);
		}
	}
	
	public void CloseScene(SceneName scenename)
	{
		gameObjs[(int)scenename].SetActive(false);
	}

    /// <summary>
    /// With half set, the callback runs right after the new screen opens while the cover is still
    /// opaque; without it, the callback runs after the fade-out. A second call before the coroutine
    /// finishes replaces the stored callback and flag.
    /// </summary>
    public void ChangeTo(SceneName scenename, System.Action callback = null, bool half = false)
    {
        onComplete = callback;
        bo_half = half;
        NextScene = scenename;
		if(CurrentScene == SceneName.Main_Challenge && ChallengeCtrl.ChallengeLv == 0 && NextScene == SceneName.Main_Challenge && ChallengeCtrl.ChallengeLv != 0)
		{
			BackgroundMusicController.Instance.Stop();
		}
		if(CurrentScene == SceneName.Main_Challenge && ChallengeCtrl.ChallengeLv != 0 && NextScene == SceneName.Main_Challenge && ChallengeCtrl.ChallengeLv == 0)
		{
			BackgroundMusicController.Instance.Stop();
		}
		StartCoroutine("ChangeScene");
	}

	void IfPause()
	{
		// Shows the pause button only in Thistle, Spider, or a challenge level other than 0
		// without the tool tip. It checks CurrentScene, not the screen being opened.
		if(CurrentScene == SceneName.Main_Thistle || (CurrentScene == SceneName.Main_Challenge && ChallengeCtrl.ChallengeLv != 0 && !btnManager.ToolTipTrans.gameObject.activeSelf)
            || CurrentScene == SceneName.Main_Spider)
		{
			Bt_Pause.SetActive(true);
		}
		else
		{
			Bt_Pause.SetActive(false);
		}
	}

	void PlayBGM_Title()
	{
		BackgroundMusicController.Instance.Play(BGM_Title);
	}
	
	void PlayBGM_End()
	{
		EffectMusicController.Instance.Play(M_Defeat);
	}

	/// <summary>
	/// Timing: a 0.5 s fade to opaque with a 0.6 s wait, then the swap, 0.2 s, then a 0.5 s fade
	/// out with a 0.6 s wait, about 1.4 s in all. Effects stop and ClearAll is raised before the
	/// screens close.
	/// </summary>
	IEnumerator ChangeScene()
	{
		Change.SetActive(true);
		iTween.FadeTo(Change, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.6f);
        EffectMusicController.Instance.Stop();
        GameEventManager.TriggerClearAll();
        CloseAll();
		OpenScene(NextScene);
        if (onComplete != null && bo_half)
        {
            onComplete();
        }
		yield return new WaitForSeconds(0.2f);
		iTween.FadeTo(Change, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.6f);
		// Stopping iTween clears any tween left on the cover before it is hidden.
		iTween.Stop(Change);
		Change.SetActive(false);
        if (onComplete != null && !bo_half)
        {
            onComplete();
        }

	}

}
