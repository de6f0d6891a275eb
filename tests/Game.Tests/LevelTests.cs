/*
 * Plays stage -1's challenge levels with GameRun's scripted keys and taps, covering the level
 * tip's props, clearing a level, power spent by skills, death and revive, pause, and the prompt
 * after a stage's last level. Run seeds a fresh save with a first start, then restarts it with the
 * test's prefs and opens level 2's tip. The test expects the Hops sequence to clear the level and
 * the Careless sequence, with its short gaps, to end in a death.
 */
using Xunit;

/// <summary>Jobs 5-7: a challenge level from the chooser's level tip to Success, death and revive, pause.</summary>
public class LevelTests
{
	static readonly string[] ToTip = { "click", "wait 2", "tap Stage-1", "wait 2", "tap Lv2", "wait 1" };
	static readonly string[] Start = { "tap Bt_Start", "wait 2.5" };
	static readonly string[] Hops = { "key J", "wait 1", "key J", "wait 0.9", "key J", "wait 0.9", "key J" };
	static readonly string[] Careless = { "key J", "wait 0.3", "key J", "wait 0.3", "key J", "wait 1.6" };

	static GameRun Run(params (string, object)[] prefs)
	{
		var save = GameRun.NewSave();
		// Starting and disposing once seeds the save before the test's prefs are applied.
		new GameRun(save).Dispose();
		var run = new GameRun(save, prefs);
		run.Do(ToTip);
		return run;
	}

