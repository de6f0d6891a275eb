/*
 * Fade tweens the score text to transparent over 0.5 s; recycle stops that tween and destroys this
 * object.
 */
using UnityEngine;

public class Addscore : MonoBehaviour {
	private void Fade()
	{
		iTween.FadeTo (addscore.gameObject, 0, 0.5f);
	}
	private void recycle()
	{
		iTween.Stop (addscore.gameObject);
		Destroy (gameObject);
	}
	public tk2dTextMesh addscore;
}
