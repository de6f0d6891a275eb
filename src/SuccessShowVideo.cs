using UnityEngine;

public class SuccessShowVideo : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// Deactivates itself as soon as it is enabled, so this object never stays visible.
		gameObject.SetActive (false);
	}
}
