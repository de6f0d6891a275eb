// The host's challenge-level screens (jobs 5-7), built in code as the game's scene holds them: the
// level tip (ToolTip), the player's power (Power), Success, End, Pause, Prompt, the revive prefab
// "C_die" (PlayerDie) and the blank placeholder levels that Resources.Load hands ChallengeCtrl.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	/// <summary>Optional content per placeholder level, keyed by its Resources path (e.g.
	/// "StageLv/Stage1/Stage1_Lv3"): called with the level's root after the template is built.
	/// Entries added by any Build* group are in place, as the levels are built last.</summary>
	public static readonly Dictionary<string, Action<GameObject>> LevelFill = new Dictionary<string, Action<GameObject>>();

	/// <summary>Registers every level path ChallengeCtrl loads: StageS0 1..8 and Stage1..3 1..24.</summary>
	static void BuildLevels()
	{
		for (int i = 1; i <= 8; i++) Level("StageLv/StageS0/StageS0_Lv" + i, false);
		for (int s = 1; s <= 3; s++)
			for (int i = 1; i <= 24; i++) Level("StageLv/Stage" + s + "/Stage" + s + "_Lv" + i, true);
	}

	/// <summary>The placeholder level: start on the left, a star on the first hop, the key (x 1)
	/// and the door (x 3) on the way right, and a thorny ceiling that a careless flight hits. The
	/// floor is Main_Challenge's Land.</summary>
	static void Level(string path, bool stage)
	{
		var root = Obj(path.Substring(path.LastIndexOf('/') + 1));
		var start = new Vector3(-3.5f, -1.6f, 0);
		Vector3 key = new Vector3(1, -1.6f, 0), door = new Vector3(3, -1.5f, 0);
		GameObject[] parts;
		if (stage)
		{
			var c = root.AddComponent<ChallengeLVCtrl>();
			c.Start_Position = start; c.Key_Position = key; c.Door_Position = door;
			parts = new[] { c.N = Obj("N", root), c.H = Obj("H", root) };
		}
		else
		{
			var c = root.AddComponent<ChallengeSLVCtrl>();
			c.Start_Position = start; c.Key_Position = key; c.Door_Position = door;
			parts = new[] { root };
		}
		foreach (var part in parts)
		{
			var star = Sprite("Star", part, true);
			star.tag = "star";
			star.transform.position = new Vector3(-1.5f, -1f, 0);
			var box = star.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(0.8f, 1.2f, 1);
			star.AddComponent<Star>().star_explode = Particles("star_explode", star);
			var thorns = Obj("Thorns", part, true, "touch_die");
			thorns.transform.position = new Vector3(0, 0.8f, 0);
			thorns.AddComponent<BoxCollider>().size = new Vector3(14, 0.8f, 1);
		}
		Action<GameObject> fill;
		if (LevelFill.TryGetValue(path, out fill)) fill(root);
		Resources.Register(path, Engine.MakeAsset(root));
	}

	static partial void BuildLevel()
	{
		var power = playerCtrl.PowerM.AddComponent<Power>();
		power.power1 = Particles("power1", playerCtrl.PowerM);
		power.power2 = Particles("power2", playerCtrl.PowerM);

		// Level tip: level number, skill, props taken from stock, Start and cancel.
		var tipGo = root(SceneCtrl.SceneName.StartLvTip);
		var tip = tipGo.GetComponent<ToolTip>();
		tip.LVNum = Label("LVNum", tipGo);
		tip.TurnTrans = Sprite("Turn", tipGo).transform;
		tip.StayTrans = Sprite("Stay", tipGo).transform;
		tip.CrashTrans = Sprite("Crash", tipGo).transform;
		foreach (var p in new[] { "slower", "shield", "smaller" }) Button(p, tipGo, tipGo, "PropBuy");
		Button("Bt_Start", tipGo, buttonM, "GameLVStart");
		Button("Bt_Cancel", tipGo, tipGo, "Hide");

		// Success: its panel slides in; the buttons wake once the stars have shown.
		var success = root(SceneCtrl.SceneName.Success);
		var sc = success.GetComponent<SuccessCtrl>();
		var panel = sc.Challenge = Obj("Challenge", success, false);
		sc.GetStay = Sprite("GetStay", panel, false);
		sc.GetCrash = Sprite("GetCrash", panel, false);
		sc.T_currenttime = PlainLabel("T_currenttime", panel);
		sc.T_recordtime = PlainLabel("T_recordtime", panel);
		sc.GetStar = Many(3, i => Sprite("GetStar" + i, panel, false));
		sc.moneyT = Label("moneyT", panel);
		sc.moneyP = Sprite("moneyP", panel, false);
		sc.PleaseWait = Sprite("PleaseWait", panel, false);
		sc.Bt_Next = Button("Bt_Next", panel, buttonM, "Success_Next").gameObject;
		sc.Bt_Restart = Button("Bt_Restart", panel, buttonM, "RestartOnClick").gameObject;
		sc.ThreeBt = new[] { sc.Bt_Next, sc.Bt_Restart, Button("Bt_Back", panel, buttonM, "Success_Back").gameObject };
		sc.ShareVideo = Sprite("ShareVideo", panel);
		sc.ShareVideo.AddComponent<BoxCollider>();
		sc.PropBt = Sprite("PropBt", panel);
		sc.PropBt.AddComponent<BoxCollider>();

		// End: the boss panel (score, record) and the challenge panel, each with restart and back.
		var end = root(SceneCtrl.SceneName.End);
		var ec = end.GetComponent<EndCtrl>();
		ec.Thistle = Obj("Thistle", end, false);
		ec.newRecord = Sprite("newRecord", ec.Thistle, false);
		ec.scoreT = Label("scoreT", ec.Thistle);
		ec.recordT = Label("recordT", ec.Thistle);
		ec.Challenge = Obj("Challenge", end, false);
		foreach (var p in new[] { ec.Thistle, ec.Challenge })
		{
			Button("Bt_Restart", p, buttonM, "RestartOnClick");
			Button("Bt_Back", p, buttonM, "Success_Back");
		}

		// The revive offer spawned where the player died.
		var die = Obj("C_die");
		var pd = playerCtrl.P_Die = die.AddComponent<PlayerDie>();
		pd.ReviveT = PlainLabel("ReviveT", die);
		pd.clover = Sprite("clover", die);
		pd.player = Sprite("player", die);
		pd.Bt_relive = Button("Bt_relive", die, die, "Relive").gameObject;
		pd.price = Label("price", die);
		pd.RelivePrice = Label("RelivePrice", die);
		var rtime = Obj("Rtime", die);
		rtime.AddComponent<Renderer>();
		pd.Rtime = rtime.AddComponent<tk2dClippedSprite>();
		Engine.MakeAsset(die);

		// The first death's free revive, over the tutorial mask.
		Button("Bt_relive", occlusion.MaskOther.gameObject, occlusion.gameObject, "Relive");

		// Prompt after a stage's last level.
		var prompt = root(SceneCtrl.SceneName.Prompt);
		prompt.transform.position = new Vector3(0, 0, -1.5f);
		var pc = prompt.GetComponent<PromptCtrl>();
		pc.bg = Sprite("bg", prompt);
		Button("Bt_Close", prompt, prompt, "Bt_Close");
		Button("Bt_Challenge", prompt, prompt, "MoveToChallenge");

		// Pause: PauseCtrl sits on the play plane, its content in front of it.
		var pauseRoot = root(SceneCtrl.SceneName.Pause);
		var com = pauseRoot.GetComponent<PauseCtrl>().Pause_Com = Obj("Pause_Com", pauseRoot, false);
		com.transform.localPosition = new Vector3(0, 0, -1.5f);
		com.AddComponent<Animation>();
		com.AddComponent<Pause_Common>();
		Button("Bt_Play", com, buttonM, "Pause_Play");
		Button("Bt_Home", com, buttonM, "Pause_Back");
		Button("Bt_Restart", com, buttonM, "RestartOnClick");
	}
}

public static partial class Show
{
	static partial void ShowLevel()
	{
		Console.WriteLine("time scale " + Time.timeScale);
		var ctrl = SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Challenge].GetComponent<ChallengeCtrl>();
		if (ctrl.gameObject.activeSelf && !ctrl.ChooseLv.activeSelf)
			Console.WriteLine(string.Format("play: stars taken {0}  key {1}  door {2}  alive {3}  player x {4:F1} facing {5} y {6:F1}",
				Star.star_getnum, ctrl.Key.activeSelf ? "waiting" : "taken",
				ctrl.Door.GetComponent<ChallengeDoor>().Door.collider.enabled ? "open" : "closed", PlayerCtrl.bo_alive ? "yes" : "no",
				ctrl.Player.transform.position.x, PlayerCtrl.P_direction, ctrl.Player.transform.position.y));
	}
}
