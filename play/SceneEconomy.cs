// The host's scene, economy part: the props popup (End_Prop) and its button on Home, the
// skill and trail shop, the star chest with its floating tip, and the star target; `show` prints
// the open tabs, the chosen skill and trail, and the tips in flight.
using System;
using UnityEngine;

public static partial class Scene
{
	static partial void BuildEconomy()
	{
		BuildProp();
		BuildShop();
		BuildChest();
		BuildStarTarget();
	}

	/// <summary>A tab button (a tk2dSprite) sending method to target, with its title.</summary>
	static tk2dSprite Tab(string name, GameObject parent, GameObject target, string method, out GameObject title)
	{
		var tab = Button(name, parent, target, method).gameObject;
		title = Obj(name.ToLower() + "title", tab);
		return tab.GetComponent<tk2dSprite>();
	}

	/// <summary>A counter label that ShowNum keeps up to date.</summary>
	static void Count(string name, GameObject parent, ShowNum.Show s)
	{
		Label(name, parent).gameObject.AddComponent<ShowNum>().s = s;
	}

	/// <summary>The props popup: buy props (tab prop), clovers for coins (tab coin), clovers for
	/// money (tab shop, hidden while billing is off). Opened by Bt_Prop on Home.</summary>
	static void BuildProp()
	{
		var p = root(SceneCtrl.SceneName.Prop);
		var ep = p.GetComponent<End_Prop>();
		ep.StageM = choose.StageM;
		ep.NoClick = Obj("NoClick", p, false);
		ep.Tag1 = Tab("Tag1", p, p, "ShowProp", out ep.tag1title);
		ep.Tag2 = Tab("Tag2", p, p, "ShowCoin", out ep.tag2title);
		ep.Tag3 = Tab("Tag3", p, p, "ShowShop", out ep.tag3title);
		ep.prop = Obj("prop", p);
		ep.coin = Obj("coin", p, false);
		ep.shop = Obj("shop", p, false);
		string[] props = { "smaller", "slower", "shield" };
		ep.equppied = new GameObject[3];
		ep.price = new GameObject[3];
		ep.use = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			var b = Button(props[i], ep.prop, p, "PropBuy").gameObject;
			b.AddComponent<CheckProp>().mProp = (CheckProp.Prop)Enum.Parse(typeof(CheckProp.Prop), props[i], true);
			ep.equppied[i] = Sprite("equppied", b, false);
			ep.price[i] = Sprite("price", b, false);
			ep.use[i] = Sprite("use", b, false);
			Count(props[i] + "Num", b, (ShowNum.Show)Enum.Parse(typeof(ShowNum.Show), props[i], true));
		}
		foreach (var coins in new[] { 1000, 5300, 10600, 22000 })
			Button("Buy" + coins, ep.coin, p, "CoinBuy");
		var pack = Button("1buy60", ep.shop, p, "ShopBuy").gameObject.AddComponent<NeedMoney>();
		pack.mMoney = 60;
		pack.pay2Moneys = new[] { new NeedMoney.Pay2Money { money = 6 } };
		Count("CoinNum", p, ShowNum.Show.Coin);
		Count("CloverNum", p, ShowNum.Show.Clover);
		Button("Bt_close", p, p, "Bt_close");
		Button("Bt_Prop", root(SceneCtrl.SceneName.Home), buttonM, "Prop_Open");
	}

	/// <summary>Three state marks of a shop item: equipped, price, have.</summary>
	static void Marks(GameObject item, GameObject[] equipped, GameObject[] price, GameObject[] have, int i)
	{
		equipped[i] = Sprite("equipped", item, false);
		price[i] = Sprite("price", item, false);
		have[i] = Sprite("have", item, false);
	}

	/// <summary>The skill and trail shop, opened by Bt_Shop on the level list.</summary>
	static void BuildShop()
	{
		var s = root(SceneCtrl.SceneName.Shop);
		var sc = s.GetComponent<ShopCtrl>();
		sc.shop = Obj("shop", s);
		sc.Tag1 = Tab("Tag1", sc.shop, s, "ShowSkill", out sc.tag1title);
		sc.Tag2 = Tab("Tag2", sc.shop, s, "ShowTrail", out sc.tag2title);
		sc.StartSet = root(SceneCtrl.SceneName.StartLvTip);
		Button("Bt_close", sc.shop, s, "Bt_close");

		sc.skill = Obj("skill", sc.shop);
		var sd = sc.skill.AddComponent<SkillDate>();
		string[] skills = { "turn", "stay", "crash", "power" };
		sd.equipped = new GameObject[4];
		sd.price = new GameObject[4];
		sd.have = new GameObject[4];
		for (int i = 0; i < 4; i++)
			Marks(Button(skills[i], sc.skill, sc.skill, "UnLock").gameObject, sd.equipped, sd.price, sd.have, i);
		sd.choose = Sprite("choose", sc.skill).GetComponent<tk2dSprite>();
		sd.IfPay = Obj("IfPay", sc.skill, false);
		sd.IfPay.transform.localScale = new Vector3(1, 0, 1);
		sd.BuyGo = Button("BuyGo", sd.IfPay, sc.skill, "SkillClick").gameObject;
		Button("CloseUnLock", sd.IfPay, sc.skill, "CloseUnLock");
		var progress = Obj("Progress", sd.IfPay).AddComponent<UnlockSkillProgress>();
		progress.Num = PlainLabel("Num", progress.gameObject);
		var pro = Obj("pro", progress.gameObject);
		pro.AddComponent<Renderer>();
		progress.pro = pro.AddComponent<tk2dClippedSprite>();
		progress.Skill1 = Sprite("Skill1", progress.gameObject);
		progress.Skill2 = Sprite("Skill2", progress.gameObject);
		progress.Skill3 = Sprite("Skill3", progress.gameObject);
		progress.yuan1 = Sprite("yuan1", progress.gameObject);
		progress.yuan3 = Sprite("yuan3", progress.gameObject);

		sc.trail = Obj("trail", sc.shop, false);
		var td = sc.trail.AddComponent<TrailDate>();
		td.equipped = new GameObject[3];
		td.price = new GameObject[3];
		td.have = new GameObject[3];
		for (int i = 0; i < 3; i++)
			Marks(Button("0" + i + "Trail" + i, sc.trail, sc.trail, "TrailClick").gameObject, td.equipped, td.price, td.have, i);
		td.choose = Sprite("choose", sc.trail).GetComponent<tk2dSprite>();

		// The skill prompt fades in over the skill button when a prop is picked up.
		var prompt = Obj("SkillPrompt", skill.gameObject);
		prompt.AddComponent<Renderer>();
		prompt.AddComponent<SkillPrompt>();
		Button("Bt_Shop", choose.Lv, buttonM, "Shop_Open");
	}

	/// <summary>The star chest on the level list, the TipsSystem and its "Tips/Tip" prefab.</summary>
	static void BuildChest()
	{
		var chest = Button("Reward", choose.Lv, null, "GetReward");
		chest.sendMessageTarget = chest.gameObject;
		chest.gameObject.AddComponent<Animation>();
		var reward = chest.gameObject.AddComponent<RewardCtrl>();
		reward.Num = Obj("Num", chest.gameObject);
		reward.StarNum = Label("StarNum", reward.Num);

		Obj("TipsSystem").AddComponent<BelviNia.Common.TipsSystem>();
		var tipGo = Obj("Tip");
		var tip = tipGo.AddComponent<Tip>();
		tip.image = Obj("Image", tipGo).AddComponent<SpriteRenderer>();
		tip.text = Label("Label", tipGo);
		tip.images = Many(2, i => new UnityEngine.Sprite { name = "Tip" + i });
		Resources.Register("Tips/Tip", Engine.MakeAsset(tipGo));
	}

	/// <summary>The star target (stars still needed for the next chapter) and its button on the
	/// stage map.</summary>
	static void BuildStarTarget()
	{
		var st = root(SceneCtrl.SceneName.StarTarget);
		var ctrl = st.AddComponent<StarTargetCtrl>();
		ctrl.starT = Label("starT", st);
		ctrl.jiesuoGo = Obj("jiesuo", st);
		Button("Bt_BuyStage", ctrl.jiesuoGo, buttonM, "BuyStage");
		Button("Bt_GetStar", st, st, "GetStar");
		Button("Bt_CloseStarTarget", st, buttonM, "CloseStarTarget");
		Button("Bt_StarTarget", choose.StageM, buttonM, "StarTarget");
	}
}

public static partial class Show
{
	static partial void ShowEconomy()
	{
		var roots = SceneCtrl.Instance.gameObjs;
		var line = "skill " + SkillDate.SkillID + "  trail " + PlayerPrefs.GetInt("Trail_Show");
		var prop = roots[(int)SceneCtrl.SceneName.Prop].GetComponent<End_Prop>();
		if (prop.gameObject.activeSelf)
			line += "  props tab " + (prop.prop.activeSelf ? "prop" : prop.coin.activeSelf ? "coin" : "shop");
		var shop = roots[(int)SceneCtrl.SceneName.Shop].GetComponent<ShopCtrl>();
		if (shop.gameObject.activeSelf)
			line += "  shop tab " + (shop.skill.activeSelf ? "skill" : "trail")
				+ (shop.skill.GetComponent<SkillDate>().IfPay.activeSelf ? ", unlock " + SkillDate.s : "");
		var tips = SingletonBehaviour<BelviNia.Common.TipsSystem>.Instance.GetComponentsInChildren<Tip>();
		if (tips.Length > 0) line += "  tips " + tips.Length;
		Console.WriteLine(line);
	}
}
