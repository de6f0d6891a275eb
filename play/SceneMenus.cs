// The menu screens (issue 6): the plot, the Home screen, the chooser's stage markers, page covers
// and hard-mode buttons, the settings gear and SetGame, the language pairs; and what `show` prints
// for them.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	static partial void BuildMenus()
	{
		// Plot: pages Plot1..Plot4 are blank clips of its Animation.
		var plot = root(SceneCtrl.SceneName.Plot);
		// Four empty clips named Plot1 to Plot4 on the plot root's Animation. Next and Skip send
		// to the plot root, where PlotCtrl sits.
		var pages = plot.AddComponent<Animation>();
		for (int i = 1; i <= 4; i++) pages.AddClip(new AnimationClip(), "Plot" + i);
		plot.AddComponent<PlotCtrl>();
		Button("Next", plot, plot, "NextClick");
		Button("Skip", plot, plot, "pass");

		// Home, reached from the stage map.
		Button("Bt_Home", choose.StageM, buttonM, "HomeOnClick");
		// Both send to ButtonM: Bt_Home from the stage map, Bt_Challenge from the Home root.
		Button("Bt_Challenge", root(SceneCtrl.SceneName.Home), buttonM, "ChallengeOnClick");

		// Stage markers: star count and lock (ShowStar), names hidden under the lock (StageBt).
		var names = new GameObject[2][];
		// names[0] collects each marker's NameC and names[1] its NameE, for LanguageCtrl below.
		names[0] = new GameObject[choose.Stagenum.Length];
		names[1] = new GameObject[choose.Stagenum.Length];
		for (int i = 0; i < choose.Stagenum.Length; i++)
		{
			var marker = choose.Stagenum[i];
			marker.AddComponent<tk2dTextMesh>();
			var star = marker.AddComponent<ShowStar>();
			// ShowStar's stage is the marker index cast to the enum. The lock sprite doubles as
			// StageBt's cover, and the tk2dTextMesh is where ShowMenus reads the star count.
			star.s = (ShowStar.stage)i;
			star.Lock = Sprite("Lock", marker);
			var bt = marker.AddComponent<StageBt>();
			bt.Cover = star.Lock;
			bt.Name = new[] { names[0][i] = Sprite("NameC", marker), names[1][i] = Sprite("NameE", marker) };
		}
		// The second page of each stage's list stays covered until its level 13 opens.
		for (int i = 0; i < choose.StageLv.Length; i++)
		{
			// The cover goes on the Pages strip at x 6, the second page's origin, one unit nearer
			// the camera; 13 is the first level on that page. StageS0 gets no cover.
			var cover = Sprite("Unlock", choose.StageLv[i].transform.Find("Pages").gameObject).AddComponent<Unlock>();
			cover.transform.localPosition = new Vector3(6, 0, -1);
			cover.s = Unlock.Style.StageLv;
			cover.Stage = i;
			cover.UnlockTarget = 13;
		}

		// Hard mode: one background for both scripts, transparent until Main_Hard fades it in.
		buttons.BG_Hard = choose.BG_Hard;
		// Alpha 0 leaves the shared background unseen; ButtonCtrl and ChallengeChoose hold the
		// same object.
		choose.BG_Hard.renderer.material.color = new Color(1, 1, 1, 0);
		var hard = Button("Bt_Hard", choose.Lv, buttonM, "Main_Hard").gameObject.AddComponent<Bt_Hard>();
		hard.NameC = Sprite("NameC", hard.gameObject);
		hard.NameE = Sprite("NameE", hard.gameObject);
		var normal = Button("Bt_Normal", choose.Lv, buttonM, "Main_Normal").gameObject.AddComponent<Bt_Normal>();
		normal.NameC = Sprite("NameC", normal.gameObject);
		normal.NameE = Sprite("NameE", normal.gameObject);

		// Settings gear on the stage map: its panel holds the music switch and opens SetGame.
		var gear = Button("Bt_Set", choose.StageM, null, "SetOnClick").gameObject;
		// The gear is built with no target and then pointed at itself, since it does not yet exist
		// when Button is called. SetCtrl on the gear receives SetOnClick and Set_Game.
		gear.GetComponent<tk2dUIItem>().sendMessageTarget = gear;
		var set = gear.AddComponent<SetCtrl>();
		set.Set_choose = Obj("Set_choose", gear);
		set.opensize = -2.2f;
		buttons.music = Button("Bt_Music", set.Set_choose, buttonM, "MusicOnOff").GetComponent<tk2dSprite>();
		Button("Bt_SetGame", set.Set_choose, gear, "Set_Game");
		var setGame = root(SceneCtrl.SceneName.SetGame);
		// The two style buttons sit at x -2.9 and x 1.25. ShowMenus compares the selector's x
		// against these same values to name the style.
		Button("CtrlStyle1", setGame, buttonM, "Set_GameStyle").transform.localPosition = new Vector3(-2.9f, 0, 0);
		Button("CtrlStyle2", setGame, buttonM, "Set_GameStyle").transform.localPosition = new Vector3(1.25f, 0, 0);
		Button("Bt_SetClose", setGame, buttonM, "Set_GameClose");
		buttons.CtrlStyleChoose = set.CtrlStyleChoose = Sprite("CtrlStyleChoose", setGame);
		var title = PlainLabel("SetT", setGame).gameObject.AddComponent<TextContent>();
		title.Chinese = "操控方式";
		title.English = "Controls";

		// Objects in two languages (keys Z and X switch).
		var language = (LanguageCtrl)UnityEngine.Object.FindObjectOfType(typeof(LanguageCtrl));
		// Found by type, this is the LanguageCtrl Build created. The hard and normal names fill
		// the first pair and the stage-marker names the second.
		language.Chinese = new[] { hard.NameC, normal.NameC };
		language.English = new[] { hard.NameE, normal.NameE };
		language.Chinese2 = names[0];
		language.English2 = names[1];
	}
}

