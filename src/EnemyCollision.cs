/*
 * Plays the player-hit sound when either body in a collision with the player moves faster than
 * 2.5. Otherwise, it plays the landing sound when this body is that fast and the other object is
 * not tagged Enemy5.
 */
using UnityEngine;

public class EnemyCollision : MonoBehaviour {
	public AudioClip M_Touch_land;
	public AudioClip M_Touch_palyer;
	private Vector3 Enemy5_velocity;
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player" && (other.rigidbody.velocity.magnitude > 2.5f || rigidbody.velocity.magnitude > 2.5f))
		{
		    EffectMusicController.Instance.Play(M_Touch_palyer); 
		}
		else if (rigidbody.velocity.magnitude > 2.5f && other.gameObject.tag != "Enemy5")
		{
		    EffectMusicController.Instance.Play(M_Touch_land);
		}
	}
}
