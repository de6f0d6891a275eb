/*
 * Snapshots its local position, rotation and scale on each enable. Whenever the Relive event
 * fires, it restores them and, if a Rigidbody is attached, zeroes its velocities.
 */
using UnityEngine;

public class ReliveSet : MonoBehaviour {
	private Vector3 p;
	private Vector3 r;
	private Vector3 s;

	void Date_initial() {
		p = transform.localPosition;
		r = transform.localEulerAngles;
		s = transform.localScale;
	}

	void OnEnable() {
		GameEventManager.Relive += Relive;
		Date_initial();
	}

	void OnDisable() {
		GameEventManager.Relive -= Relive;
	}

	void Relive() {
		transform.localPosition = p;
		transform.localEulerAngles = r;
		transform.localScale = s;
		if (GetComponent<Rigidbody>() != null) {
			rigidbody.velocity = Vector3.zero;
	    rigidbody.angularVelocity = Vector3.zero;
		}
	}

	void Update() {

	}
}
