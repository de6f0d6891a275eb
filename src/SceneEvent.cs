/*
 * Logs the scene as a started level on enable and a failed one on disable, publishing it in static
 * CurrentScene meanwhile.
 */
using UnityEngine;

public class SceneEvent : MonoBehaviour {
	public enum SceneID{
		Home,
		Level,
		Pause,
		None,
	}
	public SceneID scene = SceneID.Home;
	public static SceneID CurrentScene; 
	void OnEnable()
	{
		LORMEMEX.StartLevel (scene.ToString ());
		CurrentScene = scene;
	}
	void OnDisable(){
		LORMEMEX.FailLevel (scene.ToString ());
		CurrentScene = SceneID.None;
	}
}
