/*
 * Destroys its GameObject DelayTime seconds after being enabled, or at once when ClearAll is
 * raised, and cancels the pending timed destroy in that case.
 */
using System;
using UnityEngine;

public class DestoryDelay : MonoBehaviour
{
	public float DelayTime;

	private void OnEnable()
	{
		GameEventManager.ClearAll += ClearAll;
		base.Invoke("DES", this.DelayTime);
	}

	private void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
	}

	private void ClearAll()
	{
		base.CancelInvoke("DES");
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void DES()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
