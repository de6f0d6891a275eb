/*
 * Loops the material colour through a fixed grey-to-white sequence while enabled, restarting from
 * grey 150 on every enable.
 */
using UnityEngine;
using System.Collections;

public class ChangeColor : MonoBehaviour {
	void OnEnable() {
		renderer.material.color = new Color32(150, 150, 150, 255);
		StartCoroutine("Change");
	}
	void OnDisable() {
		StopCoroutine("Change");
	}

	/// <summary>
	/// Each wait is at least as long as its 1 s tween, and iTween.Stop clears that tween before the
	/// next one starts, so one cycle lasts 5 s. The coroutine then restarts itself.
	/// </summary>
	IEnumerator Change() {
		iTween.ColorTo(gameObject, new Color32(221, 221, 221, 255), 1f);
		yield return new WaitForSeconds(1.5f);
		iTween.Stop(gameObject);
		iTween.ColorTo(gameObject, new Color32(170, 170, 170, 255), 1f);
		yield return new WaitForSeconds(1f);
		iTween.Stop(gameObject);
		iTween.ColorTo(gameObject, new Color(1f, 1f, 1f, 1f), 1f);
		yield return new WaitForSeconds(1f);
		iTween.Stop(gameObject);
		iTween.ColorTo(gameObject, new Color32(150, 150, 150, 255), 1f);
		yield return new WaitForSeconds(1.5f);
		StartCoroutine("Change");
	}
}
