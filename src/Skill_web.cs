/*
 * A pooled web that lasts 8 to 15 seconds, fades out over one second, sets
 * Boss_Stage2.bo_skill_web and recycles itself; a ClearAll event recycles it at once.
 */
using UnityEngine;
using System.Collections;

public class Skill_web : MonoBehaviour {
    float staytime;

    private void OnEnable()
    {
        GameEventManager.ClearAll += ClearAll;
        // Restores full alpha, since a reused instance comes back faded out.
        renderer.material.color = new Color(1, 1, 1, 1);
        StartCoroutine("WebCtrl");
    }

    private void OnDisable()
    {
        GameEventManager.ClearAll -= ClearAll;
    }

    private void ClearAll()
    {
        StopCoroutine("WebCtrl");
        this.Recycle();
    }

    private void Update()
    {
        
    }

    private IEnumerator WebCtrl()
    {
        Boss_Stage2.bo_skill_web = false;
        yield return new WaitForSeconds(Random.Range(8f,15f));
        iTween.FadeTo(this.gameObject, 0f, 1f);
        CSTransform.SetPositionZ(transform, 2.5f);
        yield return new WaitForSeconds(1);
        Boss_Stage2.bo_skill_web = true;
        this.Recycle();
    }
}
