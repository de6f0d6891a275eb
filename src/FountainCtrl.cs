using UnityEngine;
using System.Collections;

public class FountainCtrl : MonoBehaviour {
	
	
	public float StartTime = 0f;
	public float FinishTime = 0f;
	public GameObject Col;
	public ParticleSystem Ps1;
	public ParticleSystem Ps2;

	void OnEnable()
	{
		// Each cycle sprays for StartTime with the collider on, then rests for FinishTime.
		// Disabling stops both the cycle and the Col tween.
		StartCoroutine("Act");
	}
	
	void OnDisable()
	{
		StopCoroutine("Act");
		iTween.Stop(Col);
	}
	
	IEnumerator Act ()
	{
		Ps1.Play();
		Ps2.Play();
		// Col starts at z -2 and is tweened to z 0 over 0.5 s at the start of every cycle.
		CSTransform.SetLocalPositionZ(Col.transform, -2f);
		Col.collider.enabled = true;
		iTween.MoveTo(Col,iTween.Hash("z",0,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(StartTime);
		
		Ps1.Stop();
		Ps2.Stop();
		Col.collider.enabled = false;
		yield return new WaitForSeconds(FinishTime);
		
		// The loop restarts by name so StopCoroutine("Act") can end it; a StartCoroutine using the
		// IEnumerator would not stop that way.
		StartCoroutine("Act");
	}
}
