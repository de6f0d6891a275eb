// The host's scene, economy part: the props popup (End_Prop) and its button over the chooser, the
// skill and trail shop, the star chest with its floating tip, and the star target; `show` prints
// the open tabs, the chosen skill and trail, and the tips in flight.
using System;
using UnityEngine;

public static partial class Scene
{
	static partial void BuildEconomy()
	{
		BuildProp();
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
	/// money (tab shop, hidden while billing is off). Opened by Bt_Prop on the chooser.</summary>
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
		Button("Bt_Prop", chooseLv, buttonM, "Prop_Open");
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
		Console.WriteLine(line);
	}
}
