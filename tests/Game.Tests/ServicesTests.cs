/*
 * Drives one run from boot through a level, Home, the leaderboard and Escape, and checks each
 * service's log line in the text that run.Do returns or in run.Output. All steps share one run, so
 * each step depends on the screen that the previous step left open.
 */
using Xunit;

/// <summary>Job 22: ads, analytics, leaderboards and quit through their stand-ins.</summary>
public class ServicesTests
{
	[Fact]
	public void BootShowsAdsHomeReportsScoresAndEscapeQuits()
	{
		// The seeded records are what the leaderboard must report later: Record0 and HRecord0 come
		// back as NBoss1 and HBoss1, Record1 and HRecord1 as NBoss2 and HBoss2, and
		// AchievementTarget2 as TotalDeaths.
		using (var run = new GameRun(null, ("First", 1), ("Clover", "0"), ("StarAll", "57"), ("AchievementTarget2", 14),
			("Record0", 120), ("HRecord0", 80), ("Record1", 300), ("HRecord1", 150), ("Challenge_LV-1", 2)))
		{
			Assert.Contains("[TJSDK] GetAdLocState: Open", run.Output);
			Assert.Contains("[TJMain] Init", run.Output);
			Assert.Contains("[TJSDK] ShowInsert: interstitial shown", run.Output);
			Assert.Equal(1, run.Get("GameAddSet", "tjmini"));
			Assert.Contains("icon ad shown", run.Do("click", "wait 2"));

			Assert.Contains("[TJSDK] AnalyzeEvent Level", run.Do("tap Stage-1", "wait 2", "tap Lv2", "wait 1", "tap Bt_Start", "wait 2.5"));
			Assert.Contains("[GA] StartLevel Pause", run.Do("tap Bt_Pause"));
			// The jumps and waits take the level to its success screen, where the banner is shown.
			var success = run.Do("tap Bt_Play", "wait 1", "key J", "wait 1", "key J", "wait 0.9", "key J", "wait 0.9", "key J", "wait 5");
			Assert.Contains("[TJSDK] ShowBanner: banner shown", success);
			Assert.Contains("[TJSDK] CloseBanner", run.Do("tap Challenge/Bt_Back", "wait 2"));

			var home = run.Do("tap Bt_Back", "wait 2", "tap StageM/Bt_Home", "wait 2");
			Assert.Contains("[TJSDK] AnalyzeEvent Home", home);
			Assert.Contains("[GA] StartLevel Home", home);
			Assert.Contains("icon ads: Home", run.Do("show"));

			var board = run.Do("tap Bt_Leaderboard");
			foreach (var s in new[] { "TotalStars 58", "TotalDeaths 14", "NBoss1 120", "HBoss1 80", "NBoss2 300", "HBoss2 150" })
				Assert.Contains("[Social] ReportScore " + s, board);
			Assert.Contains("[Social] ShowLeaderboardUI", board);

			Assert.Contains("[TJSDK] QuitGame", run.Do("key Escape"));
			Assert.True(run.Quit);
			Assert.Equal(0, run.Errors);
		}
	}
}
