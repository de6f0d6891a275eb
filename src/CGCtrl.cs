/*
 * Shows a full-screen picture before a stage. On enable it picks the sprite for the current style,
 * starts the CG music, drifts the picture up and down, and fades it in over 2 s. When the fade
 * completes, Pass fades in the arrow and allows a click. A click in Update plays a sound and
 * CloseCG switches to the scene for the style, which in challenge mode also starts the chosen
 * level. While the picture is shown, ChangePage.bo_use is false and NoClick is active.
 */
using UnityEngine;

public class CGCtrl : MonoBehaviour {
	
	//Set by Inspector
	public Sprite[] CG;
	public GameObject arrow;
	public GameObject NoClick;
	
	//Initial
	public static int style; //0: Challenge, 1: Thistle, 2: Spider
	private bool bo_pass = false;
	
	//Sounds
	public AudioClip Bt_click, BGM_Home, BGM_CG;

	//Action
	private static System.Action fm = null;

	void OnEnable ()
	{
		GameEventManager.ClearAll += ClearAll;
		ChangePage.bo_use = false;
		Move ();
		// Sprite index by style: style 1 uses 3, style 2 uses 4, and challenge uses StageN + 1, so
		// stage 0 shows index 1.
		if (style == 1)
			GetComponent<SpriteRenderer>().sprite = CG[3];
		if (style == 2)
			GetComponent<SpriteRenderer>().sprite = CG[4];
		if (style == 0)
			GetComponent<SpriteRenderer>().sprite = CG[ChallengeChoose.StageN + 1];
		// The arrow starts fully transparent and only becomes visible in Pass.
		arrow.renderer.material.color = new Color (1f, 1f, 1f, 0f);
		arrow.SetActive (true);
		BackgroundMusicController.Instance.Play (BGM_CG);
		// The picture starts at y -0.35, the low end of the Move/MoveBack drift.
		CSTransform.SetLocalPositionY (this.transform, -0.35f);
		bo_pass = false;
		NoClick.SetActive (true);
	//Animation
		gameObject.renderer.material.color = new Color (1f, 1f, 1f, 0f);
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 1, "time", 2f, "easetype", iTween.EaseType.easeOutCubic, "oncompletetarget", gameObject, "oncomplete", "Pass"));
	}

	void OnDisable ()
	{
		GameEventManager.ClearAll -= ClearAll;
	}

	public void DeleteLastVideo() 
	{
	}

	/// <summary>
	/// Returns true only if the file existed and was deleted; any exception returns false.
	/// </summary>
	public bool DeleteFiles(string path)
	{
		bool isSuccess = false;
		try{
			if(System.IO.File.Exists(path)){
				System.IO.File.Delete(path);
				isSuccess = true;
			}
		} catch {
			return isSuccess;
		}
		return isSuccess;
	}

	/// <summary>
	/// iTween calls this when the 2 s fade-in completes, and only after that can a click close the
	/// picture.
	/// </summary>
	private void Pass()
	{
		//Arrow Show
		iTween.FadeTo (arrow, iTween.Hash ("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
		bo_pass = true;
	}

	private void Move()
	{
		// Move and MoveBack call each other on completion, so the picture drifts between y 0.35
		// and -0.35 every 8 s until iTween.Stop ends it.
		iTween.MoveTo (gameObject, iTween.Hash ("y", 0.35, "time", 8f, "easetype", iTween.EaseType.easeInOutQuad, "oncompletetarget", gameObject, "oncomplete", "MoveBack"));
	}

	private void MoveBack()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("y", -0.35, "time", 8f, "easetype", iTween.EaseType.easeInOutQuad, "oncompletetarget", gameObject, "oncomplete", "Move"));
	}
	
	/// <summary>
	/// Both tweens are stopped first so their callbacks cannot fire after the scene changes. For
	/// challenge mode, SceneCtrl receives a callback that starts ButtonCtrl.mLevel.
	/// </summary>
	private void CloseCG()
	{
		iTween.Stop(arrow);
		iTween.Stop(this.gameObject);
		bo_pass = false;
		ChangePage.bo_use = true;
		NoClick.SetActive (false);
		if (style == 1)	SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Thistle);
		if (style == 2)	SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Spider);
		if (style == 0)	
			SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, 
			                              () => { LORMEMEX.StartLevel(ButtonCtrl.mLevel); });
	}
	
	/// <summary>
	/// Restores the home music and hides the picture and the arrow without changing scene.
	/// </summary>
	private void Close()
	{
		BackgroundMusicController.Instance.Play (BGM_Home);
		iTween.Stop(arrow);
		arrow.SetActive (false);
		this.gameObject.SetActive(false);
	}

	private void ClearAll()
	{
		arrow.SetActive (false);
		this.gameObject.SetActive (false);
	}
	
	void Update () {
		// bo_pass blocks clicks until the fade-in has finished.
		if (Input.GetMouseButtonDown (0) && bo_pass) 
		{
			EffectMusicController.Instance.Play (Bt_click);
			CloseCG();
		}
	}
}
