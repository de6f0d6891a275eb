/*
 * Drives the item panel that scales in on enable and offers three tabs: items, coin exchange and a
 * paid shop. Each item button's GameObject name selects smaller, slower or shield, which map to
 * slots 0, 1 and 2 of the equppied, use and price arrays. While StageM is active, buttons only add
 * to the stored count. Otherwise they equip the item for the coming run by setting a static bo_
 * flag, using stock first and paying if there is none. Slower and smaller cost 800 Coin and shield
 * costs 10 Clover. Too little Coin switches to the coin tab, and too little Clover switches to the
 * shop tab. Bt_close scales the panel out and deactivates it, which resets the open and shop flags
 * in OnDisable.
 */
using UnityEngine;
using System.Collections;
using BelviNia.Tools;

public class End_Prop : MonoBehaviour
{
    public GameObject StageM;
    public tk2dSprite Tag1;
    public GameObject tag1title;
    public tk2dSprite Tag2;
    public GameObject tag2title;
    public tk2dSprite Tag3;
    public GameObject tag3title;
    public GameObject prop;
    public GameObject shop;
    public GameObject coin;
    public GameObject[] equppied;
    public GameObject[] price;
    public GameObject[] use;
    public GameObject Player;
    public GameObject End_Challenge;
    public GameObject NoClick;
    public GameObject RestartBt;
    /// <summary>
    /// The three item flags mark what is equipped and are read by PropBuy and Date_Initial;
    /// bo_showshop picks the opening tab and is cleared on disable.
    /// </summary>
    public static bool bo_smaller = false;
    public static bool bo_shield;
    public static bool bo_slower;
    public static bool bo_relive;
    public static bool bo_open;
    public static bool bo_restart;
    public static bool bo_showshop;

