/*
 * Shows floating tips under this singleton. Each tip is instantiated from a Resources prefab,
 * parented under this object, tweened upward with iTween, then faded out and destroyed. The string
 * and index variants keep at most one tip in the tipObj field, and destroy the old tip before
 * building a new one. Their fade runs through MyComplete and FadeTo on this object. ShowTip
 * instead hands the new instance to that instance's own Tip component and leaves the field alone.
 */
using System;

using UnityEngine;

namespace BelviNia.Common
{
	public class TipsSystem : SingletonBehaviour<TipsSystem>
	{
		GameObject tipObj;
		tk2dTextMesh text;
		SpriteRenderer image;
		public Sprite[] images;

		public void ShowTips(string tip)
		{
			if (tipObj == null)
			{
				
				Init (tip);
			}
			else
			{
				Destroy (tipObj);
				
				Init (tip);
		}
		}


		/// <summary>
		/// This uses a local variable rather than the field, so repeated calls can leave several
		/// tips alive at once, and nothing here destroys them.
		/// </summary>
		public void ShowTip(int spriteIndex, Vector3 startPos)
		{
			transform.name = "TipsManager";
			CSTransform.SetLocalPositionZ(transform, -8);
			GameObject tipObj = UnityEngine.Object.Instantiate(Resources.Load("Tips/Tip")) as GameObject;
			Utility.SetParent(tipObj, transform, false);
			tipObj.transform.localPosition = startPos;
			tipObj.GetComponent<Tip>().Show(spriteIndex);
		}

		public void ShowTips(int tipIndex, Vector3 startPos)
		{
			if (tipObj == null)
			{
				Init (tipIndex, startPos);
			}
			else
			{
				Destroy (tipObj);		

				Init (tipIndex, startPos);
			}
		}

		void Init(int tipIndex, Vector3 startPos){
			transform.name = "TipsManager";
			CSTransform.SetLocalPositionZ(transform, -8);
			tipObj = Instantiate(Resources.Load("Tips/Tip")) as GameObject;
			Utility.SetParent(tipObj, transform, false);
			tipObj.transform.localPosition = startPos;
			text = tipObj.transform.Find("Label").GetComponent<tk2dTextMesh>();
			image = tipObj.transform.Find("Image").GetComponent<SpriteRenderer>();
			// tipIndex must be a valid index into images, which is set in the Inspector.
			image.sprite = images[tipIndex];
			
			iTween.MoveBy(tipObj, iTween.Hash( 
				"y", 2f, 
				"easetype", iTween.EaseType.easeOutCubic, 
				"time",1.0f, 
				"delay",0.1f, 
				"oncomplete","MyComplete", 
				"oncompletetarget", gameObject));
		}

		void Init(string tip) {
			
			transform.name = "TipsManager";
			CSTransform.SetLocalPositionZ(transform, -8);
			tipObj =Instantiate(Resources.Load("Tips/Tips")) as GameObject;
			Utility.SetParent(tipObj, transform, false);
			// The tip starts 10 units low so that the 10-unit MoveBy below brings it up over 1.5
			// seconds.
			CSTransform.SetLocalPositionY(tipObj.transform, -10);
			text = tipObj.transform.Find("Label").GetComponent<tk2dTextMesh>();
			text.text = tip;
				
			iTween.MoveBy(tipObj, iTween.Hash( 
				"y", 10f, 
				"easetype", iTween.EaseType.easeOutCubic, 
				"time",1.5f, 
				"delay",0.1f, 
				"oncomplete","MyComplete", 
				"oncompletetarget", gameObject));
		}

		void MyComplete(){
			iTween.ValueTo(tipObj, iTween.Hash (
				"from", 1f,
				"to", 0f,
				"easetype", iTween.EaseType.linear,
				"time", 1.5f,
				"onupdate", "FadeTo",
				"onupdatetarget", gameObject
				));
		}

		void FadeTo(float value){
			
			text.color = new Color(text.color.r, text.color.g, text.color.b, value);
			if (image != null) {
				image.color = new Color(image.color.r, image.color.g, image.color.b, value);
			}
			// The destroy is scheduled once the fade has reached 0, and happens 0.5 seconds later.
			if (value == 0)
				Destroy(tipObj, 0.5f);

		}
	}
}
