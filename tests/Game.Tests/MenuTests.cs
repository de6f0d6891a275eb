using Xunit;

/// <summary>Jobs 2, 3, 4, 11 and 12: tutorial, chooser, hard mode, cut scene, settings.</summary>
public class MenuTests
{
	[Fact]
	public void TheTutorialEndsInTheChooserAndIsNotShownAgain()
	{
		var save = GameRun.NewSave();
		using (var run = new GameRun(save))
		{
			run.Do("click", "wait 2", "tap Skip", "wait 4.5", "tap TipsObj", "wait 0.5", "tap Fly", "wait 4",
				"tap TipsObj", "tap Fly", "wait 5");
			Assert.Equal(1, (int)run.Get("Power", "power_left"));
			run.Do("tap TipsObj", "wait 0.5", "tap Skill", "wait 2");
			var shown = run.Do("tap Fly", "wait 1", "tap Fly", "wait 1", "tap Fly", "wait 1", "tap Fly", "wait 6", "show");
			Assert.Contains("first yes", shown);
			Assert.Contains("chooser: stage map", shown);
			Assert.Equal(0, run.Errors);
		}
		using (var run = new GameRun(save))
			Assert.Contains("screens: Main_Challenge", run.Do("click", "wait 2", "show"));
	}
}
