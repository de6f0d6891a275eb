/*
 * Chooses and starts the second-stage boss's attacks through the Animator's "skill" integer and
 * "beHurt" flag, and plays its sounds and camera shakes. On enable it subscribes to
 * GameEventManager events, resets the web flag and the stab object, and sets a 3-second delay
 * before the first attack. Update counts that delay down, then rolls percentages from SpiderCtrl,
 * gated by Boss_Trigger flags, to pick web, bite or one of two stabs. Breath and bite sounds also
 * reset the animator parameters through SetInitial.
 */
using UnityEngine;
using System.Collections;

public class Boss_Stage2 : MonoBehaviour {
	public Skill_web web;
	public GameObject Stab;
	private Animator Atr;
	private float attackCD;

	/// <summary>
	/// Static, so it is shared by every instance and by other classes. Date_Initial sets it true on
	/// each enable, and it gates the web roll in Update.
	/// </summary>
	public static bool bo_skill_web;

	public AudioClip M_step, M_hurt, M_shout, M_breath, M_bite, M_stab1, M_stab2, M_Sweb,M_web;
	
	void Awake () {
		Atr = this.GetComponent<Animator>();
	}
	
	void Date_Initial () {
		bo_skill_web = true;

		Stab.SetActive(false);
	}
	
	void OnEnable () {
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.Boss_behurt += Boss_behurt;
		GameEventManager.Boss_attack1 += Boss_attack1;
		GameEventManager.Boss_attack2 += Boss_attack2;

		Date_Initial();

		// Skill is reset to 0 only while SpiderCtrl.bo_playanim is false.
		if(!SpiderCtrl.bo_playanim) {
			Atr.SetInteger("skill", 0);
		}

		attackCD = 3f;
	}
	
	void OnDisable () {
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.Boss_behurt -= Boss_behurt;
		GameEventManager.Boss_attack1 -= Boss_attack1;
		GameEventManager.Boss_attack2 -= Boss_attack2;
	}
	
	private void ClearAll () {
		StopCoroutine("SkillWeb");
		this.Recycle();
	}
	
	/// <summary>
	/// Cancels a pending web spawn and stops the current effect sound before playing the hurt clip
	/// and raising beHurt.
	/// </summary>
	private void Boss_behurt () {
		StopCoroutine("SkillWeb");
		EffectMusicController.Instance.Stop();
		MP_hurt();
		Atr.SetBool("beHurt", true);
	}
	
	void Boss_attack1 () {
		
	}
	
	void Boss_attack2 () {
		
	}
	
	void Update () {
		if(SpiderCtrl.bo_stab) {
			Stab.SetActive(true);
		}

		// The countdown runs only in the normal or hurt states, so the time spent in an attack
		// animation does not count toward the next attack.
		if(attackCD > 0) {
			if(Atr.GetCurrentAnimatorStateInfo(0).IsName("Boss_normal") || Atr.GetCurrentAnimatorStateInfo(0).IsName("Boss_behurt")) {
				attackCD -= Time.deltaTime;
			}
		}

		if(attackCD <= 0) {
			// A ready cooldown is held while the boss is hurt. It is reset to SpiderCtrl.AttactCD
			// before the rolls, so a turn where no roll succeeds still uses up the cooldown.
			if(!Atr.GetCurrentAnimatorStateInfo(0).IsName("Boss_behurt")) {
				attackCD = SpiderCtrl.AttactCD;


				if(UnityEngine.Random.Range(0f, 100f) < SpiderCtrl.per_web && bo_skill_web) {
					StartCoroutine("SkillWeb");
				}
				else {
					// With bo_attack1 the bite is tried first, and a stab is tried only if the
					// bite roll fails and bo_attack2 also holds. Stab2 gets its own roll, so its
					// chance is (1 - per_stab1/100) * per_stab2/100; for example, 40 and 50 give
					// 0.6 * 0.5 = 30%.
					if(Boss_Trigger.bo_attack1) {
						if(UnityEngine.Random.Range(0f, 100f) < SpiderCtrl.per_bite) {
							Atr.SetInteger("skill", 3);
						}
						else if(Boss_Trigger.bo_attack2) {
							if(UnityEngine.Random.Range(0f, 100f) < SpiderCtrl.per_stab1) {
								Atr.SetInteger("skill", 1);
							}
							else if(UnityEngine.Random.Range(0f, 100f) < SpiderCtrl.per_stab2) {
								Atr.SetInteger("skill", 2);
							}
						}
					}
					else if(Boss_Trigger.bo_attack2){
						if(UnityEngine.Random.Range(0f, 100f) < SpiderCtrl.per_stab1) {
							Atr.SetInteger("skill", 1);
						}
						else if(UnityEngine.Random.Range(0f, 100f) < SpiderCtrl.per_stab2) {
							Atr.SetInteger("skill", 2);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Started and stopped by name, so the StopCoroutine("SkillWeb") calls in ClearAll and
	/// Boss_behurt can cancel it during the 0.5-second wait, before the web is spawned at its fixed
	/// position.
	/// </summary>
	IEnumerator SkillWeb () {
		Atr.SetInteger("skill", 4);

		yield return new WaitForSeconds(0.5f);

		web.Spawn(new Vector3(2.56f, 0.62f, 0.011f));
	}

	
	void CameraShake_step () {
		GameEventManager.TriggerCameraShake(0.2f);
	}
	
	void CameraShake_shout () {
		GameEventManager.TriggerCameraShake(2f);
	}
	
	void MP_hurt() {
		EffectMusicController.Instance.Play(M_hurt);
	}

	void MP_breath() {
		SetInitial();
		EffectMusicController.Instance.Play(M_breath, 0.3f);
	}

	void MP_bite() {
		SetInitial();
		EffectMusicController.Instance.Play(M_bite);
	}

	void MP_shout() {
		EffectMusicController.Instance.Play(M_shout, 1f);
	}

	void MP_step() {
		EffectMusicController.Instance.Play(M_step);
	}

	void MP_stab1() {
		EffectMusicController.Instance.Play(M_stab1);
	}

	void MP_stab2() {
		EffectMusicController.Instance.Play(M_stab2);
	}

	void MP_Sweb() {
		EffectMusicController.Instance.Play(M_Sweb);
	}

	void MP_web() {
		EffectMusicController.Instance.Play(M_web);
	}
	
	/// <summary>
	/// Skill -1 and beHurt false are the cleared state that MP_breath and MP_bite apply before
	/// playing their clips.
	/// </summary>
	void SetInitial () {
		Atr.SetInteger("skill", -1);
		Atr.SetBool("beHurt", false);
	}
}
