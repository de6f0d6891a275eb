/*
 * A flying enemy that drifts at speedX and speedY, with Limit easing both back toward set bands
 * every frame. A countdown draws random left or right turns, and a turn coroutine pauses that
 * countdown until it finishes. Touching a wall makes it vanish, while hazards, the player or
 * Enemy13 make it explode. Instances with bo_stay survive ClearAll and are hidden rather than
 * destroyed, so Relive can restore them to the transform recorded in Awake.
 */
using UnityEngine;
using System.Collections;

public class Enemy12 : MonoBehaviour {

	public bool bo_stay;
	/// <summary>
	/// False while a turn coroutine runs, so no new random action starts mid-turn.
	/// </summary>
	bool bo_reduceCD = true;
	public GameObject Body;
	public GameObject FlyL;
	public GameObject FlyR;
	public GameObject PSdisappear;
	public GameObject PSexplode;
	float speedX;
	float speedY;
	Vector3 Direction;

	float ActCD;
	float RandomScale;
	/// <summary>
	/// Target fall speed; Limit holds speedY between FallSpeed-0.3 and FallSpeed.
	/// </summary>
	float FallSpeed;
	/// <summary>
	/// Captured once in Awake, so Relive restores the starting transform rather than the scale
	/// randomised in OnEnable.
	/// </summary>
	Vector3 p,r,s;
	/// <summary>
	/// False after a bo_stay instance explodes or disappears, which halts Update until Relive.
	/// </summary>
	bool bo_act;
	void Awake(){
		Direction.z = 0;
		p = transform.localPosition;
		r = transform.localEulerAngles;
		s = transform.localScale;
	}

	void OnEnable () {
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.Relive += Relive;

		if(bo_stay){
			FallSpeed = -0.1f;
		}else{
			FallSpeed = -0.5f;
		}
		bo_act = true;
		bo_reduceCD = true;
		RandomScale = Random.Range(0.8f, 1.2f);
		transform.localScale = new Vector3(RandomScale, RandomScale, 1f);
		ActCD = Random.Range(1f, 3f);
		speedX = Random.Range(-0.2f, 0.2f);
		// With FallSpeed -0.5, Limit lowers this starting -0.1 by 1 per second until it reaches
		// -0.5.
		speedY = -0.1f;
	}

	void OnDisable(){
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.Relive -= Relive;
	}
	
	void ClearAll(){
		if(!bo_stay){
			Destroy(gameObject);
		}
	}

	void Relive(){
		if(bo_stay){
			// Restores the collider, transform, velocities, parts and bo_act; speeds and ActCD
			// keep their last values.
			collider.enabled = true;
			transform.localPosition = p;
			transform.localEulerAngles = r;
			transform.localScale = s;
			rigidbody.velocity=Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			Body.SetActive(true);
			FlyL.SetActive(true);
			FlyR.SetActive(true);
			bo_act = true;
		}
	}



	void Update () {
		if(bo_act){
			// Spawned instances keep moving after the player dies; bo_stay instances freeze.
			if((bo_stay && PlayerCtrl.bo_alive) || !bo_stay){
				if(bo_reduceCD){
					if(ActCD>0){
						ActCD -= Time.deltaTime;
					}else{
						ActCD = Random.Range(0.5f, 2f);
						// The integer overload of Random.Range excludes its maximum, so Action
						// gets 0 to 99.
						Action(Random.Range(0, 100));
					}	
				}

				Limit();
				Direction.x = speedX;
				Direction.y = speedY;
				transform.Translate (Direction*Time.deltaTime);
			}
		}

	}

