using System;
using System.Linq;
using Xunit;

/// <summary>Job 10: enemies and level objects in the placeholder levels, and how they act on the player.</summary>
public class EnemyTests
{
	static GameRun Level(int lv)
	{
		var save = GameRun.NewSave();
		new GameRun(save).Dispose();
		var run = new GameRun(save, ("First", 1), ("Challenge_LV-1", 9), ("firstDead", 1));
		run.Do("click", "wait 2", "tap Stage-1", "wait 2", "tap Lv" + lv, "wait 1", "tap Bt_Start", "wait 2.5");
		return run;
	}

	[Fact]
	public void TheBiterBitesOnItsClipAndItsMouthKills_TheCrabWalksAndSnaps()
	{
		using (var run = Level(6))
		{
			var shown = run.Do("key J", "wait 1.1", "show");
			Assert.Contains("Enemy6 (0.0, -2.0) biting", shown);
			Assert.Contains("pincers", shown);
			Assert.Contains("alive yes", shown);
			shown = run.Do("key J", "wait 1", "show");
			Assert.Contains("alive no", shown);
			Assert.Contains("C_die(Clone)", shown);
			Assert.Equal(0, run.Errors);
		}
	}

	/// <summary>Moves the rival seed just ahead of the player (or away from it), as its own flight would.</summary>
	static void Ahead(GameRun run, float by = 0.5f)
	{
		object Find(string type) => ((Array)run.Type("Resources").GetMethod("FindObjectsOfTypeAll").Invoke(null, new object[] { run.Type(type) })).GetValue(0);
		object Transform(object c) => c.GetType().GetProperty("transform").GetValue(c);
		var position = run.Type("Transform").GetProperty("position");
		var p = position.GetValue(Transform(Find("PlayerCtrl")));
		var x = p.GetType().GetField("x");
		x.SetValue(p, (float)x.GetValue(p) + by * (int)run.Get("PlayerCtrl", "P_direction"));
		position.SetValue(Transform(Find("Enemy13")), p);
	}

	[Fact]
	public void CrashHitsShrinkTheRivalSeedAndTheLastOpensTheDoorWithoutTheKey()
	{
		using (var run = Level(8))
		{
			run.Do("key J", "wait 1");
			run.Set("SkillDate", "SkillID", 2);
			foreach (var size in new[] { "0.2", "0.1", "0.0" })
			{
				run.Set("Power", "power_left", 3);
				Ahead(run);
				var shown = run.Do("key K", "wait 0.2", "show");
				Assert.Contains("power " + size, shown);
				Assert.Contains("Star_Fall(Clone)", shown);
				for (int i = 0; i < 21; i++) { Ahead(run, 4); run.Do("wait 0.5"); }
			}
			run.Set("Power", "power_left", 3);
			Ahead(run);
			var last = run.Do("key K", "wait 0.2", "show");
			Assert.Contains("dead", last);
			Assert.Contains("key waiting  door open", run.Do("wait 0.1", "show"));
			Assert.Equal(0, run.Errors);
		}
	}
}
