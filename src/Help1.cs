/*
 * Runs the second tutorial step. On enable it subscribes to skill, success and fly-check events,
 * fades in the recover prop and the tip text, and locks one control. When the player hits this
 * trigger, help freezes the player, shows occlusion tip 2 and re-enables the controls. The first
 * Skill_turn then starts help2, which shows the key-and-door text and activates them, while every
 * Skill_turn fades the prop in again. GameSuccess stores the First flag and returns to challenge
 * level 0.
 */
using UnityEngine;
using System.Collections;

public class Help1 : MonoBehaviour 
{
	public GameObject Click;
	public GameObject target;

	public GameObject Prop_Recover;

	public GameObject Skill;
	public GameObject Fly;

	public TextMesh HelpT;
    public tk2dTextMesh HelpT2;

    public GameObject key;
    public GameObject door;

	bool isInit;
    bool bo_skill;

    public PlayerCtrl Player;

	void OnEnable()
	{
        GameEventManager.Skill_turn += Skill_turn;
        GameEventManager.GameSuccess += GameSuccess;
        GameEventManager.CheckFly += CheckFly;
        ChallengeLVCtrl.Door_P = new Vector3(1.1f, 1.86f, 0f);
        bo_skill = false;
        // Until the skill tip only the flying control stays clickable: Skill is off for style 1,
        // otherwise Fly.
        if (SetCtrl.CtrlStyle == 1)
        {
            Skill.collider.enabled = false;
        }
        else
        {
            Fly.collider.enabled = false;
        }

        Prop_Recover.renderer.material.color = new Color(1, 1, 1, 0);
        iTween.FadeTo(Prop_Recover, 1, 1f);
        HelpT.transform.localPosition = new Vector3(-4.2f, 3.45f, -8f);
        // HelpT stays blank through help, which only writes a single space, until help2 writes the
        // key-and-door text.
        HelpT.text = string.Empty;
        HelpT2.renderer.material.color = new Color(1, 1, 1, 0);
        HelpT.renderer.material.color = new Color(1, 1, 1, 0);
        iTween.FadeTo(HelpT.gameObject, 1, 1f);
		isInit = true;
	}

    void OnDisable()
    {
        GameEventManager.Skill_turn -= Skill_turn;
        GameEventManager.GameSuccess -= GameSuccess;
        GameEventManager.CheckFly -= CheckFly;
    }

    /// <summary>
    /// Occlusion raises this with 0 when it shows tip 1 and with 1 when that tip's mask step runs,
    /// so Fly is unclickable while the tip is up; only exactly 0 disables it.
    /// </summary>
    void CheckFly(float value)
    {
        if (value == 0)
        {
            Fly.collider.enabled = false;
        }
        else
        {
            Fly.collider.enabled = true;
        }
    }
	
	void HideOcclusion()
	{
		if(isInit)
		{
			isInit = false;
			SingletonBehaviour<Occlusion>.Instance.Hide();
		}
	}
    void GameSuccess()
    {
        // ChallengeLv is set to 0 before the change, so OpenScene takes its level-0 branch, with
        // home music and no weather.
        PlayerPrefs.SetInt("First", 1);
        ChallengeCtrl.ChallengeLv = 0;
        SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge);
    }
    /// <summary>
    /// bo_skill lets only the first Skill_turn hide the occlusion and start help2; later events
    /// only repeat the prop reset.
    /// </summary>
    void Skill_turn()
    {

        if (!bo_skill)
        {
            bo_skill = true;
            SingletonBehaviour<Occlusion>.Instance.Hide();
            StartCoroutine("help2");
        }
        // The prop cannot be touched while it fades back in from alpha 0; Prop_touch re-enables
        // its collider after 1 second, the same length as the fade.
        Prop_Recover.collider.enabled = false;
        Prop_Recover.renderer.material.color = new Color(1, 1, 1, 0);
        Prop_Recover.renderer.enabled = true;
        iTween.FadeTo(Prop_Recover, 1, 1f); 

        Invoke("Prop_touch", 1f);
    }
    void Prop_touch()
    {
        Prop_Recover.collider.enabled = true;
    }
    void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			collider.enabled = false;
            // Player is replaced with the PlayerCtrl on the object that entered, so help and the
            // I/O keys act on it.
            Player = other.GetComponent<PlayerCtrl>();
            StartCoroutine("help");
		}
	}
    /// <summary>
    /// Player is wired in the scene and set again by the trigger; I freezes it, O resumes it.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.I))
        {
            Player.Still();
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            Player.StillResume();
        }
    }
    /// <summary>
    /// Waits 0.1 s, freezes the player, waits 0.7 s, shows tip 2, then fades the texts in 1-second
    /// steps; about 3.8 seconds after the trigger the click hint appears and the controls open.
    /// </summary>
    IEnumerator help()
    {
		target.SetActive(false);
		Fly.collider.enabled = false;
		yield return new WaitForSeconds(0.1f);
        Player.Still();
        yield return new WaitForSeconds(0.7f);
		SingletonBehaviour<Occlusion>.Instance.Show(2);
        iTween.FadeTo(HelpT.gameObject, 0 , 1f);
        yield return new WaitForSeconds(1f);
        iTween.FadeTo(HelpT2.gameObject, 1 , 1f);
        yield return new WaitForSeconds(1f);
        HelpT.text = " ";
        iTween.FadeTo(HelpT.gameObject, 1 , 1f);
        yield return new WaitForSeconds(1f);
         Click.SetActive(true);

        // Style 1 ends with Skill clickable and Fly locked; any other style gets Fly back, undoing
        // the lock from OnEnable.
        if (SetCtrl.CtrlStyle == 1)
        {
            Skill.collider.enabled = true;
            Fly.collider.enabled = false;
        }
        else
        {
            Fly.collider.enabled = true;
        }
    }
    /// <summary>
    /// Hides the click hint, frees Fly and fades both texts out; after 1 second it moves HelpT,
    /// writes the key-and-door text in the current language and fades it in, and door and key
    /// appear 0.5 seconds later.
    /// </summary>
    IEnumerator help2()
    {
        Click.SetActive(false);
        Fly.collider.enabled = true;
        iTween.FadeTo(HelpT.gameObject, 0, 1f);
        iTween.FadeTo(HelpT2.gameObject, 0, 1f);
        yield return new WaitForSeconds(1f);
        HelpT.transform.localPosition = new Vector3(-2.6f, 1.4f, 1f);
        if (LanguageCtrl.LanguageID == 0)
        {
            HelpT.text = "获取钥匙，打开封印的门，\n准备好探险了吗？"; 
        }
        else
        {
            HelpT.text = "Get the key and open the door,\nare you ready for adventure?"; 
        }
        iTween.FadeTo(HelpT.gameObject, 1, 1f);
        yield return new WaitForSeconds(0.5f);
        door.SetActive(true);
        key.SetActive(true);
    }
}
