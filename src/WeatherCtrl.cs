/*
 * Plays random weather: each enable picks one of eight particle systems with matching music, and
 * in Main_Challenge and Main_Thistle a 60-second countdown starts a staged change. Boss scenes get
 * boss music instead. Style and countdown are static, carrying over between enables.
 */
using UnityEngine;
using System.Collections;
using BelviNia.Tools;
public class WeatherCtrl : MonoBehaviour {
	public ParticleSystem[] Weather;
	public static int Weather_Style;
	public AudioClip BGM_SunShine;
	public AudioClip BGM_Rain;
	public AudioClip BGM_Null;
	public AudioClip BGM_Snow;
	public AudioClip BGM_Wind;
	public AudioClip BGM_Fogging;
	public AudioClip BGM_Boss;
	public static float Weather_time = 0;
	void OnEnable () {
		Weather[Weather_Style].Stop ();
		Weather_Change();
	}
	void OnDisable(){
		CancelInvoke ("WeatherBGM");
		StopCoroutine ("ChangeWeather");
	}
	void Update(){
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge
		    || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle) {
			if (Weather_time > 0) {
				Weather_time -= Time.deltaTime;
			} else {
				// The coroutine sets Weather_time back to 60 before its first yield, so this
				// starts only one change per expiry.
				StartCoroutine("ChangeWeather");
			}
		}
	}
	void Weather_Change(){
		Weather_time = 60;
		// The integer Range excludes its upper bound, so styles run 0 to 7 and Weather needs at
		// least eight entries.
		Weather_Style = Random.Range (0, 8);
		Weather [Weather_Style].Play ();
		Invoke ("WeatherBGM", 0.5f);
	}
	void WeatherBGM(){
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle
		   || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider ) {
			BackgroundMusicController.Instance.Play(BGM_Boss,0.5f);
		}
		else{
		switch (Weather_Style) {
		case 0:
			//晴
			BackgroundMusicController.Instance.Play(BGM_Null,0.5f);
			break;
		case 1:
			//大太阳
			BackgroundMusicController.Instance.Play(BGM_SunShine);
			break;
		case 2:
			//下雨
			BackgroundMusicController.Instance.Play(BGM_Rain,0.5f);
			break;
		case 3:
			//下雪
			BackgroundMusicController.Instance.Play(BGM_Snow);
			break;
		case 4:
			//停滞
			BackgroundMusicController.Instance.Play(BGM_Null,0.5f);
			break;
		case 5:
			//雾
			BackgroundMusicController.Instance.Play(BGM_Fogging,0.5f);
			break;
		case 6:
			//大风
			BackgroundMusicController.Instance.Play(BGM_Wind,0.5f);
			break;
		case 7:
			//小风
			BackgroundMusicController.Instance.Play(BGM_Wind,0.5f);
			break;
		}
		}
	}
	IEnumerator ChangeWeather(){
		Weather_time = 60;
		Weather [Weather_Style].Stop ();
		// Old particles stop, 2 s later the music stops, then after 1 s more the new weather
		// starts; the 60 s countdown already runs meanwhile.
		yield return new WaitForSeconds (2);
		Weather_Style = Random.Range (0, 8);
		BackgroundMusicController.Instance.Stop ();
		yield return new WaitForSeconds (1);
		Weather [Weather_Style].Play ();
		WeatherBGM ();
	}
}
