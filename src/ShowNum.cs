/*
 * Shows one DateCtrl counter, chosen by s, in its text mesh and refreshes it on enable and on each
 * CheckNum event. For Score it shows the best record of the current challenge stage, taken from
 * the hard table when hard mode is on.
 */
using UnityEngine;

public class ShowNum : MonoBehaviour {
	public enum Show{
		Shield,
		Slower,
		Smaller,
		Coin,
		Clover,
		Score
	}
	public ShowNum.Show s;
	private tk2dTextMesh t;
	
	void Awake () {
		t = GetComponent<tk2dTextMesh> ();
	}
	
	void OnEnable()
	{
		GameEventManager.CheckNum += CheckNum;
		CheckNum ();
	}
	
	void OnDisable()
	{
		GameEventManager.CheckNum -= CheckNum;
	}
	
	private void CheckNum()
	{
		if(s==Show.Shield)
			t.text = DateCtrl.Shield.ToString ();
		if(s==Show.Slower)
			t.text = DateCtrl.Slower.ToString ();
		if(s==Show.Smaller)
			t.text = DateCtrl.Smaller.ToString ();
		if(s==Show.Coin)
			t.text = DateCtrl.Coin.ToString ();
		if(s==Show.Clover)
			t.text = DateCtrl.Clover.ToString ();
		if(s==Show.Score)
		{
			if(ButtonCtrl.bo_hard)	t.text = DateCtrl.HRecord[ChallengeChoose.StageN].ToString ();
			else t.text = DateCtrl.Record[ChallengeChoose.StageN].ToString ();
		}
	}
}
