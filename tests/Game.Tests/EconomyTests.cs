using Xunit;

/// <summary>Jobs 13, 14, 15, 17 and 21: shop, props popup, star chest, star target, save data.</summary>
public class EconomyTests
{
	static GameRun Chooser(string save = null, params (string key, object value)[] prefs)
	{
		var run = new GameRun(save, prefs);
		run.Do("click", "wait 2");
		return run;
	}

	/// <summary>Billing shown (the SDK state a paying build has); it still answers unpaid.</summary>
	static void BillingShown(GameRun run)
	{
		run.Set("GameAddSet", "sdkState", System.Enum.Parse(run.Type("GameSDKState"), "Pay"));
	}

	[Fact]
	public void PropsOverThePickerBuyWithCoinsAndCloversForCoinsAndRefuseWithoutFunds()
	{
		using (var run = Chooser(null, ("First", 1), ("Coin", "900"), ("Clover", "15")))
		{
			BillingShown(run);
			run.Do("tap Bt_Prop", "wait 1", "tap prop/slower");
			Assert.Equal(100, run.Get("DateCtrl", "Coin"));
			Assert.Equal(1, run.Get("DateCtrl", "Slower"));
			var shown = run.Do("tap prop/smaller", "show");
			Assert.Contains("props tab coin", shown);
			Assert.Contains("coins 100  clovers 15  shield 0  slower 1  smaller 0", shown);
			Assert.Contains("coins 1100  clovers 5", run.Do("tap coin/Buy1000", "show"));
			shown = run.Do("tap coin/Buy1000", "show");
			Assert.Contains("coins 1100  clovers 5", shown);
			Assert.Contains("props tab shop", shown);
			Assert.Contains("PayAndroid 6 四叶草1: unpaid", run.Do("tap shop/1buy60"));
			Assert.Equal(5, run.Get("DateCtrl", "Clover"));
			Assert.Equal(0, run.Errors);
		}
	}
}
