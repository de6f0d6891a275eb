using System;
using System.Linq;
using Xunit;

/// <summary>Job 10: enemies and level objects in the placeholder levels, and how they act on the player.</summary>
public class EnemyTests
{
	/// <summary>Starts a level of StageS0 (or Stage1, whose Lv1 cut scene is clicked through), with
	/// what the level tip should take first (e.g. "tap shield").</summary>
	static GameRun Level(int lv, bool stage1 = false, params string[] tip)
	{
		var save = GameRun.NewSave();
		new GameRun(save).Dispose();
		var run = new GameRun(save, ("First", 1), ("Challenge_LV-1", 9), ("firstDead", 1), ("Shield", "1"), ("Clover", "20"));
		run.Do("click", "wait 2");
		run.Do(stage1 ? new[] { "tap ArrowR", "wait 1", "tap Stage0", "wait 2" } : new[] { "tap Stage-1", "wait 2" });
		run.Do("tap Lv" + lv, "wait 1");
		run.Do(tip);
		run.Do("tap Bt_Start", "wait 2.5");
		if (stage1) run.Do("click", "wait 1", "click", "wait 1", "click", "wait 1", "click", "wait 2");
		return run;
	}

	[Fact]
	public void TouchDieKillsOnceTheShieldIsSpent_TheSeaweedChasesOnlyInTheWeb_ReviveResetsTheLevel()
	{
		// The biter bites on its clip: its mouth takes the shield (the seed turns back), then the crab's pincers kill.
		using (var run = Level(6, false, "tap shield"))
		{
			var shown = run.Do("key J", "wait 1.1", "show");
			Assert.Contains("Enemy6 (0.0, -2.0) biting", shown);
			Assert.Contains("pincers", shown);
			shown = run.Do("key J", "wait 1", "show");
			Assert.Contains("alive yes  player x -2.8 facing -1", shown);
			shown = run.Do("wait 1", "show");
			Assert.Contains("alive no", shown);
			Assert.Contains("C_die(Clone)", shown);
			Assert.Equal(0, run.Errors);
		}
		// The seaweed 2.9 away waits until the web holds the seed, then chases it and kills; a revive
		// puts it and the pickups back; the snake strikes a seed in its range.
		using (var run = Level(7))
		{
			var shown = run.Do("key J", "wait 0.9", "show");
			Assert.Contains("alive yes  player x -0.9", shown);
			Assert.Contains("Enemy8 (2.0, -1.2), Enemy11 (-1.5, -2.0), Prop_Recover (-2.7, -1.3) taken, Prop_Skill (-0.9, -2.0) taken", shown);
			shown = run.Do("key J", "wait 0.5", "show");
			Assert.Contains("alive yes", shown);
			Assert.DoesNotContain("Enemy8 (2.0, -1.2)", shown);
			Assert.Contains("alive no", run.Do("wait 1.5", "show"));
			shown = run.Do("tap C_die(Clone)/Bt_relive", "wait 1", "show");
			Assert.Contains("Enemy8 (2.0, -1.2)", shown);
			Assert.DoesNotContain(") taken", shown);
			shown = run.Do("key J", "wait 0.5", "show");
			Assert.Contains("alive yes", shown);
			Assert.Contains("Enemy11 (-1.5, -2.0) striking", shown);
			Assert.Contains("alive no", run.Do("wait 0.2", "show"));
			Assert.Equal(0, run.Errors);
		}
		// The seed flies into the jellyfish and takes its star; the resting flyer explodes on the seed
		// and kills; a revive brings it back.
		using (var run = Level(1, true))
		{
			var shown = run.Do("key J", "wait 0.3", "show");
			Assert.Contains("stars taken 1", shown);
			Assert.Contains("Enemy9 (-2.3, -1.5), ", shown);
			shown = run.Do("wait 1", "show");
			Assert.Contains(") exploded", shown);
			Assert.Contains("alive no", shown);
			shown = run.Do("tap C_die(Clone)/Bt_relive", "wait 1", "show");
			Assert.Contains("Enemy12 (-1.0, -0.5)", shown);
			Assert.DoesNotContain("exploded", shown);
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void TheBubblePushesUpAndTheCeilingDown_ThePlantFlinches_TheFountainLifts_TheSpawnerStopsAtSuccess()
	{
		// The blob over the first hop puffs; the bubble pops and throws the seed up, the ceiling
		// tagged down throws it back (no death, no turn) onto the key, and on the next hop the
		// plant flinches as the shield takes its hit.
		using (var run = Level(4, false, "tap shield"))
		{
			Assert.Contains("Enemy1 (-2.0, 0.3) puffed", run.Do("key J", "wait 0.3", "show"));
			Assert.Contains("Bubble (-0.9, -2.3) popping", run.Do("wait 0.6", "show"));
			Assert.Contains("key taken  door open  alive yes  player x 0.4 facing 1", run.Do("wait 0.7", "show"));
			var shown = run.Do("key J", "wait 0.5", "show");
			Assert.Contains("Enemy3 (2.0, -2.1) hit", shown);
			Assert.Contains("alive yes", shown);
			Assert.Equal(0, run.Errors);
		}
		// The seed splashes into the water and the spraying fountain lifts it to the ceiling tagged down.
		using (var run = Level(5))
		{
			Assert.Contains("Fountain (0.0, -2.2) spraying, lifting the player", run.Do("key J", "wait 1.9", "show"));
			Assert.Contains("alive yes", run.Do("wait 1", "show"));
			Assert.Equal(0, run.Errors);
		}
		// Once the level is won, the blob spawner spawns no more.
		using (var run = Level(5))
		{
			for (int i = 0; i < 7; i++) run.Do("key J", "wait 0.3");
			var shown = run.Do("wait 2.5", "show");
			Assert.Contains("screens: Main_Challenge, Success", shown);
			Assert.Contains("enemies: Enemy2(Clone) (-5.5, -2.3), Enemy2(Clone) (-5.5, -2.0), Enemy2_Appear", shown);
			Assert.Contains("enemies: Enemy2(Clone) (-5.5, -2.3), Enemy2(Clone) (-5.5, -2.0), Enemy2_Appear", run.Do("wait 3", "show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void CrashHitsShrinkTheRivalSeedAndTheLastOpensTheDoorWithoutTheKey()
	{
		var save = GameRun.NewSave();
		new GameRun(save).Dispose();
		using (var run = new GameRun(save, ("First", 1), ("Challenge_LV-1", 9), ("crash", 1), ("power", 1)))
		{
			run.Do("click", "wait 2", "tap Stage-1", "wait 2", "tap Bt_Shop", "wait 1", "tap crash", "tap shop/Bt_close", "wait 1", "tap Lv8", "wait 1", "tap Bt_Start", "wait 2.5");
			// Dash (crash, chosen in the shop, on power) into the rival when it is just ahead at the seed's
			// height; while it is dangerous after a hit, hop over and away from it; else hop towards it.
			var shown = run.Do("key J", "show");
			float size = 0.3f, dash = 0, hop = 0;
			bool escape = false, seen = false, stars = false;
			int hits = 0;
			for (int i = 0; i < 4000 && shown.Contains("alive yes") && !shown.Contains(" dead"); i++)
			{
				float x = BossTests.N(shown, @"player x (\S+)"), facing = BossTests.N(shown, @"facing (\S+) y"), y = BossTests.N(shown, @"facing \S+ y (\S+)"),
					ex = BossTests.N(shown, @"Enemy13 \((\S+),"), ey = BossTests.N(shown, @"Enemy13 \(\S+, (\S+)\)"), power = BossTests.N(shown, @" power (\d)  score"),
					now = BossTests.N(shown, @"Enemy13 \(\S+, \S+\) power ([\d.]+)");
				bool danger = shown.Contains(" danger");
				if (now < size - 0.05f) { size = now; escape = true; seen = false; hits++; stars |= shown.Contains("Star_Fall(Clone)"); }
				else if (escape && seen && !danger) escape = false;
				if (danger) { dash = i; seen = true; }
				float ahead = (ex - x) * facing;
				string cmd = !escape && i > dash + 6 && ahead > 0.2f && ahead < 1.8f && Math.Abs(ey - y) < 0.6f && power >= 1 ? "key K"
					: escape ? (Math.Abs(ex - x) < 2.5f && y < ey + 1.2f ? "key J" : "wait 0.05")
					: i > hop + 15 && (ahead <= 0.2f || ahead >= 1.8f) ? "key J" : "wait 0.05";
				if (cmd == "key K") dash = i;
				if (cmd == "key J") hop = i;
				shown = run.Do(cmd, "show");
			}
			// Each hit takes 0.1 of its power and drops a star; the hit after the last step kills it.
			Assert.Contains(" dead", shown);
			Assert.Equal(3, hits);
			Assert.True(stars);
			Assert.Contains("key waiting  door open", run.Do("wait 0.1", "show"));
			Assert.Equal(0, run.Errors);
		}
	}
}
