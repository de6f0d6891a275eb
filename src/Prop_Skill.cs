/*
 * A skill pickup that picks its kind, shows the matching sprite, and sets the static skill number
 * when the living player touches it (turn 1, stay 2, crash 3). In the spider scene it respawns at
 * a random height between 5 and 10, falls at 1 unit per second, and picks a new kind when it drops
 * below -5 or is taken. Looping pickups fade in and respawn 3 s after being taken.
 */
using UnityEngine;
using System.Collections;

public class Prop_Skill : MonoBehaviour {
	private float StartP_x;
	public enum SkillStye
	{
		stay, crash, turn
	}
	public SkillStye style;
	public static int skill; //1,2,3
	private tk2dSprite SpriteSkill;
	public bool bo_loop;
	public static bool bo_bosstime;
	
	void Awake ()
	{
		SpriteSkill = GetComponent<tk2dSprite> ();
		StartP_x = this.transform.position.x;
	}
	
	private void Date_Initial()
	{
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider){
			CSTransform.SetPositionY (transform, Random.Range(5f, 10f));
			bo_bosstime = true;
		}
		else 
			bo_bosstime = false;
		if (bo_bosstime)
		{
			// In boss time each kind is equally likely; the integer Random.Range excludes its
			// upper bound, so i is 0 to 2.
			int i = Random.Range (0, 3);
			switch (i){
			case 0:
				style = SkillStye.stay;
				break;
			case 1:
				style = SkillStye.crash;
				break;
			case 2:
				style = SkillStye.turn;
				break;
			default:
				break;
			}
		}
		if (bo_loop)
		{
			// Looping pickups pick with weights: 0–1 give stay (20%), 2–7 give crash (60%) and 8–9
			// give turn (20%). This pick overrides the boss-time one when both apply.
			int i = Random.Range (0, 10);
			switch (i){
			case 0:
			case 1:
				style = SkillStye.stay;
				break;
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
				style = SkillStye.crash;
				break;
			case 8:
			case 9:
				style = SkillStye.turn;
				break;
			default:
				break;
			}
		}
		// A looping pickup cannot be touched while it fades in; Appear turns its collider on after
		// 0.5 s.
		if (bo_loop) {
			renderer.material.color = new Color (1, 1, 1, 0);
			renderer.enabled = true;
			StartCoroutine ("Appear");
		} else {
			renderer.enabled = true;
			collider.enabled = true;
		}
		if (style == SkillStye.stay)
			SpriteSkill.spriteId = 0;
		if (style == SkillStye.crash)
			SpriteSkill.spriteId = 1;
		if (style == SkillStye.turn)
			SpriteSkill.spriteId = 2;
	}

	private IEnumerator Appear()
	{
		iTween.Stop (this.gameObject);
		iTween.FadeTo (this.gameObject, 1f, 0.5f);
		yield return new WaitForSeconds (0.5f);
		collider.enabled = true;
	}
	
	void OnEnable ()
	{
		GameEventManager.Relive += Relive;
		Date_Initial();
	}

	void OnDisable ()
	{
		GameEventManager.Relive -= Relive;
		// Drops a pending 3 s respawn and the fade-in.
		CancelInvoke("Date_Initial");
		StopCoroutine ("Appear");
	}
	
	private void Relive ()
	{
		// Looping pickups reappear on their own timer, so Relive only restores the fixed ones.
		if (!bo_loop) {
			renderer.enabled = true;
			collider.enabled = true;
		}
	}

	void Update()
	{
		if (bo_bosstime)
		{
			transform.Translate(new Vector3(0f, -1f * Time.deltaTime, 0f));
		}
		if (transform.position.y < -5f)
			Date_Initial ();
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && PlayerCtrl.bo_alive) {
			if (style == SkillStye.stay)
				skill = 2;
			if (style == SkillStye.crash)
				skill = 3;
			if (style == SkillStye.turn)
				skill = 1;
			renderer.enabled = false;
			collider.enabled = false;
			// Date_Initial turns the renderer and collider back on, directly or through the fade
			// for looping pickups. In boss time it also moves the pickup back up at once.
			if (bo_bosstime)
				Date_Initial();
			if (bo_loop)
				Invoke("Date_Initial", 3f);
		}
	}
}