    public AudioClip M_click;
    public AudioClip M_back;
    public GameObject CloverBuy3;
    /// <summary>
    /// NoClick blocks input until CanClick runs at the end of the scale-in tween; the panel starts
    /// at zero scale, centred on the camera's x.
    /// </summary>
    void Date_Initial()
    {
        bo_open = true;
        NoClick.SetActive(true);
        transform.localScale = Vector3.zero;
        transform.position = new Vector3(CameraCtrl.Camera_P.x, 0, -2);
        // With StageM active, every slot shows its price because buttons here only buy stock.
        if (StageM.activeSelf)
        {
            for (int i = 0; i < 3; i++)
            {
                equppied[i].SetActive(false);
                use[i].SetActive(false);
                price[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                equppied[i].SetActive(false);
                use[i].SetActive(false);
                price[i].SetActive(false);
            }
            // Otherwise each slot shows one marker: equipped if its flag is set, use if stock is
            // above 0, otherwise price.
            if (bo_smaller)
                equppied[0].SetActive(true);
            else
            {
                if (DateCtrl.Smaller > 0)
                    use[0].SetActive(true);
                else
                    price[0].SetActive(true);
            }

            if (bo_shield)
                equppied[2].SetActive(true);
            else
            {
                if (DateCtrl.Shield > 0)
                    use[2].SetActive(true);
                else
                    price[2].SetActive(true);
                equppied[2].SetActive(false);
            }

            if (bo_slower)
                equppied[1].SetActive(true);
            else
            {
                if (DateCtrl.Slower > 0)
                    use[1].SetActive(true);
                else
                    price[1].SetActive(true);
                equppied[1].SetActive(false);
            }
        }
        if (!bo_showshop)
            ShowProp();
        else
            ShowShop();
    }

    void OnEnable()
    {
        // Paired with the decrement in OnDisable; bo_choosestage stays false while this panel is
        // open.
        SceneCtrl.SecondScenceNum += 1;
        ChallengeChoose.bo_choosestage = false;
        Date_Initial();
        // Cancels any scale tween still running, such as a close tween, before the scale-in
        // starts.
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f,
            "easetype", iTween.EaseType.easeOutBack, "oncomplete", "CanClick", "oncompletetarget", this.gameObject));
        switch (GameAddSet.sdkState)
        {
            case GameSDKState.None:
            case GameSDKState.Ads:
                // Tag3 is the shop tab; it is hidden in these states because ShowShop refuses to
                // open there.
                Tag3.gameObject.SetActive(false);
                break;
            case GameSDKState.Pay:
                break;
            case GameSDKState.PayAndAds:
                break;
            case GameSDKState.Test:
                break;
            default:
                break;
        }
    }

    void OnDisable()
    {
        SceneCtrl.SecondScenceNum -= 1;
        ChallengeChoose.bo_choosestage = true;
        bo_open = false;
        bo_showshop = false;
    }

    void Bt_Back()
    {
        EffectMusicController.Instance.Play(M_back);
    }
    void Bt_Down()
    {
        EffectMusicController.Instance.Play(M_click);
    }

    void CanClick()
    {
        NoClick.SetActive(false);
    }

    public void ShowProp()
    {
        // The selected tab gets title scale 1 and sprite id 2 and the others get 0.8 and id 1;
        // ShowCoin and ShowShop follow the same pattern.
        tag1title.transform.localScale = new Vector3(1, 1, 1);
        tag2title.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        tag3title.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        Tag1.spriteId = 2;
        Tag2.spriteId = 1;
        Tag3.spriteId = 1;

        prop.SetActive(true);
        shop.SetActive(false);
        coin.SetActive(false);
    }

    public void ShowCoin()
    {
        tag1title.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        tag2title.transform.localScale = new Vector3(1, 1, 1);
        tag3title.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        Tag1.spriteId = 1;
        Tag2.spriteId = 2;
        Tag3.spriteId = 1;

        prop.SetActive(false);
        shop.SetActive(false);
        coin.SetActive(true);
    }

    public void ShowShop()
    {
        // For None or Ads the method returns before any change, so a fallback to the shop from
        // PropBuy or CoinBuy leaves the current tab showing.
        if (GameAddSet.sdkState == GameSDKState.None)
            return;
        switch (GameAddSet.sdkState)
        {
            case GameSDKState.None:
            case GameSDKState.Ads:
                return;
            default:
                break;
        }

        tag1title.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        tag2title.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        tag3title.transform.localScale = new Vector3(1, 1, 1);

        Tag1.spriteId = 1;
        Tag2.spriteId = 1;
        Tag3.spriteId = 2;


        prop.SetActive(false);
        shop.SetActive(true);
        coin.SetActive(false);
    }

    /// <summary>
    /// Set by ShopBuy; mShopBuyCount is read later in the payment callback.
    /// </summary>
    private int mPayIndex;
    private int mShopBuyCount;
    private int mMoney;

    void PropBuy(tk2dUIItem bt)
    {
        string s = bt.gameObject.name;
        if (StageM.activeSelf)		//购买
        {
            // Stock-only purchase: the cost is taken and the count increased, but no flag or
            // marker changes.
            if (s == "slower")
            {
                if (DateCtrl.Coin >= 800)
                {
                    DateCtrl.Coin -= 800;
                    DateCtrl.Slower++;
                    LORMEMEX.Buy("slower",1,8);
                    GameEventManager.TriggerCheckNum();
                    DateCtrl.Instance.If_achieve(4, 800);       //金币兑换成就
                }
                else ShowCoin();
            }
            if (s == "shield")
            {
                if (DateCtrl.Clover >= 10)
                {
                    DateCtrl.Clover -= 10;
                    LORMEMEX.Buy("shield",1,10);
                    DateCtrl.Shield++;
                    GameEventManager.TriggerCheckNum();
                    DateCtrl.Instance.If_achieve(5, 10);    //四叶草兑换成就
                }
                else ShowShop();
            }
            if (s == "smaller")
            {
                if (DateCtrl.Coin >= 800)
                {
                    DateCtrl.Coin -= 800;
                    DateCtrl.Smaller++;
                    LORMEMEX.Buy("smaller",1,8);
                    GameEventManager.TriggerCheckNum();
                    DateCtrl.Instance.If_achieve(4, 800);
                }
                else ShowCoin();
            }
        }
        else       //购买，使用
        {
            // Equips only when not already equipped. For example, with Slower at 0 and Coin at
            // 900, Coin drops to 100, bo_slower becomes true and the stock stays 0.
            if (s == "slower")
            {
                if (!bo_slower)
                {
                    if (DateCtrl.Slower > 0)
                    {
                        bo_slower = true;
                        equppied[1].SetActive(true);
                        use[1].SetActive(false);
                        price[1].SetActive(false);
                        DateCtrl.Slower--;
                        LORMEMEX.Use("slower",1,8);
                        GameEventManager.TriggerCheckNum();
                    }
                    else
                    {
                        if (DateCtrl.Coin >= 800)
                        {
                            bo_slower = true;
                            equppied[1].SetActive(true);
                            use[1].SetActive(false);
                            price[1].SetActive(false);
                            DateCtrl.Coin -= 800;
                            LORMEMEX.Buy("slower",1,8);
                            GameEventManager.TriggerCheckNum();
                        }
                        else ShowCoin();
                    }
                }
            }
            if (s == "shield")
            {
                if (!bo_shield)
                {
                    if (DateCtrl.Shield > 0)
                    {
                        bo_shield = true;
                        equppied[2].SetActive(true);
                        use[2].SetActive(false);
                        price[2].SetActive(false);
                        DateCtrl.Shield--;
                        LORMEMEX.Use("shield",1,10);
                         GameEventManager.TriggerCheckNum();
                    }
                    else
                    {
                        if (DateCtrl.Clover >= 10)
                        {
                            bo_shield = true;
                            equppied[2].SetActive(true);
                            use[2].SetActive(false);
                            price[2].SetActive(false);
                            DateCtrl.Clover -= 10;
                            LORMEMEX.Buy("shield",1,10);
                             GameEventManager.TriggerCheckNum();
                        }
                        else ShowShop();
                    }
                }
            }
            if (s == "smaller")
            {
                if (!bo_smaller)
                {
                    if (DateCtrl.Smaller > 0)
                    {
                        bo_smaller = true;
                        equppied[0].SetActive(true);
                        use[0].SetActive(false);
                        price[0].SetActive(false);
                        DateCtrl.Smaller--;
                        LORMEMEX.Use("smaller",1,8);
                        GameEventManager.TriggerCheckNum();
                    }
                    else
                    {
                        if (DateCtrl.Coin >= 800)
                        {
                            bo_smaller = true;
                            equppied[0].SetActive(true);
                            use[0].SetActive(false);
                            price[0].SetActive(false);
                            DateCtrl.Coin -= 800;
                            LORMEMEX.Buy("smaller",1,8);
                            GameEventManager.TriggerCheckNum();
                        }
                        else ShowCoin();
                    }
                }
            }
        }
    }
    void ShopBuy(tk2dUIItem bt)
    {
        // The characters after the first four are the clover count and the first character is the
        // pay index; for a name like "1xyz30" that gives index 1 and count 30. A non-numeric part
        // throws FormatException.
        mShopBuyCount = int.Parse(bt.name.Remove(0, 4));
        mPayIndex = int.Parse(bt.name.Substring(0, 1));

        mMoney = bt.gameObject.GetComponent<NeedMoney>().mMoney;
        // Price comes from the first pay2Moneys entry and is passed to the payment call as a
        // string.
        int mPrice =   bt.gameObject.GetComponent<NeedMoney>().pay2Moneys[0].money;

        TJSDK.Instance.PayAndroid(mPrice.ToString(), "四叶草" + mPayIndex, mPrice + "元购买四叶草" + mPayIndex, (b) =>
        {
            if (b)
            {
                // Clover is added only when the payment callback reports success.
                DateCtrl.Clover += mShopBuyCount;
                GameEventManager.TriggerCheckNum();

            }
        });
    }

    public void HandlePropPayCallBack(string paycode)
    {
    }


    void CoinBuy(tk2dUIItem bt)
    {
        // The characters after the first three give the coin pack; only 1000, 5300, 10600 and
        // 22000 are exchanged, costing 10, 50, 100 and 200 Clover.
        int coins = int.Parse(bt.name.Remove(0, 3));
        if (coins == 1000 && DateCtrl.Clover >= 10)
        {
            DateCtrl.Clover -= 10;
            DateCtrl.Coin += coins;
            LORMEMEX.Buy("coin1000",1,10);
        }
        else if (coins == 5300 && DateCtrl.Clover >= 50)
        {
            DateCtrl.Clover -= 50;
            DateCtrl.Coin += coins;
            LORMEMEX.Buy("coin5300",1,50);
        }
        else if (coins == 10600 && DateCtrl.Clover >= 100)
        {
            DateCtrl.Clover -= 100;
            DateCtrl.Coin += coins;
            LORMEMEX.Buy("coin10600",1,100);
        }
        else if (coins == 22000 && DateCtrl.Clover >= 200)
        {
            DateCtrl.Clover -= 200;
            DateCtrl.Coin += coins;
            LORMEMEX.Buy("coin22000", 1, 200);
        }
        else ShowShop();
        // Runs on every call, whether or not an exchange happened.
        GameEventManager.TriggerCheckNum();
    }

    /// <summary>
    /// A coroutine, so it must be started with StartCoroutine.
    /// </summary>
    public IEnumerator Bt_close()
    {
        GameEventManager.TriggerCheckIcon(1f);
        // Looked up by hierarchy path before the panel closes.
        GameObject go = GameObject.Find("SceneM/StartLvTip");
        NoClick.SetActive(true);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.6f,
            "easetype", iTween.EaseType.easeInBack));
         
        
        // Waits as long as the 0.6 s scale-out tween, with NoClick blocking input in the meantime.
        yield return new WaitForSeconds(0.6f);
        GameEventManager.TriggerCheckPlayer(1);
        // The cover is hidden unless the StartLvTip object exists and is active.
        if(go!=null)
        {
            if(!go.activeSelf)
            {
                SystemModel.Instance.HideCover();
            }
            
        }
        else
        {
            SystemModel.Instance.HideCover();
        }
        NoClick.SetActive(false);
        // Deactivating triggers OnDisable, which clears bo_open and bo_showshop.
        gameObject.SetActive(false);
    }
}
