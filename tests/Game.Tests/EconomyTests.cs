/*
 * Tests the coin and clover economy through a GameRun that drives the game by scripted commands.
 * GameRun opens from a save and a list of starting prefs, and Do runs tap, key, wait and show
 * steps and returns their text. Set and Get read and write named fields, Pref reads a stored pref,
 * and each test ends by checking that Errors is zero. The tests cover buying props from Home and
 * inside a level's tip, choosing skills and trails in the shop, the star chest, the star target,
 * and counters that persist across a restart.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs 13, 14, 15, 17 and 21: shop, props popup, star chest, star target, save data.</summary>
public class EconomyTests
{
	/// <summary>
	/// Each test's prefs go to the first start, and the opening click plus a two second wait take
	/// it to the chooser, from which the steps that follow begin.
	/// </summary>
	static GameRun Chooser(string save = null, params (string key, object value)[] prefs)
	{
		var run = new GameRun(save, prefs);
		run.Do("click", "wait 2");
		return run;
	}

	/// <summary>Billing shown (the SDK state a paying build has); it still answers unpaid.</summary>
	static void BillingShown(GameRun run)
	{
		// The enum type is looked up by name at run time through run.Type, so the test does not
		// reference the game's enum type directly.
		run.Set("GameAddSet", "sdkState", System.Enum.Parse(run.Type("GameSDKState"), "Pay"));
	}

	[Fact]
	public void PropsOnHomeBuyInALevelTakeStockOrPayCloversBuyCoinsAndShortFundsAreRefused()
	{
		// The player starts with 900 coins and 15 clovers, and stage -1 is open up to level 2.
		using (var run = Chooser(null, ("First", 1), ("Coin", "900"), ("Clover", "15"), ("Challenge_LV-1", 2)))
		{
			BillingShown(run);
			// On the chooser the props button does nothing; the popup only opens from Home.
			Assert.Contains("refuses", run.Do("tap Bt_Prop"));
			run.Do("tap StageM/Bt_Home", "wait 2", "tap Bt_Prop", "wait 1", "tap prop/slower");
			// Slower costs 800 coins here: 900 - 800 = 100, and the stock goes from 0 to 1.
			Assert.Equal(100, run.Get("DateCtrl", "Coin"));
			Assert.Equal(1, run.Get("DateCtrl", "Slower"));
			var shown = run.Do("tap prop/smaller", "show");
			Assert.Contains("props tab coin", shown);
			// With only 100 coins, smaller is refused and the counters are unchanged.
			Assert.Contains("coins 100  clovers 15  shield 0  slower 1  smaller 0", shown);
			// Buy1000 swaps 10 clovers for 1000 coins: clovers go 15 to 5 and coins go 100 to
			// 1100.
			Assert.Contains("coins 1100  clovers 5", run.Do("tap coin/Buy1000", "show"));
			// With only 5 clovers a second Buy1000 is refused, and the popup switches to the shop
			// tab.
			shown = run.Do("tap coin/Buy1000", "show");
			Assert.Contains("coins 1100  clovers 5", shown);
			Assert.Contains("props tab shop", shown);
			Assert.Contains("PayAndroid 6 四叶草1: unpaid", run.Do("tap shop/1buy60"));
			Assert.Equal(5, run.Get("DateCtrl", "Clover"));

			// Escape closes it over Home. In a level's tip an empty stock opens the popup, which takes from stock first, else pays.
			Assert.Contains("screens: Home\n", run.Do("key Escape", "wait 1", "show").Replace("\r", ""));
			run.Do("tap Bt_Challenge", "wait 2", "tap Stage-1", "wait 2", "tap Lv2", "wait 1");
			Assert.Contains("screens: Main_Challenge, Prop, StartLvTip", run.Do("tap StartLvTip/smaller", "wait 1", "show"));
			// In the level tip, slower comes from stock (1 to 0) while smaller is paid for (1100 -
			// 800 = 300), and both are flagged on End_Prop.
			Assert.Contains("coins 300  clovers 5  shield 0  slower 0  smaller 0", run.Do("tap prop/slower", "tap prop/smaller", "show"));
			Assert.True((bool)run.Get("End_Prop", "bo_slower") && (bool)run.Get("End_Prop", "bo_smaller"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void ShopChoosesAnOwnedSkillShowsTheProgressOfAnUnownedOneAndChoosesATrail()
	{
		// Stay and Trail1 are owned but crash is not, and Clover is 0, so nothing can be bought.
		using (var run = Chooser(null, ("First", 1), ("Clover", "0"), ("stay", 1), ("Trail1", 1), ("Challenge_LV1", 10)))
		{
			BillingShown(run);
			run.Do("tap Stage-1", "wait 2", "tap Bt_Shop", "wait 1", "tap stay");
			Assert.Equal(1, run.Get("SkillDate", "SkillID"));
			var shown = run.Do("tap crash", "wait 1", "show");
			Assert.Contains("Shop: Num=10", shown);
			Assert.Contains("skill 1  trail 0  shop tab skill, unlock crash", shown);
			// An unpaid purchase leaves the crash pref at 0.
			Assert.Contains("PayAndroid 1 冲刺技能: unpaid", run.Do("tap BuyGo"));
			Assert.Equal(0, run.Pref("crash"));
			Assert.Contains("skill 1  trail 1  shop tab trail", run.Do("tap CloseUnLock", "tap Tag2", "tap 01Trail1", "show"));
			run.Do("tap shop/Bt_close", "wait 1");
			// Closing the shop stores the chosen skill in the Skill pref.
			Assert.Equal(1, run.Pref("Skill"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void StarChestGivesACloverWithAFloatingTipAndRaisesItsTarget()
	{
		using (var run = Chooser(null, ("First", 1), ("Clover", "0"), ("Star0", 13)))
		{
			// Thirteen stars are at least the chest's target of 12, so the chest can be opened.
			Assert.Contains("StarNum=13/12", run.Do("tap ArrowR", "wait 1", "tap Stage0", "wait 2", "show"));
			var shown = run.Do("tap Reward", "show");
			Assert.Contains("clovers 1", shown);
			Assert.Contains("tips 1", shown);
			// Opening it adds one clover, shows one floating tip and raises the target from 12 to
			// 24.
			Assert.Contains("StarNum=13/24", shown);
			// The tip is gone after 1.5 seconds, and with 13 stars below 24 the chest refuses the
			// next tap.
			Assert.DoesNotContain("tips", run.Do("wait 1.5", "show"));
			Assert.Contains("Reward refuses", run.Do("tap Reward"));
			Assert.Equal(1, run.Get("DateCtrl", "Clover"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void StarTargetShowsTheStarsNeededGoesToTheFirstLevelShortOfThreeStarsAndBuysNothingUnpaid()
	{
		// Every level of stage -1 and level 1 of stage 0 have 3 stars: the target is level 2 of stage 0.
		var stars = Enumerable.Range(1, 8).Select(l => ("Challenge_Star-1" + l, (object)3))
			.Concat(new (string, object)[] { ("Challenge_Star01", 3), ("First", 1), ("Clover", "0"), ("StarAll", "10") }).ToArray();
		using (var run = Chooser(null, stars))
		{
			BillingShown(run);
			// This stage is left as stored, with the target read from the StarTarget popup.
			var shown = run.Do("tap ArrowR", "wait 1", "click", "tap Bt_StarTarget", "show");
			Assert.Contains("screens: Main_Challenge, StarTarget", shown);
			Assert.Contains("StarTarget: starT=15", shown);
			Assert.Contains("PayAndroid 6 解锁章节: unpaid", run.Do("tap Bt_BuyStage"));
			Assert.Equal(3, run.Pref("Challenge_LV0"));
			Assert.Contains("screens: Main_Challenge, StarTarget", run.Do("show"));
			shown = run.Do("tap Bt_GetStar", "wait 2", "show");
			Assert.DoesNotContain("StarTarget", shown);
			Assert.Contains("StarNum=0/12", shown);
			Assert.Contains("stage 0", shown);
			// Get Star leaves the popup for stage 0, with the target level kept in TargetLv.
			Assert.Equal(2, run.Get("StarTargetCtrl", "TargetLv"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void CountersSurviveARestartAndACoinValueChangedBehindTheShadowIsRefused()
	{
		// Both runs share one save, so values written by the first must come back when the second
		// starts.
		var save = GameRun.NewSave();
		using (var run = new GameRun(save, ("First", 1), ("Clover", "0")))
		{
			foreach (var (key, value) in new[] { ("Coin", 1234), ("Clover", 7), ("Shield", 2), ("Slower", 3), ("Smaller", 4), ("StarAll", 9) })
				run.Set("DateCtrl", key, value);
			run.Set("SkillDate", "SkillID", 2);
		}
		using (var run = new GameRun(save))
		{
			var shown = run.Do("show");
			Assert.Contains("coins 1234  clovers 7  shield 2  slower 3  smaller 4  power 0  score 0  stars 9", shown);
			Assert.Contains("skill 2  trail 0", shown);
			// Writing only mCoin does not change the coin count that is shown.
			run.Set("DateCtrl", "mCoin", 99999);
			Assert.Contains("coins 1234", run.Do("show"));
			run.Set("DateCtrl", "mCoin", 99999);
			// A Coin write made after mCoin has been changed is refused, so the value stays at
			// 1234.
			run.Set("DateCtrl", "Coin", 5);
			Assert.Equal(1234, run.Get("DateCtrl", "Coin"));
			Assert.Equal(0, run.Errors);
		}
	}
}
