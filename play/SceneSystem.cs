// The host's scene, system part: the sign-in feedback (PropFeedBack), the gift panel's NO button, the
// redeem-code page (GiftPackage), the achievement rows and share panel, and the Home buttons that open
// them (sign-in, large gift, redeem code, achievements). `show` prints their state (ShowSystem).
using System;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	static partial void BuildSystem()
	{
		var home = root(SceneCtrl.SceneName.Home);
		var sign = systemModel.systemTrans[(int)SystemModel.SystemID.Sign].gameObject;
		var gift = systemModel.systemTrans[(int)SystemModel.SystemID.Gift].gameObject;
		Button("Bt_Sign", home, sign, "Show");
		Button("Bt_LargeGift", home, system, "ShowLargeGift");
		Button("Bt_GiftPackage", home, buttonM, "OpenGiftPackage");
		Button("Gift_NO", gift, gift, "HandleBtnNO");

		// Sign-in feedback: one blank sprite per day and language (ten per language).
		var feedback = root(SceneCtrl.SceneName.PropFeedBack);
		var fb = feedback.AddComponent<PropFeedBack>();
		fb.GetProps = Many(17, i => new UnityEngine.Sprite { name = "GetProp" + i });
		fb.BG = Sprite("BG", feedback);
		fb.Prop = Obj("Prop", feedback);
		fb.Prop.AddComponent<SpriteRenderer>();

		// Redeem codes
		var codes = root(SceneCtrl.SceneName.GiftPackage);
		var package = codes.AddComponent<GiftPackage>();
		package.inputText = Obj("CodeInput", codes).AddComponent<tk2dUITextInput>();
		package.promptText = PlainLabel("promptText", codes);
		Button("Bt_Confirm", codes, codes, "CheckPassword");
		Button("Bt_Close", codes, buttonM, "CloseGiftPackage");

		// Achievements: the rows set their targets when the title opens the screen.
		var ach = root(SceneCtrl.SceneName.Achievement);
		var achCtrl = ach.GetComponent<AchievementCtrl>();
		achCtrl.ShareScene.transform.localScale = new Vector3(1, 0, 1);
		Button("Bt_Share", achCtrl.ShareScene, ach, "Share");
		Button("Bt_CloseShare", achCtrl.ShareScene, ach, "CloseShare");
		for (int i = 0; i < 19; i++)
		{
			var row = Obj("Achievement" + i, achCtrl.Content, false).AddComponent<Achievement>();
			// Counters (0-8) have three tiers; stage clears (9-18) one: all levels of a stage, or all
			// its stars (8 levels in the first stage, 24 in the others, 3 stars a level).
			int levels = i == 9 || i == 10 ? 8 : 24;
			int step = i == 4 ? 800 : 10;
			row.target = i <= 8 ? new[] { step, step * 10, step * 100 } : new[] { i % 2 == 1 ? levels : levels * 3 };
			row.reward = i <= 8 ? new[] { "j100", "j500", "c5" } : new[] { "c5" };
			row.achievelv = row.target.Length;
			row.Coin = Sprite("Coin", row.gameObject);
			row.Clover = Sprite("Clover", row.gameObject);
			row.titleT = Label("titleT", row.gameObject);
			row.rewardT = Label("rewardT", row.gameObject);
			row.Reward = Label("Reward", row.gameObject);
			row.targetT = Label("targetT", row.gameObject);
			row.progressT = Label("progressT", row.gameObject);
			row.Button = Button("Button", row.gameObject, row.gameObject, "GetReward").GetComponent<tk2dSprite>();
			row.achieveLV = Sprite("achieveLV", row.gameObject).GetComponent<tk2dSprite>();
			row.gameObject.SetActive(true);
		}
		AchievementButton(home);
		AchievementButton(chooseLv);

		// The share buttons where ButtonCtrl shows and hides them
		Button("Bt_UmengShare", buttons.ShareObj[0], buttonM, "ShowUmengShare");
		Button("Bt_Video", buttons.ShareObj[1], buttonM, "ShowVideo");
	}

	static void AchievementButton(GameObject parent)
	{
		var bt = Button("AchievementBt", parent, buttonM, "ShowAchievement").gameObject;
		bt.AddComponent<Animation>();
		bt.AddComponent<AchievementBt>();
	}
}

public static partial class Show
{
	static partial void ShowSystem()
	{
		var sign = SingletonBehaviour<SignModel>.Instance;
		if (sign.transform.localScale.x != 0)
			Console.WriteLine("sign: day " + sign.signDaysCount + "  states " + string.Join(",", sign.SignDaysState.Select(s => s.signID))
				+ "  OK " + (SingletonBehaviour<SystemModel>.Instance.Sign.Btn_OK.gameObject.activeInHierarchy ? "open" : "hidden"));
		if (GameObject.Find("Gift") != null)
			Console.WriteLine("gift pack: " + typeof(GiftModel).GetField("mGiftID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
		foreach (var p in Resources.FindObjectsOfTypeAll(typeof(AchievementPrompt)).Cast<AchievementPrompt>().Where(p => p.gameObject.activeInHierarchy))
			Console.WriteLine("achievement prompt: " + p.nameT.text);
		Console.WriteLine("achievements (tier progress/target): " + string.Join("  ", Enumerable.Range(0, DateCtrl.Achieve.Count)
			.Select(i => i + ":" + DateCtrl.Achieve[i] + " " + DateCtrl.Target[i] + "/" + DateCtrl.AchieveTarget[i])) + "  ready " + DateCtrl.AchieveNum);
	}
}
