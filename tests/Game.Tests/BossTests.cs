using System;
using Xunit;

/// <summary>Jobs 8, 9 and 16: the Thistle and Spider bosses, their records, the boss rewards.</summary>
public class BossTests
{
	static float X(GameRun run, string type, string member) { return (float)((dynamic)run.Get(type, member)).x; }
	static float Y(GameRun run, string type, string member) { return (float)((dynamic)run.Get(type, member)).y; }

	static dynamic Find(GameRun run, string name)
	{
		return run.Type("GameObject").GetMethod("Find").Invoke(null, new object[] { name });
	}

	/// <summary>A save the game has seeded, then the given prefs on it.</summary>
	static GameRun Start(string save, params (string, object)[] prefs)
	{
		using (new GameRun(save)) { }
		return new GameRun(save, prefs);
	}

	/// <summary>From the title to the level list of the stage (0 or 1) and its boss button.</summary>
	static string OpenBoss(GameRun run, int stage, string button)
	{
		run.Do("click", "wait 2", "tap ArrowR", "wait 1");
		if (stage == 1) run.Do("tap ArrowR", "wait 1");
		return run.Do("tap Stage" + stage, "wait 1", "tap " + button, "wait 3", "show");
	}

	[Fact]
	public void ThistleScoresAPickupEndsOnAFallAndKeepsItsRecord()
	{
		var save = GameRun.NewSave();
		using (var run = Start(save, ("First", 1)))
		{
			Assert.Contains("popups: CG", OpenBoss(run, 0, "Bt_Thistle"));
			Assert.Contains("screens: Main_Thistle", run.Do("click", "wait 3", "show"));
			// Start, turn to the first pickup at x -4 and fly at its height.
			run.Do("key J");
			run.Set("Prop_Skill", "skill", 1);
			run.Do("key K");
			for (int i = 0; i < 200 && (int)run.Get("DateCtrl", "Score") == 0; i++)
			{
				var pickup = Find(run, "Score(Clone)");
				if (pickup != null && Y(run, "PlayerCtrl", "P_P") < (float)pickup.transform.position.y) run.Do("key J");
				else run.Do("wait 0.02");
			}
			Assert.Equal(10, (int)run.Get("DateCtrl", "Score"));
			var end = run.Do("wait 5", "show");
			Assert.Contains("screens: Main_Thistle, End, BossReward", end);
			Assert.Contains("scoreT=10 | recordT=10", end);
			Assert.Contains("boss S0: record 10", end);
			Assert.Equal(0, run.Errors);
		}
		using (var run = new GameRun(save))
		{
			Assert.Equal(10, run.Pref("Record0"));
			Assert.Contains("popups: \n", OpenBoss(run, 0, "Bt_Thistle").Replace("\r", ""));
			Assert.Contains("screens: Main_Thistle", run.Do("show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void SpiderScoresCrashesSendsASmallSpiderThatCatchesAndRecordsTheDeath()
	{
		var save = GameRun.NewSave();
		using (var run = Start(save, ("First", 1)))
		{
			Assert.Contains("popups: CG", OpenBoss(run, 1, "Bt_Spider"));
			run.Do("click", "wait 13", "tap Bt_ClosePrompt", "key J");
			// Fly level; dash with a crash prop into the boss's body when close to it.
			for (int i = 0; i < 1500 && (int)run.Get("DateCtrl", "Score") < 20; i++)
			{
				float x = X(run, "PlayerCtrl", "P_P");
				if (x > 3.1f && x < 3.5f && (int)run.Get("PlayerCtrl", "P_direction") == 1 && (float)run.Get("PlayerCtrl", "S_crashtime") <= 0)
				{
					run.Set("Prop_Skill", "skill", 3);
					run.Do("key K");
				}
				run.Do(Y(run, "PlayerCtrl", "P_P") < 0.5f ? "key J" : "wait 0.02");
			}
			Assert.Equal(20, (int)run.Get("DateCtrl", "Score"));

			// At 100 a small spider comes down on its thread; put the player on it and it is held below it.
			run.Set("DateCtrl", "Score", 50);
			run.Do("wait 0.1");
			run.Set("DateCtrl", "Score", 100);
			for (int i = 0; i < 30 && Find(run, "Enemy7M(Clone)") == null; i++) run.Do("wait 0.1");
			dynamic spider = Find(run, "Enemy7M(Clone)").transform.Find("Enemy7");
			for (int i = 0; i < 60 && !(bool)spider.rigidbody.useGravity; i++) run.Do("wait 0.1");
			Assert.True((bool)spider.rigidbody.useGravity);
			Find(run, "Player").transform.position = spider.transform.position;
			run.Do("wait 0.05");
			Assert.True((bool)run.Get("PlayerCtrl", "bo_becatch"));
			Assert.InRange((float)spider.transform.position.y - Y(run, "PlayerCtrl", "P_P"), 0.4f, 0.7f);

			// At 200 the stab comes down on the player.
			run.Set("DateCtrl", "Score", 150);
			run.Do("wait 0.1");
			run.Set("DateCtrl", "Score", 200);
			run.Do("wait 0.1");
			// Stand under the foot until it stabs.
			for (int i = 0; i < 40 && Find(run, "End") == null; i++)
			{
				var foot = Find(run, "Foot");
				Find(run, "Player").transform.position = (dynamic)Activator.CreateInstance(run.Type("Vector3"), (float)foot.transform.position.x, -1.5f, 0f);
				if ((float)run.Get("Skill_stab", "AttackCD") > 1) run.Set("Skill_stab", "AttackCD", 0.5f);
				run.Do("wait 0.5");
			}
			var end = run.Do("wait 1", "show");
			Assert.Contains("screens: End, BossReward, Main_Spider", end.Replace("Main_Spider, End, BossReward", "End, BossReward, Main_Spider"));
			Assert.Contains("scoreT=200 | recordT=200", end);
			Assert.Equal(0, run.Errors);
		}
		using (var run = new GameRun(save))
			Assert.Equal(200, run.Pref("Record1"));
	}

	[Fact]
	public void RewardGoalsGrantCloversAndGoalTwoUnlocksHardMode()
	{
		using (var run = Start(GameRun.NewSave(), ("First", 1), ("Record0", 85), ("ScoreAll0", 250), ("Record1", 5)))
		{
			run.Do("click", "wait 2", "tap ArrowR", "wait 1", "tap Stage0", "wait 1", "tap Bt_BossReward", "wait 1");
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
			// Stage 1's goals are not met.
			run.Do("tap Bt_close", "wait 1", "tap Bt_Back", "wait 2", "tap ArrowR", "wait 1", "tap Stage1", "wait 1", "tap Bt_BossReward", "wait 1");
			Assert.Contains("refuses", run.Do("tap Reward0"));
			Assert.Contains("refuses", run.Do("tap Reward2"));
			Assert.Equal(0, run.Pref("UnLock_Hard1"));
			Assert.Equal(0, run.Errors);
		}
	}
}
