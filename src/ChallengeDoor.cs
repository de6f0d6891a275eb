/*
 * Keeps the exit door invisible and without a collider until the static bo_open is raised, for
 * example by ChallengeKey. Update then plays the open sound, fades the door in over 1 second,
 * plays particles and enables the collider. bo_enter fades this object to black over 2.5 seconds.
 * Each flag is cleared when handled, so each effect fires once per raise.
 */
using UnityEngine;

public class ChallengeDoor : MonoBehaviour {
	public static bool bo_open, bo_enter;
	public ParticleSystem open;
	public GameObject Door;
	public AudioClip M_Open;

	void Awake () {
		iTween.Init(Door);
	}
		
	void Date_Inital () {
		bo_open = false; bo_enter = false;

		Door.renderer.material.color = new Color(1, 1, 1, 0);

		Door.collider.enabled = false;
	}

	void OnEnable () {
		Date_Inital();
	}

	void OnDisable () {
		iTween.Stop(Door);

		open.Stop();
	}
	
	void Update () {
		if(bo_open) {
			EffectMusicController.Instance.Play(M_Open);
			bo_open = false;
			iTween.FadeTo(Door, 1, 1f);
			open.Play();
			Door.collider.enabled = true;
		}

		if(bo_enter) {
			bo_enter = false;
			iTween.ColorTo(this.gameObject, new Color(0f, 0f, 0f, 1), 2.5f);
		}
	}
}
