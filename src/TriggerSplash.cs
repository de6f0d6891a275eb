/*
 * Plays a sound and spawns a splash when this trigger enters water moving down faster than 2, or
 * leaves water moving up faster than 1.2, judged by the Player's rigidbody velocity.
 */
using UnityEngine;

public class TriggerSplash : MonoBehaviour {
	
	public GameObject Player;
	public GameObject Splash_in, Splash_out;
	
	public AudioClip M_in, M_out;
	
	void OnTriggerEnter(Collider other){
		if (other.CompareTag("Water"))
		{
			if (Player.rigidbody.velocity.y < -2)
			{
				EffectMusicController.Instance.Play(M_in);
				// Subtracting the trigger's own y puts the splash at y -1.61 at any height; from y
				// -1.2, for example, the offset is -0.41.
				Instantiate(Splash_in, transform.position + new Vector3(0,-1.61f-transform.position.y,-0.52f), Quaternion.identity);
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if (other.CompareTag("Water"))
		{
			if (Player.rigidbody.velocity.y > 1.2f)
			{
				EffectMusicController.Instance.Play(M_out);
				Instantiate(Splash_out, transform.position + new Vector3(0,-1.87f-transform.position.y,-0.52f), Quaternion.identity);
			}
		}
	}
}
