/*
 * Tests the menus with GameRun's scripted input: the tutorial on a new save, moving through the
 * stage chooser and its level pages, hard mode, the cut scene before stage 0 level 1, and
 * settings. Seeded makes a save from one plain start, then starts again with First set and the
 * given prefs, so each test except the tutorial skips it. Where a second GameRun opens the same
 * save, the test checks what the first run saved.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs 2, 3, 4, 11 and 12: tutorial, chooser, hard mode, cut scene, settings.</summary>
public class MenuTests
{
	/// <summary>A save seeded by a first start, then started again with "First" and the given prefs.</summary>
	static GameRun Seeded(params (string key, object value)[] prefs)
	{
		var save = GameRun.NewSave();
		new GameRun(save).Dispose();
		// First is appended last, so it is set even when the caller gives no prefs.
		return new GameRun(save, prefs.Append(("First", 1)).ToArray());
	}

	[Fact]
	public void TheTutorialEndsInTheChooserAndIsNotShownAgain()
	{
		var save = GameRun.NewSave();
		using (var run = new GameRun(save))
		{
			run.Do("click", "wait 2", "tap Skip", "wait 4.5", "tap TipsObj", "wait 0.5", "tap Fly", "wait 4",
				"tap TipsObj", "tap Fly", "wait 5");
			// Partway through the tutorial the player has 1 power left.
			Assert.Equal(1, (int)run.Get("Power", "power_left"));
			Assert.Contains("tutorial tip: HelpT alpha 1.0  HelpT2 alpha 1.0", run.Do("show"));
			run.Do("tap TipsObj", "wait 0.5", "tap Skill", "wait 2");
			var shown = run.Do("tap Fly", "wait 1", "tap Fly", "wait 1", "tap Fly", "wait 1", "tap Fly", "wait 6", "show");
			Assert.Contains("first yes", shown);
			Assert.Contains("chooser: stage map", shown);
			Assert.Equal(0, run.Errors);
		}
		// With the tutorial done, the same save goes straight to the chooser.
		using (var run = new GameRun(save))
			Assert.Contains("screens: Main_Challenge", run.Do("click", "wait 2", "show"));
	}

	[Fact]
	public void TheChooserChangesStagesOpensTwelveButtonPagesAndGoesBack()
	{
		using (var run = Seeded())
		{
			run.Do("click", "wait 2");
			Assert.Contains("chooser: stage map, stage 0", run.Do("tap ArrowR", "wait 1", "show"));
			// Dragging from right to left moves on one stage, from 0 to 1.
			Assert.Contains("chooser: stage map, stage 1", run.Do("drag 700 320 300 320", "wait 1", "show"));
			run.Do("tap ArrowL", "wait 1", "tap Stage0", "wait 2");
			// Page 2 of stage 0 starts at level 13, and these levels are locked.
			Assert.Contains("levels: 13 locked | 14 locked", run.Do("tap PageR", "wait 1", "show"));
			Assert.Contains("button Lv20 refuses", run.Do("tap Lv20"));
			// Dragging from left to right goes back to page 1 of 3, where levels 1 to 3 are open
			// and the rest are locked.
			var shown = run.Do("drag 300 320 700 320", "wait 1", "show");
			Assert.Contains("chooser: levels of stage 0, page 1/3, normal", shown);
			Assert.Contains("levels: 1 open 0* | 2 open 0* | 3 open 0* | 4 locked", shown);
			Assert.Contains("| 12 locked\n", shown.Replace("\r", ""));
			Assert.Contains("chooser: stage map", run.Do("tap Bt_Back", "wait 2", "show"));
			// Escape on a level page goes back to the stage map like Bt_Back, while Escape on the
			// stage map quits.
			Assert.Contains("chooser: stage map", run.Do("tap Stage0", "wait 2", "key Escape", "wait 2", "show"));
			Assert.False(run.Quit);
			run.Do("key Escape");
			Assert.True(run.Quit);
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void HomeOpensFromTheStageMapAndGoesBackToTheChooser()
	{
		using (var run = Seeded())
		{
			Assert.Contains("screens: Home\n", run.Do("click", "wait 2", "tap Bt_Home", "wait 2", "show").Replace("\r", ""));
			Assert.Contains("chooser: stage map", run.Do("tap Bt_Challenge", "wait 2", "show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void HardModeShowsTheHardProgressOnlyOnceUnlocked()
	{
		// The UnLock_Hard0 key opens hard mode for stage 0, whose hard progress reaches level 5.
		using (var run = Seeded(("UnLock_Hard0", 0), ("Challenge_HLV0", 5)))
		{
			run.Do("click", "wait 2", "tap ArrowR", "wait 1", "tap Stage0", "wait 2");
			var shown = run.Do("tap Bt_Hard", "wait 1", "show");
			Assert.Contains("page 1/3, hard, BG_Hard alpha 1", shown);
			Assert.Contains("5 open 0* | 6 locked", shown);
			shown = run.Do("tap Bt_Normal", "wait 1", "show");
			Assert.Contains("page 1/3, normal, BG_Hard alpha 0", shown);
			Assert.Contains("3 open 0* | 4 locked", shown);
			// Going back to the stage map resets the page to normal.
			Assert.Contains("BG_Hard alpha 0", run.Do("tap Bt_Hard", "wait 1", "tap Bt_Back", "wait 2", "show"));
			Assert.Equal(0, run.Errors);
		}
		// Without the unlock key, Bt_Hard leaves the page in normal mode.
		using (var run = Seeded(("Challenge_HLV0", 5)))
		{
			run.Do("click", "wait 2", "tap ArrowR", "wait 1", "tap Stage0", "wait 2");
			var shown = run.Do("tap Bt_Hard", "wait 1", "show");
			Assert.Contains("normal, BG_Hard alpha 0", shown);
			Assert.Contains("3 open 0* | 4 locked", shown);
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void LevelOneOfStageZeroShowsTheCutSceneUntilAClickAfterTheFade()
	{
		using (var run = Seeded())
		{
			run.Do("click", "wait 2", "tap ArrowR", "wait 1", "tap Stage0", "wait 2");
			// A click 0.2 seconds after the cut scene appears does not close it.
			Assert.Contains("popups: CG", run.Do("tap Lv1", "wait 0.5", "click", "wait 0.2", "show"));
			// After the fade, a click starts level N0_1.
			Assert.Contains("StartLevel N0_1", run.Do("wait 2", "click", "wait 2"));
			Assert.Contains("play: stars taken 0", run.Do("wait 1", "show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void SettingsSwitchMusicStyleAndLanguage()
	{
		GameRun run1 = Seeded();
		// The save is kept so that a second run can check the settings that were stored.
		var save = run1.Save;
		using (var run = run1)
		{
			run.Do("click", "wait 2", "tap Bt_Set", "wait 1");
			// One tap turns music and effects off and stores -1 in the Music pref.
			Assert.Contains("settings: Music -1 (set_btn_sound2)  music turnOff  effects turnOff", run.Do("tap Bt_Music", "show"));
			Assert.Equal(-1, run.Pref("Music"));
			run.Do("tap Bt_SetGame", "tap CtrlStyle2", "tap Bt_SetClose", "tap Bt_Home", "wait 2", "tap Bt_Challenge", "wait 2");
			Assert.Contains("style 2 (selector at style 2)  language Chinese", run.Do("show"));
			// After key X the game settings panel shows the Controls page, and the language reads
			// English.
			var shown = run.Do("key X", "tap Bt_SetGame", "show");
			Assert.Contains("SetGame: SetT=Controls", shown);
			Assert.Contains("language English", shown);
			Assert.Equal(0, run.Errors);
		}
		using (var run = new GameRun(save))
		{
			Assert.Contains("settings: Music -1 (set_btn_sound2)  music turnOff", run.Do("click", "wait 2", "show"));
			// The off state survives the restart, and one tap turns everything back on with Music
			// set to 1.
			Assert.Contains("settings: Music 1 (set_btn_sound1)  music turnOn  effects turnOn", run.Do("tap Bt_Music", "show"));
			Assert.Equal(0, run.Errors);
		}
	}
}
