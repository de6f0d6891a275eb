/*
 * Hides every ground style, then shows one: index 0 for any negative StageN, otherwise StageN + 1;
 * for example, StageN 2 shows index 3.
 */
using UnityEngine;

public class Land : MonoBehaviour {
	public GameObject[] Landstyle;

	void OnEnable () {
		foreach(GameObject go in Landstyle) {
			go.SetActive(false);
		}

		if(ChallengeChoose.StageN < 0) {
			Landstyle[0].SetActive(true);
		}
		else {
			Landstyle[ChallengeChoose.StageN + 1].SetActive(true);
		}
	}
}
