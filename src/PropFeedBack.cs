/*
 * Shows a banner for a collected prop. The sprite is SpriteID plus ten per language. The style
 * coroutine opens BG, holds it, closes it and deactivates the object. With ads set to All, an
 * interstitial that is ready is shown as well.
 */
using UnityEngine;
using System.Collections;

public class PropFeedBack : MonoBehaviour {
    public Sprite[] GetProps;
    public GameObject BG;
    public GameObject Prop;

    public static int SpriteID;

    void OnEnable() {
        // Added to the static value in place, so 3 with LanguageID 1 becomes 13. SpriteID must be
        // set again before each enable, or the offset piles up.
        SpriteID += LanguageCtrl.LanguageID * 10;
        Prop.GetComponent<SpriteRenderer>().sprite = GetProps[SpriteID];

        CSTransform.SetLocalScaleY(BG.transform, 0);

        StartCoroutine("style");

        switch (GameAddSet.adsState) {
            case AdsState.All:
                if (BelviNia.Tools.TJSingleton<TJSDK>.Instance.IsInsertReady()) {
                    BelviNia.Tools.TJSingleton<TJSDK>.Instance.ShowInsert(null);
                }
                break;
            default:
                break;
        }
    }

    void OnDisable() {
        iTween.Stop(BG);
    }

    IEnumerator style() {
        // Base IDs of 7 or more (7 or 17 after the offset) wait one extra second before BG opens.
        if(SpriteID >= 7 && LanguageCtrl.LanguageID == 0 || SpriteID >= 17 && LanguageCtrl.LanguageID == 1) {
            yield return new WaitForSeconds(1);
        }

        iTween.ScaleTo(BG, iTween.Hash("y", 1,
                                    "time", 0.2f,
                                    "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1);

        iTween.ScaleTo(BG, iTween.Hash("y", 0,
                                    "time", 0.2f,
                                    "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
}
