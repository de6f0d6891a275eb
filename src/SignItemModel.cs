/*
 * Updates one day slot of the sign-in panel from a SignState.
 */
using UnityEngine;

public class SignItemModel : MonoBehaviour {

	public tk2dSprite BG;

	public Transform ItemDec1;



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// ItemDec1 is shown exactly when signID is Signed and hidden for UnSign or NULL. isCurrent
	/// never changes the outcome.
	/// </summary>
	public void InitSignItem(SignState signState) {

		if( signState.isCurrent ) {
			if( signState.signID == SignID.UnSign || signState.signID == SignID.NULL ) {
				ItemDec1.gameObject.SetActive(false);
			}
		}

		if( signState.isCurrent && signState.signID == SignID.Signed ) {
			ItemDec1.gameObject.SetActive(true);
		}

		if( !signState.isCurrent && signState.signID == SignID.UnSign ) {
			ItemDec1.gameObject.SetActive(false);
		}

		if( !signState.isCurrent && signState.signID == SignID.NULL ) {
			ItemDec1.gameObject.SetActive(false);
		}


		if( !signState.isCurrent && signState.signID == SignID.Signed ) {
			ItemDec1.gameObject.SetActive(true);
		}
	}
}