	void OnCollisionEnter(Collision other){
		if(other.gameObject.CompareTag("touch_walk")){
			Disappear();
		}else if(other.gameObject.CompareTag("touch_die")){
			Explode();
		}else if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy13") ){
			Explode();
		}else {
			// If both x values are equal, neither turn is taken.
			if(other.transform.position.x < transform.position.x){
					TurnR();
			} 
			if(other.transform.position.x > transform.position.x){
					TurnL();
			} 
		}

	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Water")){
			Disappear();
		}
		if(other.gameObject.CompareTag("touch_die") || other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy13")){
			Explode();
		}
		if(other.gameObject.CompareTag("WaterFall") || other.gameObject.CompareTag("Fountain") ){
			if(other.transform.position.x < transform.position.x){
				TurnR();
			} 
			if(other.transform.position.x > transform.position.x){
				TurnL();
			} 
		}
	}
	/// <summary>
	/// A horizontal speed above 0.1 decays at 1/s and one below -0.1 recovers at 2/s; values in
	/// between are left alone. For vertical speed with FallSpeed -0.5, a speedY of 0.4 after a turn
	/// drops to -0.5 in about 0.9 s, and anything below -0.8 rises at 2/s.
	/// </summary>
	void Limit(){
		if(speedX>0.1f){
			speedX -= Time.deltaTime;
		}
		if(speedX<-0.1f){
			speedX += 2f*Time.deltaTime;
		}
		if(speedY>FallSpeed){
			speedY -= Time.deltaTime;
		}
		if(speedY<(FallSpeed-0.3f)){
			speedY += 2f*Time.deltaTime;
		}
	}

	void Explode(){
		MusicM.Instance.TriggerAudio(MusicM.Sound.E12_explode);
		// Spawns the effect 0.19 below the enemy's centre at z -0.5.
		Instantiate(PSexplode, new Vector3(transform.position.x, transform.position.y-0.19f, -0.5f), Quaternion.identity);
		// bo_stay instances are only disabled and hidden so that Relive can bring them back.
		if(bo_stay){
			collider.enabled=false;
			Body.SetActive(false);
			FlyL.SetActive(false);
			FlyR.SetActive(false);
			bo_act = false;
		}else{
			Destroy(gameObject);
		}
	}

	void Disappear(){
		MusicM.Instance.TriggerAudio(MusicM.Sound.E12_disappear);
		Instantiate(PSdisappear, new Vector3(transform.position.x, transform.position.y-0.19f, -0.5f), Quaternion.identity);
		if(bo_stay){
			collider.enabled=false;
			Body.SetActive(false);
			FlyL.SetActive(false);
			FlyR.SetActive(false);
			bo_act = false;
		}else{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// roll runs 0 to 99: under 40 turns left, 40 to 79 turns right, and 80 or more means no turn.
	/// </summary>
	void Action(float roll){
		if(roll<40){
		     TurnL();
		}else if(roll<80){
			 TurnR();
		}
	}

	void TurnR(){
		bo_reduceCD = false;
		// Cancels any running turn before its final bo_reduceCD = true step; the new coroutine
		// sets the flag again when it ends.
		StopAllCoroutines();
		StartCoroutine("MoveRight");
	}
	void TurnL(){
		bo_reduceCD = false;
		StopAllCoroutines();
		StartCoroutine("MoveLeft");
	}
	/// <summary>
	/// Flaps the wings and tilts the body -15 over 0.1 s, then launches, levels the wings, and
	/// after 0.2 s eases the body back over 0.5 s. The countdown resumes 0.8 s after the start.
	/// </summary>
	IEnumerator MoveRight () {
		iTween.Stop(Body);
		iTween.Stop(FlyL);
		iTween.Stop(FlyR);
		iTween.RotateTo(FlyL, iTween.Hash("z", 20, "time", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(FlyR, iTween.Hash("z", -20, "time", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(Body, iTween.Hash("z", -15, "time", 0.1f, "easetype", iTween.EaseType.linear));
	
		yield return new WaitForSeconds(0.1f);

		
		// Launches up at 0.15–0.5 and right at 0.2–1; Limit then decays both speeds.
		speedY = Random.Range(0.15f, 0.5f);
		speedX = Random.Range(0.2f, 1f); 

		iTween.RotateTo(FlyL, iTween.Hash("z", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(FlyR, iTween.Hash("z", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.2f);
		iTween.RotateTo(Body, iTween.Hash("z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));

		yield return new WaitForSeconds(0.5f);
		bo_reduceCD = true;
	}

	/// <summary>
	/// Mirrors MoveRight with a +15 body tilt and a leftward speed of -1 to -0.2.
	/// </summary>
	IEnumerator MoveLeft () {
		iTween.Stop(Body);
		iTween.Stop(FlyL);
		iTween.Stop(FlyR);
		iTween.RotateTo(FlyL, iTween.Hash("z", 20, "time", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(FlyR, iTween.Hash("z", -20, "time", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(Body, iTween.Hash("z", 15, "time", 0.1f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.1f);
		
		
		speedY = Random.Range(0.15f, 0.5f);
		speedX = Random.Range(-1f, -0.2f);

		iTween.RotateTo(FlyL, iTween.Hash("z", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(FlyR, iTween.Hash("z", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.2f);
		
		iTween.RotateTo(Body, iTween.Hash("z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		
		yield return new WaitForSeconds(0.5f);
		bo_reduceCD = true;
	}
}
