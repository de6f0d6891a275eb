/*
 * Collectible star launched on enable: it is pushed sideways toward x = 0 and upward, grows from
 * zero to 0.45 scale over 0.5 seconds, and only becomes collectible when its collider turns on
 * after that delay. Water triggers spawn splash effects and sounds on fast entry or exit, and
 * fountain triggers lift it against gravity. It destroys itself outside the play bounds, or on
 * ClearAll unless a relive is in progress.
 */
using UnityEngine;
using System.Collections;

public class Star_Fall : MonoBehaviour {
	public ParticleSystem star_explode;
	public GameObject Splash_in, Splash_out;

	public AudioClip M_in, M_out;

	private void OnEnable () {
		GameEventManager.ClearAll += ClearAll;

		collider.enabled = false;

		StartCoroutine("Appear");
	}

	private void OnDisable () {
		GameEventManager.ClearAll -= ClearAll;

		StopCoroutine("Appear");
	}

	IEnumerator Appear () {
		if(transform.position.x < 0.0f) {
			// VelocityChange ignores mass. A star left of x = 0 gets +2 on x, otherwise -2, and 5
			// upward in both cases.
			rigidbody.AddForce(new Vector3(2.0f, 5.0f, 0), ForceMode.VelocityChange);
		}
		else {
			rigidbody.AddForce(new Vector3(-2.0f, 5.0f, 0), ForceMode.VelocityChange);
		}

		
		transform.localScale = new Vector3(0, 0, 0);
		iTween.ScaleTo(this.gameObject, new Vector3(0.45f, 0.45f, 1), 0.5f);

		rigidbody.angularVelocity = new Vector3(0, 0, -180+360*Random.Range(0,1));

		yield return new WaitForSeconds(0.5f);

		collider.enabled = true;
	}

	private void ClearAll () {
		if(!End_Prop.bo_relive) {
			Destroy(this.gameObject);
		}
	}

	void Update () {
		// Bounds are |x| > 7.5 on either side, or below y = -4.5.
		if(transform.position.x > 7.5f || transform.position.x < -7.5f || transform.position.y < -4.5f) {
			Destroy(this.gameObject);
		}
	}

	void OnCollisionEnter (Collision other) {
		if(other.gameObject.CompareTag("Player") && PlayerCtrl.bo_alive) {
			Star.star_getnum += 1;
			collider.enabled = false;
			renderer.enabled = false;
			star_explode.Play();
		}
	}

	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Water")) {
			// A splash happens only on a fast fall (downward speed above 2). The y offset cancels
			// the star's height, so the splash always sits at y = -1.61; for example, a star at y
			// = -1.2 gets -1.2 + (-0.41) = -1.61.
			if(rigidbody.velocity.y < -2f) {
				EffectMusicController.Instance.Play(M_in);
				Instantiate(Splash_in, transform.position + new Vector3(0, -1.61f - transform.position.y, -0.52f), Quaternion.identity);
			}
		}
	}

	void OnTriggerStay (Collider other) {
		if(other.CompareTag("Fountain")) {
			// While inside a fountain, gravity is off and an upward acceleration of 2 is added on
			// each physics step. OnTriggerExit turns gravity back on.
			rigidbody.useGravity = false;
			rigidbody.AddForce(new Vector3(0,2f,0), ForceMode.Acceleration);
		}
	}

	void OnTriggerExit (Collider other) {
		if(other.CompareTag("Water")) {
			// Exit splashes need an upward speed above 1.2 and appear at y = -1.87 by the same
			// offset trick.
			if(rigidbody.velocity.y > 1.2f) {
				EffectMusicController.Instance.Play(M_out);
				Instantiate(Splash_out, transform.position + new Vector3(0, -1.87f - transform.position.y, -0.52f), Quaternion.identity);
			}
		}

		if(other.CompareTag("Fountain")) {
			rigidbody.useGravity = true;
		}
	}
}
