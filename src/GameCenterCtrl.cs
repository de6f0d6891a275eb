/*
 * Authenticates the local user through Unity's Social API on Awake. ShowLeaderboard
 * re-authenticates, reports star, death and boss records from DateCtrl to named leaderboards, then
 * opens the leaderboard UI. ReportScore does nothing unless the user is authenticated at the
 * moment of the call.
 */
using UnityEngine;

public class GameCenterCtrl : MonoBehaviour {
	public AudioClip M_click;
	
	void Awake()
	{
		Social.localUser.Authenticate(null);
	}
	
	void Down()
	{
		EffectMusicController.Instance.Play(M_click);
	}
	
	public static void ReportScore (string leaderboardId, long score) {
	    if (Social.localUser.authenticated) 
		{
	        Social.ReportScore (score, leaderboardId, null);
	    }
	}
	
	void ShowLeaderboard()
	{
		Social.localUser.Authenticate(null);
		ReportScore("TotalStars", DateCtrl.StarAll);
		// Target[2] is the value reported as the total death count.
		ReportScore("TotalDeaths", DateCtrl.Target[2]);

		// Index 0 and index 1 of Record and HRecord go to the first and second boss boards
		// respectively.
		ReportScore("NBoss1", DateCtrl.Record[0]);
		ReportScore("HBoss1", DateCtrl.HRecord[0]);

		ReportScore("NBoss2", DateCtrl.Record[1]);
		ReportScore("HBoss2", DateCtrl.HRecord[1]);

		if (Social.localUser.authenticated) 
		{
			Social.ShowLeaderboardUI();
		}
	}
}
