/*
 * On each enable, shows Chinese text when LanguageID is 0 and English otherwise.
 */
using UnityEngine;

public class TextContent : MonoBehaviour {
	public string Chinese;
	public string English;
	TextMesh content;
	void OnEnable () {
		content = GetComponent<TextMesh> ();
		if (LanguageCtrl.LanguageID == 0) {
			content.text = Chinese;
		} else {
			content.text = English;
		}
	}
}
