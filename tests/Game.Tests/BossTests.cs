using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 8, 9 and 16: the Thistle and Spider bosses, their records, the boss rewards.</summary>
public class BossTests
{
	/// <summary>The number that the pattern's group takes in what `show` printed (NaN when absent).</summary>
	internal static float N(string shown, string pattern)
	{
		var m = Regex.Match(shown, pattern);
		return m.Success ? float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : float.NaN;
	}

	/// <summary>A save the game has seeded, then the given prefs on it.</summary>
	static GameRun Start(string save, params (string, object)[] prefs)
	{
		using (new GameRun(save)) { }
		return new GameRun(save, prefs);
	}

	/// <summary>From the title to the level list of the stage (0 or 1).</summary>
	static void OpenList(GameRun run, int stage)
	{
		run.Do("click", "wait 2", "tap ArrowR", "wait 1");
		if (stage == 1) run.Do("tap ArrowR", "wait 1");
		run.Do("tap Stage" + stage, "wait 1");
	}

	[Fact]
	public void ThistleScoresAPickupEndsOnAFallAndKeepsItsRecord()
	{
		var save = GameRun.NewSave();
		using (var run = Start(save, ("First", 1), ("power", 1)))
		{
			OpenList(run, 0);
			Assert.Contains("popups: CG", run.Do("tap Bt_Thistle", "wait 3", "show"));
			Assert.Contains("screens: Main_Thistle", run.Do("click", "wait 3", "show"));
			// Start, turn (the shop's first skill, on power) to the first pickup and fly at its height.
			var shown = run.Do("key J", "key K", "show");
			for (int i = 0; i < 200 && !shown.Contains("score 10"); i++)
			{
				float y = N(shown, @"thistle: player \(\S+, (\S+)\)"), target = N(shown, @"pickup \(\S+, (\S+)\)");
				shown = run.Do(y < target - 0.2f ? "key J" : "wait 0.05", "show");
			}
			var end = run.Do("wait 5", "show");
			Assert.Contains("screens: Main_Thistle, End, BossReward", end);
			Assert.Contains("scoreT=10 | recordT=10", end);
			Assert.Contains("boss S0: record 10", end);
			Assert.DoesNotContain("Enemy5", end);
			// Back lands on the third page of the level list, which holds the boss (the game's level 25).
			var back = run.Do("tap Bt_close", "wait 1", "tap Thistle/Bt_Back", "wait 3", "show");
			Assert.Contains("chooser: levels of stage 0, page 3/3", back);
			Assert.Contains("levels: Bt_Thistle", back);
			Assert.Equal(0, run.Errors);
		}
		using (var run = new GameRun(save))
		{
			Assert.Equal(10, run.Pref("Record0"));
			OpenList(run, 0);
			Assert.Contains("popups: \n", run.Do("tap Bt_Thistle", "wait 3", "show").Replace("\r", ""));
			Assert.Contains("screens: Main_Thistle", run.Do("show"));
			// Pause's Home lands on the same page.
			Assert.Contains("page 3/3", run.Do("key J", "tap Bt_Pause", "wait 1", "tap Pause_Com/Bt_Home", "wait 3", "show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void SpiderScoresCrashesSendsASmallSpiderThatCatchesAndRecordsTheDeath()
	{
		var save = GameRun.NewSave();
		using (var run = Start(save, ("First", 1), ("crash", 1), ("power", 1)))
		{
			OpenList(run, 1);
			run.Do("tap Bt_Shop", "wait 1", "tap crash", "tap shop/Bt_close", "wait 1");
			Assert.Contains("popups: CG", run.Do("tap Bt_Spider", "wait 3", "show"));
			// Fly above the bite and stab zones; dash (a held crash pickup or power) into the boss's body when close to it, spend
			// other pickups away from it; from 100 fly at a small spider's height until it catches.
			var shown = run.Do("click", "wait 13", "tap Bt_ClosePrompt", "key J", "show");
			bool caught = false;
			for (int i = 0; i < 6000 && shown.Contains("alive yes"); i++)
			{
				float x = N(shown, @"spider: player \((\S+),"), y = N(shown, @"spider: player \(\S+, (\S+)\)"), prop = N(shown, @"prop skill (\d)"),
					small = N(shown, @"small spiders \(\S+, (\S+)\)"), power = N(shown, @"power (\d)");
				if (shown.Contains("caught yes") && !caught)
				{
					caught = true;
					shown = run.Do("wait 0.5", "show");
					Assert.InRange(N(shown, @"small spiders \(\S+, (\S+)\)") - N(shown, @"spider: player \(\S+, (\S+)\)"), 0.4f, 0.6f);
					shown = run.Do("key J", "show");
				}
				else if (shown.Contains("facing 1 ") && x >= 3 && x <= 3.6f && (prop == 3 || prop == 0 && power >= 1)) shown = run.Do("key K", "show");
				else if ((prop == 1 || prop == 2) && x < 2) shown = run.Do("key K", "key J", "show");
				else shown = run.Do(y < (N(shown, @" score (\d+)") >= 100 && !caught && !float.IsNaN(small) ? small - 0.3f : 2.5f) ? "key J" : "wait 0.05", "show");
			}
			Assert.True(caught);
			var end = run.Do("wait 3", "show");
			Assert.Contains("screens: End, BossReward, Main_Spider", end);
			Assert.Contains("scoreT=200 | recordT=200", end);
			Assert.Equal(0, run.Errors);
		}
		using (var run = new GameRun(save))
			Assert.Equal(200, run.Pref("Record1"));
	}

	[Fact]
	public void HardThistleRainsEnemy5FromTheStart()
	{
		using (var run = Start(GameRun.NewSave(), ("First", 1), ("UnLock_Hard0", 1)))
		{
			OpenList(run, 0);
			run.Do("tap Bt_Hard", "wait 1", "tap Bt_Thistle", "wait 3", "click", "wait 3");
			Assert.DoesNotContain("Enemy5(Clone)", run.Do("show"));
			Assert.Contains("Enemy5(Clone)", run.Do("key J", "wait 0.5", "show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void SpiderStabsAndBitesKillAPlayerStandingInTheirZones()
	{
		// One hop lands in the stab zone; three land in the bite zone. The hit box is out at the death.
		foreach (var (hops, hit) in new[] { (new[] { "key J" }, "StabHit"), (new[] { "key J", "wait 0.5", "key J", "wait 0.5", "key J" }, "BiteHit") })
			using (var run = Start(GameRun.NewSave(), ("First", 1)))
			{
				OpenList(run, 1);
				run.Do("tap Bt_Spider", "wait 3", "click", "wait 13", "tap Bt_ClosePrompt");
				var shown = run.Do(hops.Append("show").ToArray());
				for (int i = 0; i < 400 && shown.Contains("alive yes"); i++) shown = run.Do("wait 0.05", "show");
				Assert.Contains("(" + hit + " out)", shown);
				Assert.Contains("screens: End, BossReward, Main_Spider", run.Do("wait 3", "show"));
				Assert.Equal(0, run.Errors);
			}
	}

	[Fact]
	public void RewardGoalsGrantCloversAndGoalTwoUnlocksHardMode()
	{
		using (var run = Start(GameRun.NewSave(), ("First", 1), ("Record0", 85), ("ScoreAll0", 250), ("Record1", 5)))
		{
			OpenList(run, 0);
			// Hard mode is locked: Bt_Hard leaves the list normal.
			Assert.Contains("levels of stage 0, page 1/3, normal", run.Do("tap Bt_Hard", "wait 1", "show"));
			run.Do("tap Bt_BossReward", "wait 1");
			var shown = run.Do("tap Reward0", "tap Reward1", "show");
			Assert.Contains("clovers 3", shown);
			Assert.Contains("targetT0=85/20", shown);
			Assert.Contains("targetT1=250/600", shown);
			// Goal 1 is not met again at 600: its button refuses.
			Assert.Contains("refuses", run.Do("tap Reward1"));
			run.Do("tap Reward2");
			Assert.Equal(1, run.Pref("UnLock_Hard0"));
			Assert.Equal(1, run.Pref("Challenge_HLV0"));
			Assert.Contains("reward_lock=已解锁", run.Do("show"));
			Assert.Contains("refuses", run.Do("tap Reward2"));
			Assert.Contains("levels of stage 0, page 1/3, hard", run.Do("tap Bt_close", "wait 1", "tap Bt_Hard", "wait 1", "show"));
			// Stage 1's goals are not met.
			run.Do("tap Bt_Normal", "wait 1", "tap Bt_Back", "wait 2", "tap ArrowR", "wait 1", "tap Stage1", "wait 1", "tap Bt_BossReward", "wait 1");
			Assert.Contains("refuses", run.Do("tap Reward0"));
			Assert.Contains("refuses", run.Do("tap Reward2"));
			Assert.Equal(0, run.Pref("UnLock_Hard1"));
			Assert.Equal(0, run.Errors);
		}
	}
}
