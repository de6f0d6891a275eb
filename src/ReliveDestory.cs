/*
 * Destroys its own object whenever the ClearAll event fires while it is enabled.
 */
using UnityEngine;

public class ReliveDestory : MonoBehaviour {
	void OnEnable() {
		GameEventManager.ClearAll += Relive;
	}

	void OnDisable() {
		GameEventManager.ClearAll -= Relive;
	}

	void Relive() {
		Destroy(gameObject);
	}
}
