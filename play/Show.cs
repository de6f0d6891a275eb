// The host's `show` command: the open screens (active SceneCtrl roots and popups), the texts they
// show, and the counters.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Show
{
	// Each group of screens prints its state from its own Scene*.cs file.
	static partial void ShowMenus();
	static partial void ShowLevel();
	static partial void ShowEconomy();
	static partial void ShowSystem();
	static partial void ShowBosses();
	static partial void ShowServices();

	/// <summary>Objects outside the screen roots that open over them.</summary>
	static readonly string[] Popups = { "Gift", "Sign", "Cover", "CG", "TipsObj", "MaskObj", "Change", "C_die(Clone)", "NoPower" };

	public static void Print()
	{
		var open = new List<GameObject>();
		foreach (var go in SceneCtrl.Instance.gameObjs)
			if (go.activeInHierarchy) open.Add(go);
		var popups = Popups.Select(GameObject.Find).Where(g => g != null && g.transform.localScale.x != 0).ToList();
		Console.WriteLine("screens: " + string.Join(", ", open.Select(g => g.name)));
		Console.WriteLine("popups: " + string.Join(", ", popups.Select(g => g.name)));
		foreach (var go in open.Concat(popups))
		{
			var texts = go.GetComponentsInChildren<tk2dTextMesh>().Select(t => t.name + "=" + t.text)
				.Concat(go.GetComponentsInChildren<TextMesh>().Select(t => t.name + "=" + t.text))
				.Where(t => !t.EndsWith("="));
			if (texts.Any()) Console.WriteLine("  " + go.name + ": " + string.Join(" | ", texts));
		}
		Console.WriteLine(string.Format("coins {0}  clovers {1}  shield {2}  slower {3}  smaller {4}  power {5}  score {6}  stars {7}",
			DateCtrl.Coin, DateCtrl.Clover, DateCtrl.Shield, DateCtrl.Slower, DateCtrl.Smaller, Power.power_left, DateCtrl.Score, DateCtrl.StarAll));
		Console.WriteLine(string.Format("level {0}  stage {1}  unlocked S0:{2} S1:{3} S2:{4} S3:{5}  first {6}",
			ChallengeCtrl.ChallengeLv, ChallengeChoose.StageN, PlayerPrefs.GetInt("Challenge_LV-1"), PlayerPrefs.GetInt("Challenge_LV0"),
			PlayerPrefs.GetInt("Challenge_LV1"), PlayerPrefs.GetInt("Challenge_LV2"), PlayerPrefs.HasKey("First") ? "yes" : "no"));
		ShowMenus();
		ShowLevel();
		ShowEconomy();
		ShowSystem();
		ShowBosses();
		ShowServices();
	}
}
