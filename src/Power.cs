/*
 * Shows the player's stored power charges as two particle systems circling this object.
 * Date_Initial runs on each enable: with a "power" key in PlayerPrefs it starts at 2 charges with
 * a 3-second recharge, otherwise at 0 charges with 5 seconds. Update adds a charge each time the
 * countdown runs out, but only while the player is alive, the scene is not Teach, and power_left
 * is below power_max. It then maps the charge count to particle sizes.
 */
using UnityEngine;

public class Power : MonoBehaviour {
	
	public ParticleSystem power1, power2;
	
	public static int power_left;
	public static int power_initial;
	public static int power_max;
	public static float recover_speed;
	
	private float recover;
	
	private void Date_Initial ()
	{
		if (PlayerPrefs.HasKey("power")){
			power_initial = 2;
			recover_speed = 3;
		}
		else{
			power_initial = 0;
			recover_speed = 5;
		}
		recover =recover_speed;
		
		power_left = power_initial;
		
		// The two particles start on opposite sides of the centre, 0.6 above and 0.6 below it.
		power1.transform.localPosition = new Vector3(0,0.6f,-0.1f);
		power2.transform.localPosition = new Vector3(0,-0.6f,-0.1f);
	}
	
	private void OnEnable ()
	{
		GameEventManager.GameOver += GameOver;
		Date_Initial();
	}
	
	private void OnDisable ()
	{
		GameEventManager.GameOver -= GameOver;
	}
	
	private void GameOver(){
		power_left = 0;
	}
	
	private void Update ()
	{
		if (PlayerCtrl.bo_alive && SceneCtrl.CurrentScene != SceneCtrl.SceneName.Teach && power_left < power_max)
		{
			if (recover>0)
			{
				recover = recover - Time.deltaTime;
			}
			else
			{
				power_left++;
				recover =recover_speed;
			}
		}
		// One to three charges grow power1 from 0.2 to 0.4. Four to six keep power1 at 0.4 and
		// grow power2 the same way. Values above 6 match no case and keep the last look.
		switch (power_left)
		{
			case (0):
				power1.renderer.enabled = false;
				power2.renderer.enabled = false;
				break;
			case (1):
				power1.startSize = 0.2f;
				power1.renderer.enabled = true;
				power2.renderer.enabled = false;
				break;
			case (2):
				power1.startSize = 0.3f;
				power1.renderer.enabled = true;
				power2.renderer.enabled = false;
				break;
			case (3):
				power1.startSize = 0.4f;
				power1.renderer.enabled = true;
				power2.renderer.enabled = false;
				break;
			case (4):
				power1.startSize = 0.4f;
				power1.renderer.enabled = true;
				power2.startSize = 0.2f;
				power2.renderer.enabled = true;
				break;
			case (5):
				power1.startSize = 0.4f;
				power1.renderer.enabled = true;
				power2.startSize = 0.3f;
				power2.renderer.enabled = true;
				break;
			case (6):
				power1.startSize = 0.4f;
				power1.renderer.enabled = true;
				power2.startSize = 0.4f;
				power2.renderer.enabled = true;
				break;
		}
		// Both particles turn 5 degrees per frame around this object, and PlayerCtrl.P_direction
		// sets which way they turn.
		power1.gameObject.transform.RotateAround(transform.position, Vector3.forward, -5*PlayerCtrl.P_direction);
		power2.gameObject.transform.RotateAround(transform.position, Vector3.forward, -5*PlayerCtrl.P_direction);
	}
}