public static partial class Show
{
	static partial void ShowMenus()
	{
		var choose = ChallengeChoose.Instance;
		// The stage-map branch wins when both are on; the level branch runs only when StageM is
		// off.
		if (choose != null && choose.gameObject.activeInHierarchy && choose.StageM.activeSelf)
		{
			// Stage N's marker is at index N + 1, matching the Stage-1 to Stage2 naming.
			var marker = choose.Stagenum[ChallengeChoose.StageN + 1];
			Console.WriteLine(string.Format("chooser: stage map, stage {0} {1} stars {2}, BG_Hard alpha {3}", ChallengeChoose.StageN,
				marker.GetComponent<ShowStar>().Lock.activeSelf ? "locked" : "open", marker.GetComponent<tk2dTextMesh>().text,
				choose.BG_Hard.renderer.material.color.a));
		}
		else if (choose != null && choose.gameObject.activeInHierarchy && choose.Lv.activeSelf)
		{
			// Without true, these searches see only active objects, so the strip found belongs to
			// the open level page. The strip slides left by Distance_page per page, so an x of -6
			// gives page 1, printed as 2.
			var strip = choose.Lv.GetComponentsInChildren<ChangePage>().First();
			int page = (int)Math.Round(-strip.transform.localPosition.x / strip.Distance_page);
			var covered = strip.GetComponentsInChildren<Unlock>().Any() ? ", page 2 covered" : "";
			Console.WriteLine(string.Format("chooser: levels of stage {0}, page {1}/{2}, {3}, BG_Hard alpha {4}{5}", ChallengeChoose.StageN,
				page + 1, strip.Page_Max, ButtonCtrl.bo_hard ? "hard" : "normal", choose.BG_Hard.renderer.material.color.a, covered));
			// Keeps the buttons whose x rounds to the current page. Level buttons drop their Lv
			// prefix and print either open, with a count of their stars whose spriteId is 4, or
			// locked when the collider is off. Other buttons print by name.
			var levels = strip.GetComponentsInChildren<tk2dUIItem>()
				.Where(b => (int)Math.Round(b.transform.localPosition.x / strip.Distance_page) == page)
				.Select(b => b.GetComponent<ChallengeLvBt>() == null ? b.name : b.name.Substring(2) + (b.collider.enabled ? " open " + b.GetComponent<ChallengeLvBt>().star.Count(s => s.spriteId == 4) + "*" : " locked"));
			Console.WriteLine("levels: " + string.Join(" | ", levels));
		}
		var help = (Help1)UnityEngine.Object.FindObjectOfType(typeof(Help1));
		if (help != null)
			Console.WriteLine(string.Format("tutorial tip: HelpT alpha {0:0.0}  HelpT2 alpha {1:0.0}", help.HelpT.renderer.material.color.a, help.HelpT2.renderer.material.color.a));
		var buttons = SceneCtrl.Instance.btnManager;
		// The selector's x is compared exactly to -2.9 and 1.25, the values the style buttons are
		// placed at; any other position prints its x.
		var x = buttons.CtrlStyleChoose.transform.localPosition.x;
		Console.WriteLine(string.Format("settings: Music {0} ({1})  music {2}  effects {3}  style {4} (selector at {5})  language {6}",
			PlayerPrefs.GetInt("Music"), buttons.music.Collection.spriteNames[buttons.music.spriteId],
			PlayerPrefsController.Instance.bgMusicState, PlayerPrefsController.Instance.soundEffectState, SetCtrl.CtrlStyle,
			x == -2.9f ? "style 1" : x == 1.25f ? "style 2" : "x " + x, LanguageCtrl.LanguageID == 1 ? "English" : "Chinese"));
	}
}
