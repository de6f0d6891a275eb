/*
 * Redeems gift codes typed into a text field and grants item counters and coins stored through
 * DateCtrl. While this panel is enabled it clears ChangePage.bo_use, and when it is disabled it
 * sets the flag back and empties the input. CheckPassword finds which of four prefixes the text
 * contains, parses the remainder as a number, and if the number is between 1 and 5000 it applies
 * that prefix's reward once, recording the claim in DateCtrl so a second attempt is refused.
 * Feedback shows in promptText for one second before the default prompt returns.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GiftPackage : MonoBehaviour
{
    public tk2dUITextInput inputText;
    public TextMesh promptText;
    public AudioClip M_click;
    /// <summary>
    /// The position of a prefix sets its reward id, index i giving id i+1, so reordering this array
    /// changes which reward each code grants.
    /// </summary>
    string[] infos = new string[] { "WONTR", "WONTA", "WONTB", "WONTC" };
    static Dictionary<string, int> gf;
	// Use this for initialization
	void Start ()
    {
        promptText.text = "请在下方输入兑换码";
	}

    void OnEnable()
    {
        ChangePage.bo_use = false;
        promptText.text = "请在下方输入兑换码";
    }

    void OnDisable()
    {
        ChangePage.bo_use = true;
        inputText.Text = string.Empty;
    }

    void BtDown()
    {
        EffectMusicController.Instance.Play(M_click);
    }

    void CheckPassword()
    {
        string txt = inputText.Text;
        bool bo = false;
        // The text passes this first check if it contains any prefix anywhere; any other
        // characters stay in the text and must parse as a number later.
        for (int i = 0; i < infos.Length; i++)
        {
            if (txt.Contains(infos[i]))
            {
                bo = true;
            }
        }
        if (!bo)
        {
            StartCoroutine(PromitText("兑换码错误！"));
            return;
        }
        string id = string.Empty;
        string num = string.Empty;
        // If the text contains several prefixes, the last one in array order wins, because later
        // matches overwrite id and num; for example, the third prefix followed by 42 yields id 3
        // and num 42.
        for (int i = 0; i < infos.Length; i++)
        {
            if (txt.Contains(infos[i]))
            {
                id = (i + 1).ToString();
                // Replace removes every occurrence of the prefix, not just the first.
                num = txt.Replace(infos[i], string.Empty);
            }
        }
        int n;
        try
        {
            // int.Parse throws on an empty or non-numeric remainder, such as a bare prefix, and on
            // values outside the int range; each of these is shown as a wrong code.
            n = int.Parse(num);
        }
        catch (Exception e)
        {
            StartCoroutine(PromitText("兑换码错误！"));
            Debug.Log("兑换码数字错误" + e);
            return;
        }
        // The number is only range-checked, not looked up, so any value from 1 to 5000 works,
        // while 0 and negative values are rejected here.
        if (n >= 1 && n <= 5000)
        {
            switch (id)
            {
                case "1":
                    Debug.Log("+++++++++++++++++++++++++++++");
                    // The claim is keyed by id alone, so each prefix can be redeemed once,
                    // whichever number follows it.
                    if (!DateCtrl.IsGiftPackage(id))
                    {
                        DateCtrl.Slower += 3;
                        DateCtrl.Shield += 3;
                        DateCtrl.Smaller += 3;
                        DateCtrl.Coin += 1000;
                        GameEventManager.TriggerCheckNum();
                        DateCtrl.SetGiftPackage(id, "true");
                        StartCoroutine(PromitText("恭喜，兑换成功！"));
                        ShowInfo("恭喜，你获得\n200金币\n篮筐皮肤");
                    }
                    else
                    {
                        StartCoroutine(PromitText("你已经兑换过了！"));
                        ShowInfo("你已经兑换过了");
                    }
                    break;
                case "2":
                    if (!DateCtrl.IsGiftPackage(id))
                    {
                        DateCtrl.Slower += 5;
                        DateCtrl.Coin += 3000;
                        GameEventManager.TriggerCheckNum();
                        DateCtrl.SetGiftPackage(id, "true");
                        StartCoroutine(PromitText("恭喜，兑换成功！"));
                        ShowInfo("恭喜，你获得\n200金币\n篮筐皮肤");
                    }
                    else
                    {
                        StartCoroutine(PromitText("你已经兑换过了！"));
                    }
                    break;
                case "3":
                    if (!DateCtrl.IsGiftPackage(id))
                    {
                        DateCtrl.Smaller += 5;
                        DateCtrl.Coin += 3000;
                        GameEventManager.TriggerCheckNum();
                        DateCtrl.SetGiftPackage(id, "true");
                        StartCoroutine(PromitText("恭喜，兑换成功！"));
                        ShowInfo("恭喜，你获得\n200金币\n篮筐皮肤");
                    }
                    else
                    {
                        StartCoroutine(PromitText("你已经兑换过了！"));
                    }
                    break;
                case "4":
                    if (!DateCtrl.IsGiftPackage(id))
                    {
                        DateCtrl.Shield += 2;
                        DateCtrl.Coin += 2000;
                        GameEventManager.TriggerCheckNum();
                        DateCtrl.SetGiftPackage(id, "true");
                        StartCoroutine(PromitText("恭喜，兑换成功！"));
                        ShowInfo("恭喜，你获得\n200金币\n篮筐皮肤");
                    }
                    else
                    {
                        StartCoroutine(PromitText("你已经兑换过了！"));
                    }
                    break;
                default:
                    StartCoroutine(PromitText("兑换码错误！"));
                    break;
            }
        }
        else
        {
            StartCoroutine(PromitText("兑换码错误！"));
            
            return;
        }
    }

    /// <summary>
    /// Shows str for one second, then puts the default prompt back.
    /// </summary>
    IEnumerator PromitText(string str)
    {
        promptText.text = str;
        yield return new WaitForSeconds(1);
        promptText.text = "请在下方输入兑换码";
    }

    void ShowInfo(string str)
    {

    }
}
