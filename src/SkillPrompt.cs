/*
 * Starts fully transparent on each enable and fades in over one second on the first GetProp event.
 * Later events are ignored until it is enabled again.
 */
using UnityEngine;

public class SkillPrompt : MonoBehaviour {
	private bool bo_fade;

	void OnEnable() {
		bo_fade = true;
		renderer.material.color = new Color(1, 1, 1 ,0f);
		GameEventManager.GetProp += GetProp;
	}

	void OnDisable() {
		GameEventManager.GetProp -= GetProp;
		iTween.Stop(gameObject);
	}

	void GetProp() {
		if (bo_fade) {
			bo_fade = false;
			iTween.FadeTo(gameObject, 1f, 1f);
		}
	}
}
