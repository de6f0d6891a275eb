/*
 * Starts the teaching scene on enable: it marks Teach as current, places and enables the player,
 * shows occlusion tip 0 and, 1.2 seconds later, brings the click hint forward to z -8. Enable and
 * disable also report the level's start and finish.
 */
using UnityEngine;

public class TeachCtrl : MonoBehaviour 
{
	public GameObject PlayerCtrl;
	public GameObject Player;
	public Occlusion oc;
	public Transform click;

	void Date_Initial()
	{
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Teach;
        Player.transform.position = new Vector3(-4.5f, 1.48f, 0.00001f);
        PlayerCtrl.SetActive(true);
		SingletonBehaviour<Occlusion>.Instance.Show(0);
		Invoke("ShowOcclusion",1.2f);
	}
	void ShowOcclusion()
	{
		CSTransform.SetLocalPositionZ(click, -8f);
	}
	void OnEnable()
	{
		Date_Initial();
		LORMEMEX.StartLevel("Teach");
	}
	void OnDisable()
	{
		LORMEMEX.FinishLevel("Teach");
	}
}
