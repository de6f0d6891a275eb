/*
 * Checks where the first click on the title leads, depending on whether First is saved, and that a
 * save written by one GameRun is read by the next.
 */
using Xunit;

/// <summary>Job 1: start, the save, the title, and the first click.</summary>
public class StartTests
{
	[Fact]
	public void FirstLaunchSeedsTheSaveAndTheTitleClickOpensThePlotThenTheTutorial()
	{
		using (var run = new GameRun())
		{
			Assert.Contains("screens: Title", run.Do("show"));
			Assert.Equal(1, run.Pref("Challenge_LV-1"));
			Assert.Contains("screens: Plot", run.Do("click", "wait 2", "show"));
			// Three more Next taps still leave the plot up; only the fourth, after a wait, reaches
			// the tutorial.
			Assert.Contains("screens: Plot", run.Do("tap Next", "tap Next", "tap Next", "wait 2", "show"));
			Assert.Contains("screens: Teach", run.Do("tap Next", "wait 2", "show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void WithFirstSetTheClickOpensTheChooserAndASecondRunReadsTheSave()
	{
		// The same save object is passed to both runs, so the coins set in the first run show up
		// in the second.
		var save = GameRun.NewSave();
		using (var run = new GameRun(save))
			run.Set("DateCtrl", "Coin", 120);
		using (var run = new GameRun(save, ("First", 1)))
		{
			Assert.Contains("coins 120", run.Do("show"));
			var shown = run.Do("click", "wait 2", "show");
			Assert.Contains("screens: Main_Challenge", shown);
			Assert.Contains("level 0", shown);
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void EscapeOnTheStageMapQuitsTheGame()
	{
		using (var run = new GameRun(null, ("First", 1)))
		{
			run.Do("click", "wait 2");
			Assert.False(run.Quit);
			Assert.Contains("[TJSDK] QuitGame", run.Do("key Escape"));
			Assert.True(run.Quit);
		}
	}
}
