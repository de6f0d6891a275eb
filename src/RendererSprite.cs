/*
 * Sets the SpriteRenderer's sprite on each enable: sprite[0] for language 0, otherwise sprite[1].
 */
using UnityEngine;

public class RendererSprite : MonoBehaviour {
	
	public Sprite[] sprite;
	
	
	private void OnEnable () 
	{
		if (LanguageCtrl.LanguageID == 0){
			GetComponent<SpriteRenderer>().sprite = sprite[0];
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = sprite[1];
		}
	}
}
