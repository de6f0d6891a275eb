using Xunit;

/// <summary>Job 22: ads, analytics, leaderboards and quit through their stand-ins.</summary>
public class ServicesTests
{
	/// <summary>Changes to a screen through SceneCtrl.ChangeTo, as the game's buttons do.</summary>
	static string ChangeTo(GameRun run, string screen)
	{
		var ctrl = run.Get("SceneCtrl", "Instance");
		var name = System.Enum.Parse(run.Type("SceneName"), screen);
		ctrl.GetType().GetMethod("ChangeTo").Invoke(ctrl, new[] { name, null, false });
		return run.Do("wait 2");
	}

	[Fact]
	public void BootShowsAdsHomeReportsScoresAndEscapeQuits()
	{
		using (var run = new GameRun(null, ("First", 1), ("Clover", "0"), ("StarAll", "57"), ("AchievementTarget2", 14),
			("Record0", 120), ("HRecord0", 80), ("Record1", 300), ("HRecord1", 150)))
		{
			Assert.Contains("[TJSDK] GetAdLocState: Open", run.Output);
			Assert.Contains("[TJMain] Init", run.Output);
			Assert.Contains("[TJSDK] ShowInsert: interstitial shown", run.Output);
			Assert.Equal(1, run.Get("GameAddSet", "tjmini"));
			Assert.Contains("icon ad shown", run.Do("click", "wait 2"));

			var home = ChangeTo(run, "Home");
			Assert.Contains("[TJSDK] AnalyzeEvent Home", home);
			Assert.Contains("[GA] StartLevel Home", home);
			Assert.Contains("icon ads: Home", run.Do("show"));

			var board = run.Do("tap Bt_Leaderboard");
			foreach (var s in new[] { "TotalStars 57", "TotalDeaths 14", "NBoss1 120", "HBoss1 80", "NBoss2 300", "HBoss2 150" })
				Assert.Contains("[Social] ReportScore " + s, board);
			Assert.Contains("[Social] ShowLeaderboardUI", board);

			Assert.Contains("[TJSDK] QuitGame", run.Do("key Escape"));
			Assert.True(run.Quit);
			Assert.Equal(0, run.Errors);
		}
	}
}
