/*
 * A score pickup that bobs 0.2 units down and up while enabled. When the living player touches it,
 * it adds 10 to DateCtrl.Score, fires Appear_Score, shows its detached Addscore popup and recycles
 * itself. GameOver disables its collider, and ClearAll recycles it.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	//Set by Inspector
	public GameObject Addscore;
	
	private void Date_Initial()
	{
		this.Addscore.SetActive(false);
		collider.enabled = true;
	}
	
	void OnEnable ()
	{
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.GameOver += GameOver;
		Date_Initial ();
		Down ();
	}
	
	void OnDisable ()
	{
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.GameOver -= GameOver;
		iTween.Stop (gameObject);
	}
	
	private void ClearAll()
	{
		this.Recycle ();
	}
	
	private void GameOver()
	{
		collider.enabled = false;
	}
	
	private void Down()
	{
		// Down and Up call each other on completion at speed 0.2, so each half-swing of 0.2 units
		// takes 1 s. The iTween.Stop in OnDisable breaks the chain.
		iTween.MoveAdd (gameObject, iTween.Hash ("y", -0.2f, "speed", 0.2f, "easetype", iTween.EaseType.linear, 
		                                         "oncompletetarget", gameObject, "oncomplete", "Up"));
	}
	
	private void Up()
	{
		iTween.MoveAdd (gameObject, iTween.Hash ("y", 0.2f, "speed", 0.2f, "easetype", iTween.EaseType.linear,
		                                         "oncompletetarget", gameObject, "oncomplete", "Down"));
	}
	
	//Get Score(Effect & Number)
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player" && PlayerCtrl.bo_alive) {
			iTween.Stop(this.gameObject);
			GameEventManager.TriggerAppear_Score();
			DateCtrl.Score += 10;
			Addscore.SetActive (true);
			// Detached so the popup no longer depends on this object's transform or active state
			// once this object is recycled.
			Addscore.transform.parent = null;
			this.Recycle();
			
		}
	}
}
