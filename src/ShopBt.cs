/*
 * Turns its own GameObject off as soon as it is enabled; ClearAll, while the object is active,
 * slides it to local x 1.2 over 0.2 seconds and then turns it off.
 */
using UnityEngine;
using System.Collections;

public class ShopBt : MonoBehaviour 
{
	void OnEnable()
	{
	    gameObject.SetActive(false);
	}
	void Disable()
	{
		GameEventManager.ClearAll -= ClearAll;
		iTween.Stop(gameObject);
	}
	void ClearAll()
	{
		if(gameObject.activeSelf)
		   StartCoroutine("disappear");
	}
	IEnumerator disappear()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", 1.2f, "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}
}
