/*
 * Tests sign-in, gift packs, redeem codes and achievements, often with several GameRun instances
 * on one save so that rewards and refusals carry over between sessions. Tests that set the static
 * GameRun.Time.OffsetDays put it back to zero in a finally block, so later tests see the real day.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs 18-20: daily sign-in, gift packs and redeem codes, achievements and the share reward.</summary>
public class SystemTests
{
	/// <summary>From the title (with "First" saved) to the stage map, then Home by its button.</summary>
	static void GoHome(GameRun run)
	{
		run.Do("click", "wait 2", "tap StageM/Bt_Home", "wait 2");
	}

	/// <summary>
	/// Returns the first line of shown that starts with head; First throws
	/// InvalidOperationException when no line does, which fails the test.
	/// </summary>
	static string Line(string shown, string head)
	{
		return shown.Split('\n').First(l => l.StartsWith(head));
	}

	[Fact]
	public void SignInGrantsTheDayRewardAndTheNextDayItsOwn()
	{
		var save = GameRun.NewSave();
		using (var run = new GameRun(save))
		{
			Assert.Contains("states UnSign,NULL", run.Do("key M", "wait 1", "show"));
			var shown = run.Do("tap Btn_OK", "wait 0.5", "show");
			Assert.Contains("PropFeedBack", Line(shown, "screens:"));
			Assert.Contains("slower 2  smaller 2", shown);
			Assert.Equal(2, run.Pref("sign_daystate_0"));
			Assert.Equal(0, run.Errors);
		}
		// One day later the same save can be signed again and pays the next day's reward, seen as
		// coins 1000 and a day count of 1.
		GameRun.Time.OffsetDays = 1;
		try
		{
			using (var run = new GameRun(save))
			{
				Assert.Contains("coins 1000", run.Do("key M", "wait 1", "tap Btn_OK", "show"));
				Assert.Equal(1, run.Pref("sign_daycount"));
				Assert.Equal(0, run.Errors);
			}
		}
		finally { GameRun.Time.OffsetDays = 0; }
	}

	[Fact]
	public void SigningTwiceADayIsRefusedAndASkippedDayRestartsAtDayZero()
	{
		var save = GameRun.NewSave();
		using (var run = new GameRun(save))
		{
			run.Do("key M", "wait 1", "tap Btn_OK");
			Assert.Contains("refuses", run.Do("tap Btn_OK"));
		}
		using (var run = new GameRun(save, ("First", 1)))
		{
			GoHome(run);
			// On Home the same refusal shows as a hidden OK button, and tapping it anyway is still
			// refused.
			Assert.Contains("OK hidden", run.Do("tap Bt_Sign", "wait 1", "show"));
			Assert.Contains("refuses", run.Do("tap Btn_OK"));
			Assert.Equal(0, run.Errors);
		}
		// Two days on, a day has been skipped and signing starts again at day 0; the counts read 4
		// because the save keeps the 2 of each from the first day-0 sign.
		GameRun.Time.OffsetDays = 2;
		try
		{
			using (var run = new GameRun(save))
			{
				Assert.Contains("sign: day 0  states UnSign,NULL", run.Do("key M", "wait 1", "show"));
				Assert.Contains("slower 4  smaller 4", run.Do("tap Btn_OK", "show"));
				Assert.Equal(0, run.Errors);
			}
		}
		finally { GameRun.Time.OffsetDays = 0; }
	}

	[Fact]
	public void GiftPacksOpenCloseAndOpenAgain()
	{
		using (var run = new GameRun(null, ("First", 1), ("Clover", "0")))
		{
			var shown = run.Do("key N", "wait 1", "show");
			Assert.Equal("popups: Gift, Cover", Line(shown, "popups:"));
			Assert.Contains("gift pack: Novice", shown);
			Assert.DoesNotContain("Gift", Line(run.Do("tap Gift_NO", "wait 1", "show"), "popups:"));
			shown = run.Do("key S", "wait 1", "show");
			Assert.Equal("popups: Gift, Cover", Line(shown, "popups:"));
			Assert.Contains("gift pack: Super", shown);
			run.Do("tap Gift_NO", "wait 1");
			GoHome(run);
			Assert.Contains("gift pack: Large", run.Do("tap Bt_LargeGift", "wait 1", "show"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void ARedeemCodeIsGrantedOnceAndAWrongOneRefused()
	{
		using (var run = new GameRun(null, ("First", 1), ("Clover", "0")))
		{
			GoHome(run);
			Assert.Contains("promptText=兑换码错误！", run.Do("tap Bt_GiftPackage", "type CodeInput WONTX1", "tap Bt_Confirm", "show"));
			// The right code grants 3000 coins and stores GiftPackage2 as "true"; another code
			// entered afterwards is refused as already redeemed, and the coins stay the same.
			var shown = run.Do("wait 1.5", "type CodeInput WONTA7", "tap Bt_Confirm", "show");
			Assert.Contains("promptText=恭喜，兑换成功！", shown);
			Assert.Contains("coins 3000", shown);
			Assert.Equal("true", run.PrefString("GiftPackage2"));
			shown = run.Do("wait 1.5", "type CodeInput WONTA8", "tap Bt_Confirm", "show");
			Assert.Contains("promptText=你已经兑换过了！", shown);
			Assert.Contains("coins 3000", shown);
			Assert.DoesNotContain("GiftPackage", Line(run.Do("tap Bt_Close", "show"), "screens:"));
			Assert.Equal(0, run.Errors);
		}
	}

	[Fact]
	public void TheTenthJumpUnlocksARowThatPaysOnceAndTheShareRewardComesOnceADay()
	{
		var save = GameRun.NewSave();
		using (var run = new GameRun(save))
		{
			run.Do("click", "wait 2", "tap Skip", "wait 2");
			// Ten J presses fill achievement row 0 to 10/10 and leave one reward ready to claim.
			run.Do(Enumerable.Repeat("key J", 10).ToArray());
			Assert.Contains("achievement prompt:", run.Do("show"));
			var rows = Line(run.Do("show"), "achievements");
			Assert.Contains(" 0:0 10/10 ", rows);
			Assert.EndsWith("ready 1", rows.TrimEnd());
			Assert.Equal(0, run.Errors);
		}
		// Reusing the save keeps the unclaimed row; Challenge_LV-1 is seeded to 9 first.
		using (var run = new GameRun(save, ("First", 1), ("Challenge_LV-1", 9)))
		{
			run.Do("click", "wait 2", "tap ChooseLv/AchievementBt");
			// The trailing spaces keep these checks from matching longer numbers such as coins
			// 1000 or clovers 70.
			Assert.Contains("coins 100 ", run.Do("tap Achievement0/Button", "show"));
			Assert.Contains("refuses", run.Do("tap Achievement0/Button"));
			Assert.Contains("clovers 5 ", run.Do("tap Achievement9/Button", "wait 1", "show"));
			Assert.Contains("clovers 7 ", run.Do("tap Bt_Share", "show"));
			// The share reward adds 2 clovers once; a second share on the same day, through either
			// button, leaves the count at 7.
			Assert.Contains("clovers 7 ", run.Do("tap Bt_Share", "tap Bt_UmengShare", "show"));
			Assert.Equal(0, run.Errors);
		}
	}
}
