/*
 * Flashes this object once each time it is enabled: starting transparent, it fades in over 0.2 s,
 * holds about 0.5 s, fades out over 0.3 s, then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class NoPower : MonoBehaviour
{
    void OnEnable()
    {
        renderer.material.color = new Color(1, 1, 1, 0);
        StartCoroutine("Process");
    }

    void OnDisable()
    {
        // Stops any running fade when the object is disabled early.
        iTween.Stop(gameObject);
    }

    IEnumerator Process()
    {
        
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
}
