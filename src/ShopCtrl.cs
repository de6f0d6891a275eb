/*
 * Shop popup. On enable it blocks page changes, shows the cover, opens the skill tab and scales
 * the panel up from zero with a bounce, at the camera's x. ShowSkill and ShowTrail swap the tabs.
 * Bt_close, which SceneCtrl starts by name on Escape, shrinks the panel, raises the date, icon and
 * player checks, and hides the cover unless the start-level tip is showing.
 */
using UnityEngine;
using System.Collections;

public class ShopCtrl : MonoBehaviour 
{
	public GameObject shop;

    public GameObject skill;
    public GameObject trail;

    public tk2dSprite Tag1;
	public tk2dSprite Tag2;

    public GameObject tag1title;
    public GameObject tag2title;

    public GameObject StartSet;

    public AudioClip M_back;
	public AudioClip M_click;
	
	void OnEnable()
	{
        // Page changes stay blocked while the shop is open; OnDisable sets bo_use back to true
        // only when StartSet is not active.
        ChangePage.bo_use = false;
		SingletonBehaviour<SystemModel>.Instance.ShowCover();
        ShowSkill();
		
		shop.transform.localScale = Vector3.zero;

		transform.position = new Vector3(CameraCtrl.Camera_P.x, 0, -1.11f);
        iTween.ScaleTo(shop.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easetype", iTween.EaseType.easeOutBack));
	}

    void OnDisable()
    {
        if (!StartSet.activeSelf)
        {
            ChangePage.bo_use = true;
        }
    }

	void Bt_Back()
	{
		EffectMusicController.Instance.Play(M_back);
	}
	
	void Bt_Click()
	{
		EffectMusicController.Instance.Play(M_click);
	}

    /// <summary>
    /// The active tab gets a full-size title and sprite 2; the other tab gets 0.8 scale and sprite
    /// 1.
    /// </summary>
    void ShowSkill()
    {
        tag1title.transform.localScale = new Vector3(1f, 1f, 1f);
        tag2title.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        Tag1.spriteId = 2;
        Tag2.spriteId = 1;
        skill.SetActive(true);
        trail.SetActive(false);
    }

    void ShowTrail()
    {
        tag1title.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        tag2title.transform.localScale = new Vector3(1f, 1f, 1f);
        Tag1.spriteId = 1;
        Tag2.spriteId = 2;
        skill.SetActive(false);
        trail.SetActive(true);
    }
	
	/// <summary>
	/// Waits the 0.6 seconds the shrink takes before touching the cover and deactivating the shop.
	/// </summary>
	IEnumerator Bt_close()
	{
	    GameEventManager.TriggerCheckDate();
	    GameEventManager.TriggerCheckIcon(1f); 
        iTween.ScaleTo(shop.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.6f, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(0.6f);
        
        // The cover is hidden unless the object at SceneM/StartLvTip is found and active.
        var LVSet = GameObject.Find("SceneM/StartLvTip");
        if (LVSet != null)
        {
            if (!LVSet.activeSelf)
            {
                SingletonBehaviour<SystemModel>.Instance.HideCover();   
            }
        }
        else
        {
            SingletonBehaviour<SystemModel>.Instance.HideCover();
        }
        GameEventManager.TriggerCheckPlayer(1);
		gameObject.SetActive(false);
	}
}
