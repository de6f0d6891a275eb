/*
 * Shows an icon ad sprite from TJMain when the component is enabled and adsState is All. It waits
 * up to three seconds for the icon to become ready. When the component is disabled, it asks TJMain
 * to refresh the icon ad data.
 */
using UnityEngine;
using System.Collections;
using BelviNia.EvviTec.EvroNex;

public class TjminiCtr : MonoBehaviour
{
    public SpriteRenderer tjminiSprite;
    public static TjminiCtr instance;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        if (GameAddSet.adsState == AdsState.All)
            StartCoroutine("ChanckStateIcon");
    }

    void OnDisable()
    {
        if (TJMain.Instance.GetAdOpenState(ADTYPE.icon) && GameAddSet.adsState == AdsState.All)
        {
            TJMain.Instance.FreshAdData(ADTYPE.icon);
        }
    }

    public IEnumerator ChanckStateIcon()
    {
        //图标未就绪时先等待3秒钟
        if (TJMain.Instance.GetAdOpenState(ADTYPE.icon) && (!TJMain.Instance.isIconReady()))
        {
            yield return new WaitForSeconds(3);
        }

        // After the optional wait, this checks again. If the icon is still not ready, the sprite
        // is left unchanged and nothing retries.
        if (TJMain.Instance.GetAdOpenState(ADTYPE.icon) && TJMain.Instance.isIconReady())
        {
            tjminiSprite.gameObject.SetActive(true);
            tjminiSprite.enabled = true;
            tjminiSprite.sprite = (Sprite)TJMain.Instance.GetIconData().iconSprite;
            TJMain.Instance.ShowIconEvent();
            // Unscaled time keeps the icon animating even when Time.timeScale is zero.
            tjminiSprite.gameObject.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
}
