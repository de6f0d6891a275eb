using UnityEngine;
using BelviNia.Tools;
using UnityEngine.SocialPlatforms;

public class TitleCtrl : MonoBehaviour {
	public GameObject touchstart;
	public GameObject title;
	public GameObject LandM;
	bool bo_click;
	public AudioClip M_wind;
	public AudioClip M_collision;
	public AudioClip M_EnterHome;
	void Date_Initial(){
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Title;

		bo_click = false;
	}
	void OnEnable(){
		Date_Initial ();
		SceneCtrl.Instance.OpenScene (SceneCtrl.SceneName.Achievement);
		EffectMusicController.Instance.Play(M_wind);
		// Paired with FinishLevel in OnDisable so each title visit is reported as one level.
		LORMEMEX.StartLevel ("Title");
	}
	void OnDisable(){
		LORMEMEX.FinishLevel ("Title");
	}
	// Update is called once per frame
	void Update () {
		// Input is ignored while the intro "Title" clip plays; after it ends "Title_move" is
		// restarted every frame.
		if (!animation.IsPlaying ("Title")) {
			animation.Play("Title_move");
			if(Input.GetMouseButtonDown(0)){
				// Latches the first tap so repeated clicks during the scene change start only one
				// transition.
				if(!bo_click){
					bo_click = true;
					EffectMusicController.Instance.Play(M_EnterHome,0.6f);
					// A saved "First" key sends the player to the challenge at level 0; without it
					// the plot opens, and it goes on to the tutorial.
					if(PlayerPrefs.HasKey("First")){
						ChallengeCtrl.ChallengeLv = 0;
						LORMEMEX.Event ("title_start");
						SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge,null, false);
					}else{
						SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Plot, null, false);						}
				}
			}
		}
	}
	void MCollision(){
		EffectMusicController.Instance.Play(M_collision);
	}
}