	[Fact]
	public void TheTipTakesAPropAndTheLevelIsClearedToSuccessThenNext()
	{
		using (var run = Run(("First", 1), ("Challenge_LV-1", 2), ("Slower", "1")))
		{
			Assert.Contains("StartLvTip: LVNum=2", run.Do("show"));
			// Taking slower in the tip draws the stock from 1 to 0; Cancel gives it back.
			Assert.Contains("slower 0", run.Do("tap slower", "show"));
			var shown = run.Do("tap Bt_Cancel", "show");
			Assert.Contains("slower 1", shown);
			Assert.Contains("level 0", shown);

			run.Do("tap Lv2", "wait 1", "tap slower");
			run.Do(Start);
			// The slower prop runs the level at time scale 0.75.
			Assert.Contains("time scale 0.75", run.Do("show"));
			// Using a skill before any power is gained brings up the NoPower popup.
			Assert.Contains("popups: NoPower", run.Do("key J", "key K", "show"));
			run.Do(Hops);
			shown = run.Do("wait 5", "show");
			Assert.Contains("screens: Main_Challenge, Success", shown);
			// Clearing the level pays 50 coins, saves 1 star for stage -1 level 2, and opens level
			// 3.
			Assert.Contains("moneyT=+50", shown);
			Assert.Contains("coins 50", shown);
			Assert.Equal(1, run.Pref("Challenge_Star-12"));
			Assert.Equal(3, run.Pref("Challenge_LV-1"));

			shown = run.Do("tap Bt_Next", "wait 2", "show");
			Assert.Contains("level -21", shown);
			Assert.Contains("play: stars taken 0  key waiting", shown);
			run.Do(Hops);
			shown = run.Do("wait 5", "tap Bt_Back", "wait 2", "show");
			Assert.Contains("chooser: levels of stage -1, page 1/1", shown);
			Assert.Contains("level 0", shown);
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void EachSkillCostsOnePower()
	{
		using (var run = Run(("First", 1), ("Challenge_LV-1", 2), ("power", 1)))
		{
			run.Do(Start);
			run.Do("key J", "wait 3.2");
			// By this point the player has 3 power, and each K press spends one whatever the
			// skill: 3, 2, 1, then 0.
			Assert.Contains("power 3", run.Do("show"));
			Assert.Contains("power 2", run.Do("key K", "show"));
			// The default skill turns the player round, so P_direction becomes -1.
			Assert.Equal(-1, run.Get("PlayerCtrl", "P_direction"));
			run.Set("SkillDate", "SkillID", 1);
			run.Do("key K");
			Assert.True((float)run.Get("PlayerCtrl", "S_staytime") > 2);
			run.Set("SkillDate", "SkillID", 2);
			Assert.Contains("power 0", run.Do("key K", "show"));
			Assert.True((float)run.Get("PlayerCtrl", "S_crashtime") > 0);
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void DeathsOfferARevive_FirstOnTheMaskThenForClovers_ThenEnd()
	{
		using (var run = Run(("First", 1), ("Challenge_LV-1", 2), ("Clover", "1")))
		{
			run.Do(Start);
			run.Do(Careless);
			Assert.Contains("popups: MaskObj, C_die(Clone)", run.Do("show"));
			// The first revive is offered free on the mask, sets firstDead, and puts the player
			// back at x -3.5.
			var shown = run.Do("tap MaskOther/Bt_relive", "wait 1", "show");
			Assert.Equal(1, run.Pref("firstDead"));
			Assert.Contains("player x -3.5", shown);

			run.Do(Careless);
			Assert.Contains("RelivePrice=1", run.Do("show"));
			// The second revive costs 1 clover, so the stock goes from 1 to 0.
			Assert.Contains("clovers 0", run.Do("tap C_die(Clone)/Bt_relive", "wait 1", "show"));

			run.Do(Careless);
			// With no clovers left, revive opens the props popup, and after Escape the level ends
			// five seconds later.
			Assert.Contains("screens: Main_Challenge, Prop", run.Do("tap C_die(Clone)/Bt_relive", "show"));
			run.Do("key Escape");
			Assert.Contains("Dead Count : 1", run.Do("wait 5"));
			Assert.Contains("screens: End", run.Do("show"));
			Assert.Contains("play: stars taken 0", run.Do("tap Bt_Restart", "wait 2", "show"));
			// Before any star a death ends the level at once.
			run.Do("key J", "wait 0.1", "key J", "wait 0.1", "key J", "wait 0.1", "key J");
			Assert.Contains("screens: End", run.Do("wait 1", "show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void PauseStopsTimeAndResumesRestartsOrGoesBack()
	{
		using (var run = Run(("First", 1), ("Challenge_LV-1", 2)))
		{
			run.Do(Start);
			run.Do("key J");
			// Time scale is 0 while the pause screen is up.
			Assert.Contains("time scale 0", run.Do("tap Bt_Pause", "wait 1", "show"));
			// The 1.5 second wait covers the resume before time scale returns to 1.
			var shown = run.Do("tap Bt_Play", "wait 1.5", "show");
			Assert.DoesNotContain("screens: Main_Challenge, Pause", shown);
			Assert.Contains("time scale 1", shown);
			Assert.Contains("screens: Main_Challenge, Pause", run.Do("key Escape", "wait 1", "show"));
			// Restarting from pause reloads the level with the player not yet moving.
			Assert.Contains("alive no", run.Do("tap Pause_Com/Bt_Restart", "wait 2", "show"));
			run.Do("key J", "tap Bt_Pause", "tap Bt_Home", "wait 2");
			Assert.Contains("level 0", run.Do("show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void ClearingAStagesLastLevelPromptsAndTheChallengeButtonReturnsToTheList()
	{
		var save = GameRun.NewSave();
		new GameRun(save).Dispose();
		// Stage 0 is open up to level 24, so the last level can be played from the second page.
		using (var run = new GameRun(save, ("First", 1), ("Challenge_LV0", 24), ("1.4StageUnLock0", 0)))
		{
			run.Do("click", "wait 2", "tap ArrowR", "wait 1", "tap Stage0", "wait 2", "tap PageR", "wait 1", "tap Lv24", "wait 1");
			run.Do(Start);
			run.Do(Hops);
			Assert.Contains("screens: Main_Challenge, Success, Prompt", run.Do("wait 5", "show"));
			var shown = run.Do("tap Prompt/Bt_Challenge", "wait 3", "show");
			// The prompt's Challenge button closes Success and the prompt, and time runs at normal
			// speed again.
			Assert.Contains("screens: Main_Challenge\n", shown.Replace("\r", ""));
			Assert.Contains("time scale 1", shown);
			Assert.Equal(0, run.Errors);
		}
	}
}
