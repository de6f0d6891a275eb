/*
 * An enemy whose pupil follows the player and whose eye blinks now and then. It grows and plays
 * "Enemy1_1" while the player is inside its trigger, and shrinks back when the player leaves, on
 * game over or on entering a door. The field size is shared by all of these paths: it holds the
 * eye's open height, and blinking only runs at the small value 0.8. A blink is a close tween whose
 * completion calls Eye_open, which reopens the eye to whatever size holds at that moment.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour {

	public tk2dSpriteAnimator Enemy;
	public GameObject Eye_white;
	public GameObject Eye_black;
	
	/// <summary>
	/// Pupil offset from the eye centre, recomputed on every Watch call.
	/// </summary>
	Vector3 Eye_blackP;
	
	/// <summary>
	/// Target Y scale of the eye white: 0.8 in the small state and 1 while enlarged.
	/// </summary>
	float size;
	/// <summary>
	/// Seconds left until the next blink; counts down only while size is 0.8.
	/// </summary>
	float BlinkTime;

	public AudioClip M_Enemy1;


	
	void OnEnable(){
		GameEventManager.GameOver += GameOver;
		GameEventManager.EnterDoor += EnterDoor;

		// Reapplies the small state on every enable: collider radius 0.26 and scale 0.7, the same
		// values OnTriggerExit restores.
		Enemy.GetComponent<CapsuleCollider>().radius = 0.26f;
		Enemy.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		Enemy.gameObject.GetComponent<tk2dSprite>().spriteId = 2;

		// Starts the eye shut at Y scale 0, so the Eye_open call below animates it opening to 0.8.
		Eye_white.transform.localScale = new Vector3(1, 0, 1);
		size = 0.8f;
		BlinkTime = Random.Range(5f, 8f);
		Eye_open();

		// Update calls Watch only while the player is alive, so this delayed call aims the pupil
		// once even if they are not.
		Invoke("Watch", 0.1f);
	}

	void OnDisable(){
		GameEventManager.GameOver -= GameOver;
		GameEventManager.EnterDoor -= EnterDoor;
		iTween.Stop(gameObject, true);
	}

	void EnterDoor(){
		// Recentres the pupil over 1 s and returns to the small state. Eye_white's tweens are
		// stopped first, which cancels a running blink together with its oncomplete, so Eye_open
		// is called directly instead.
		iTween.MoveTo(Eye_black, iTween.Hash("position", new Vector3(0, 0, -0.02f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

		size = 0.8f;
		iTween.Stop(Eye_white);
		Eye_open();

		Enemy.GetComponent<CapsuleCollider>().radius = 0.26f;
		Enemy.Play("Enemy1_2");
		size = 0.8f;
		iTween.Stop(Enemy.gameObject);
		iTween.ScaleTo(Enemy.gameObject, new Vector3(0.7f, 0.7f, 1f), 0.5f);
	}

	/// <summary>
	/// Performs the same reset as EnterDoor.
	/// </summary>
	void GameOver(){
		iTween.MoveTo(Eye_black, iTween.Hash("position", new Vector3(0, 0, -0.02f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

		size = 0.8f;
		iTween.Stop(Eye_white);
		Eye_open();
		
		Enemy.GetComponent<CapsuleCollider>().radius = 0.26f;
		Enemy.Play("Enemy1_2");
		size = 0.8f;
		iTween.Stop(Enemy.gameObject);
		iTween.ScaleTo(Enemy.gameObject, new Vector3(0.7f, 0.7f, 1f), 0.5f);
	}

	void Update () {
		if (PlayerCtrl.bo_alive) {


			Watch();
		}

		// An enlarged eye never blinks. For example, BlinkTime 6 counts down for about 6 s, then a
		// new 5–8 s delay is drawn and the eye closes.
		if (size == 0.8f) {
			if (BlinkTime > 0) {
				BlinkTime -= Time.deltaTime;
			} else {
				BlinkTime = Random.Range(5f, 8f);
				Eye_close();
			}
		}
	}

	void Eye_close(){
		// Shrinks the eye white to Y 0 at speed 8; on completion iTween calls Eye_open on this
		// object to reopen it.
		iTween.ScaleTo(Eye_white, iTween.Hash("scale", new Vector3(1, 0.0f, 1), "speed", 8f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "Eye_open"));
	}

	void Eye_open(){
		iTween.ScaleTo(Eye_white, iTween.Hash("scale", new Vector3(1, size, 1), "speed", 8f, "easetype", iTween.EaseType.linear));
	}

	void Watch () {
		// The direction is taken in world space, scaled to length 0.08 and applied as a local
		// offset; a player straight to the right gives (0.08, 0, -0.02).
		Eye_blackP = (PlayerCtrl.P_P - Eye_black.transform.position).normalized*0.08f;
		Eye_black.transform.localPosition = new Vector3(Eye_blackP.x, Eye_blackP.y, -0.02f);
	}

	/// <summary>
	/// Enlarges the enemy: collider radius 0.46 and scale 1 over 0.2 s. Stopping Eye_white's tweens
	/// cancels any blink in progress so its oncomplete cannot fire, and the eye then opens to 1.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" && PlayerCtrl.bo_alive){
			EffectMusicController.Instance.Play(M_Enemy1, 0.8f, 3);

			Enemy.GetComponent<CapsuleCollider>().radius = 0.46f;
			Enemy.Play("Enemy1_1");
			size = 1f;
			iTween.Stop(Eye_white);
			iTween.Stop(Enemy.gameObject);
			iTween.ScaleTo(Enemy.gameObject, new Vector3(1f, 1f, 1f), 0.2f);

			Eye_open();
		}
	}

	void OnTriggerExit(Collider other){
		if(other.tag == "Player" && PlayerCtrl.bo_alive){
			Enemy.GetComponent<CapsuleCollider>().radius = 0.26f;
			Enemy.Play("Enemy1_2");
			size = 0.8f;
			iTween.Stop(Enemy.gameObject);
			iTween.ScaleTo(Enemy.gameObject, new Vector3(0.7f, 0.7f, 1f), 0.5f);

			// A blink still running is left to finish, and its oncomplete reopens the eye to the
			// new size 0.8.
			if(iTween.Count(Eye_white) == 0){
				Eye_open();
			}
		}
	}


}
