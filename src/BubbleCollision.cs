/*
 * Gives its rigidbody a vertical impulse of 4 when it hits an object tagged down (pushing it
 * downward) or up (pushing it upward).
 */
using UnityEngine;

public class BubbleCollision : MonoBehaviour {
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "down") {
			rigidbody.AddForce(new Vector3(0, -4, 0), ForceMode.Impulse);
		}
		if (other.gameObject.tag == "up") {
			rigidbody.AddForce(new Vector3(0, 4, 0), ForceMode.Impulse);
		}
	}
}
