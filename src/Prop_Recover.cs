/*
 * A pickup that, when the living player touches it, raises Power.power_left by one, capped at
 * power_max. It then hides its renderer and collider until a Relive event shows it again.
 */
using UnityEngine;

public class Prop_Recover : MonoBehaviour {

	void OnEnable ()
	{
		GameEventManager.Relive += Relive;
	}

	void OnDisable ()
	{
		iTween.Stop (gameObject);
		GameEventManager.Relive -= Relive;
	}

	private void Relive ()
	{
		renderer.enabled = true;
		collider.enabled = true;
	}

	//Get Recover(Effect & Number)
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && PlayerCtrl.bo_alive) {
			GameEventManager.TriggerGetProp ();
			if (Power.power_left + 1 > Power.power_max)
				Power.power_left = Power.power_max;
			else
				Power.power_left ++;
			renderer.enabled = false;
			collider.enabled = false;
		}
	}
}
