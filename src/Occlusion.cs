/*
 * Singleton that drives the tutorial overlay in two stages. Show records the step, shows the tips
 * layer with tip 1, 2 or 3 plus the system cover, and blocks taps on it for 2 seconds. ShowMask
 * then swaps the tips for the mask: steps 0 and 2 centre a 1.4 by 1.4 mask on the player, step 1
 * re-enables fly and hides everything. ShowDeath places the mask over the dead-player clone and
 * Relive revives it.
 */
using UnityEngine;
using System.Collections;

public class Occlusion :SingletonBehaviour<Occlusion> 
{
	public Transform MaskObj;
	public Transform TipsObj;
	public GameObject Tips;
	public PlayerCtrl player;
	public tk2dUIMask Mask;

	public Transform tip1;
	public Transform tip2;
	public Transform tip3;

	public Transform MaskNormal;
	public Transform MaskOther;

	GameObject C_die;
	public Transform ClickTrans;

	int HelpIndex;
	public void Hide()
	{
		MaskObj.gameObject.SetActive(false);
		TipsObj.gameObject.SetActive(false);
	}

	void ShowMask()
	{
		TipsObj.gameObject.SetActive(false);
		MaskObj.gameObject.SetActive(true);
		MaskNormal.gameObject.SetActive(true);
		MaskOther.gameObject.SetActive(false);
		// Time scale goes back to 1 when the mask replaces the tips.
		Time.timeScale = 1;
        SingletonBehaviour<SystemModel>.Instance.HideCover();
		switch(HelpIndex)
		{
			case 0:
            LORMEMEX.Event("teach1");
            Mask.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -7);
            Mask.size = new Vector2(1.4f, 1.4f);
			break;
            case 1:
            LORMEMEX.Event("teach2");
            // CheckFly 1 undoes the CheckFly 0 that Show(1) raised.
            GameEventManager.TriggerCheckFly(1f);
            Hide();

            break;
            case 2:
            LORMEMEX.Event("teach3");
            Mask.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -7);
            Mask.size = new Vector2(1.4f, 1.4f);
			break;
		}
	}
	
	public void Show(int helpIndex)
	{
        HelpIndex = helpIndex;
        MaskObj.gameObject.SetActive(false);
		TipsObj.gameObject.SetActive(true);
        SingletonBehaviour<SystemModel>.Instance.ShowCover();
		switch(helpIndex)
		{
			case 0:
            tip1.gameObject.SetActive(true);
            tip2.gameObject.SetActive(false);
            tip3.gameObject.SetActive(false);
            // While the 2-second wait runs, the tips collider is off, so a tap cannot dismiss the
            // tip early.
            StartCoroutine("StartTapMask", 2f);
			break;
		case 1:
            tip1.gameObject.SetActive(false);
            tip2.gameObject.SetActive(true);
            tip3.gameObject.SetActive(false);
            GameEventManager.TriggerCheckFly(0f);
            StartCoroutine("StartTapMask", 2f);
			break;
		case 2:
            tip1.gameObject.SetActive(false);
            tip2.gameObject.SetActive(false);
            tip3.gameObject.SetActive(true);
            StartCoroutine("StartTapMask", 2f);
        break;
        }
	}

    IEnumerator StartTapMask(float time)
    {
        TipsObj.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(time);
        TipsObj.GetComponent<BoxCollider>().enabled = true;
    }
	public void ShowDeath()
	{
		MaskObj.gameObject.SetActive(true);
		MaskNormal.gameObject.SetActive(false);
		// C_die is found by its clone name and kept in a field, so Relive only works after
		// ShowDeath has stored it.
		C_die = GameObject.Find("C_die(Clone)");
		// A dead player at or below y 0 puts the tips at local y 2.3; one above 0 puts them at -2.
		if(C_die.transform.position.y <= 0)
		{
            CSTransform.SetLocalPositionY(Tips.transform, 2.3f);	
		}
		else
		{
            CSTransform.SetLocalPositionY(Tips.transform, -2f);
        }
		MaskOther.gameObject.SetActive(true);
		Vector3 vec = C_die.transform.position;
		Mask.transform.position = new Vector3(vec.x,vec.y +0.87f, -7);
		// The click hint sits 1.17 right of and 0.81 below the mask centre, at z -8, one unit in
		// front of the mask at -7.
		ClickTrans.position = new Vector3(Mask.transform.position.x + 1.17f, Mask.transform.position.y - 0.81f, -8);
	}
	
	public void Relive()
	{
		// Each relive adds one Clover and stores firstDead = 1.
		DateCtrl.Clover ++;
		C_die.GetComponent<PlayerDie>().Relive();
		PlayerPrefs.SetInt("firstDead", 1);
		Hide();
	}

}
