// The host's scene, built in code as the game's Unity scene would hold it: the SceneCtrl with one
// root per SceneCtrl.SceneName, the managers, the panels and the player, with the inspector fields
// that the game's code dereferences. Art is blank: named objects with nothing drawn. Engine.Load
// calls Build with messages held back, then wakes the scene as Unity does when it loads it.
using System;
using UnityEngine;

public static partial class Scene
{
	// What the screens' builders share (each group of screens is built in its own Scene*.cs file).
	static GameObject[] roots;
	/// <summary>
	/// Shared references the builders fill in order. Build sets the player, the managers and the
	/// overlays first, and BuildChallenge sets challengeCtrl, choose and chooseLv. Only after that
	/// does Build call the partial builders that read them, so a builder moved earlier in Build
	/// would find these still null.
	/// </summary>
	static GameObject sceneM, cam, container, player, control, change, buttonM, system, chooseLv;
	static PlayerCtrl playerCtrl;
	static ButtonCtrl buttons;
	static DateCtrl date;
	static SceneCtrl sceneCtrl;
	static SystemModel systemModel;
	static Occlusion occlusion;
	static tk2dUIItem fly, skill, pause;
	static ChallengeCtrl challengeCtrl;
	static ChallengeChoose choose;

	/// <summary>
	/// Indexes roots by the enum's integer value. This holds only while SceneName's values run from
	/// 0 to Length-1 with no gaps, because the array is sized by the count of values. It is usable
	/// only after Build has filled roots.
	/// </summary>
	static GameObject root(SceneCtrl.SceneName n) { return roots[(int)n]; }

	/// <summary>
	/// Attaches the object to its parent, then tags it, then deactivates it. With active false the
	/// object itself is switched off, so every child later built under it stays inactive in the
	/// hierarchy until it is switched on.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>A blank sprite object: a tk2dSprite (its renderer is what fades and tints).</summary>
	static GameObject Sprite(string name, GameObject parent, bool active = true)
	{
		// Builds on Obj, so parent and active behave the same way. Callers that need the sprite
		// fetch it back with GetComponent<tk2dSprite>().
		var go = Obj(name, parent, active);
		go.AddComponent<Renderer>();
		go.AddComponent<tk2dSprite>();
		return go;
	}

	/// <summary>
	/// The Renderer sits beside the text mesh so the label's alpha can be read from
	/// renderer.material, as the tutorial tip line in ShowMenus does.
	/// </summary>
	static tk2dTextMesh Label(string name, GameObject parent)
	{
		var go = Obj(name, parent);
		go.AddComponent<Renderer>();
		return go.AddComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// Same as Label, but with a TextMesh in place of a tk2dTextMesh.
	/// </summary>
	static TextMesh PlainLabel(string name, GameObject parent)
	{
		var go = Obj(name, parent);
		go.AddComponent<Renderer>();
		return go.AddComponent<TextMesh>();
	}

	/// <summary>A button as the inspector wires it: a click sends method to target.</summary>
	static tk2dUIItem Button(string name, GameObject parent, GameObject target, string method, bool active = true)
	{
		// The collider is what other code switches to lock a button: BuildChallenge enables it on
		// the first stage marker only, and ShowMenus reads collider.enabled as open or locked.
		// target may be null here and set later, as Build does for Fly, Skill and Bt_Pause once
		// ButtonM exists.
		var go = Sprite(name, parent, active);
		go.AddComponent<BoxCollider>();
		var item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = method;
		return item;
	}

	static ParticleSystem Particles(string name, GameObject parent)
	{
		var go = Obj(name, parent);
		go.AddComponent<Renderer>();
		return go.AddComponent<ParticleSystem>();
	}

	static T[] Many<T>(int n, Func<int, T> make)
	{
		// Calls make with 0 to n-1 in that order, so the objects it creates appear under their
		// parent in index order. An n of 0 gives an empty array and no calls.
		var a = new T[n];
		for (int i = 0; i < n; i++) a[i] = make(i);
		return a;
	}

	public static void Build()
	{
		// A blank clip is registered under "button_click" before any object is built.
		Resources.Register("button_click", new AudioClip { name = "button_click" });

		sceneM = Obj("SceneM");
		// There is one root per SceneName value. Each is named after its value, parented under
		// SceneM and built inactive, so no screen shows until something activates its root.
		roots = new GameObject[Enum.GetValues(typeof(SceneCtrl.SceneName)).Length];
		foreach (SceneCtrl.SceneName n in Enum.GetValues(typeof(SceneCtrl.SceneName)))
			roots[(int)n] = Obj(n.ToString(), sceneM, false);

		// Camera
		cam = Obj("Main Camera", null, true, "MainCamera");
		// The camera sits at z -10, in front of the play plane at z 0 and of the UI that is moved
		// to z -1.5 at the end of Build.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		var cameraCtrl = cam.AddComponent<CameraCtrl>();

		// Player: the container "PlayerCtrl" holds the player and its controls.
		container = Obj("PlayerCtrl", null, false);
		// The player is active but its container starts inactive, so the player and P_Control are
		// inactive in the hierarchy until the container is switched on.
		player = Obj("Player", container, true, "Player");
		player.AddComponent<Renderer>();
		player.AddComponent<tk2dSprite>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<TrailRenderer>();
		playerCtrl = player.AddComponent<PlayerCtrl>();
		control = Obj("P_Control", container);
		// These three buttons get no target yet, because ButtonM does not exist until further
		// down, where all three are pointed at it. Bt_Pause starts hidden.
		fly = Button("Fly", control, null, "FlyOnclick");
		skill = Button("Skill", control, null, "SkillOnClick");
		pause = Button("Bt_Pause", control, null, "PauseOnClick", false);
		// P_Player is given the container, not the Player object. CameraCtrl, SceneCtrl,
		// ButtonCtrl and the teach and challenge screens are handed the same container.
		playerCtrl.P_Control = control;
		playerCtrl.P_Player = container;
		playerCtrl.ShareVideo = Obj("ShareVideo", control, false);
		playerCtrl.PropBt = Obj("PropBt", control, false);
		playerCtrl.Trail = Many(4, i => Particles("Trail" + i, player));
		playerCtrl.Skill_Stay = Particles("Skill_Stay", player);
		playerCtrl.shield = Sprite("shield", player, false);
		playerCtrl.PowerM = Obj("PowerM", player, false);
		cameraCtrl.Player = player;
		cameraCtrl.PlayerCtrl = container;

		// Fade overlay and weather
		change = Sprite("Change", null, false);
		// The fade overlay and the weather are both built inactive at the top level, outside
		// SceneM; SceneCtrl is given them below.
		var weatherM = Obj("WeatherM", null, false);
		weatherM.AddComponent<WeatherCtrl>().Weather = Many(8, i => Particles("Weather" + i, weatherM));

		// Managers
		buttonM = Obj("ButtonM");
		buttons = buttonM.AddComponent<ButtonCtrl>();
		// One chained assignment points all three player buttons at ButtonM, where ButtonCtrl
		// receives FlyOnclick, SkillOnClick and PauseOnClick.
		fly.sendMessageTarget = skill.sendMessageTarget = pause.sendMessageTarget = buttonM;
		date = Obj("DateCtrl").AddComponent<DateCtrl>();
		var prompt = Sprite("AchievementPrompt", null).AddComponent<AchievementPrompt>();
		// The prompt starts with zero height. Its tk2dSprite and name label are wired before it is
		// turned into an asset, and DateCtrl keeps the value MakeAsset returns.
		prompt.transform.localScale = new Vector3(1, 0, 1);
		prompt.lv = prompt.GetComponent<tk2dSprite>();
		prompt.nameT = PlainLabel("nameT", prompt.gameObject);
		date.AchievePrompt = Engine.MakeAsset(prompt.gameObject);
		Obj("LanguageCtrl").AddComponent<LanguageCtrl>();
		Obj("GameAddSet").AddComponent<GameAddSet>();

		// SceneCtrl is added only now, when the roots, container, fade overlay, weather and pause
		// button it is given all exist.
		sceneCtrl = sceneM.AddComponent<SceneCtrl>();
		sceneCtrl.gameObjs = roots;
		sceneCtrl.PlayerCtrl = container;
		sceneCtrl.Change = change;
		sceneCtrl.WeatherM = weatherM;
		sceneCtrl.Bt_Pause = pause.gameObject;
		sceneCtrl.btnManager = buttons;

		// Gift and sign panels behind a shared cover
		system = Obj("SystemModel");
		systemModel = system.AddComponent<SystemModel>();
		// Gift starts inactive, while Sign stays active but is scaled to zero with its panel
		// component disabled. systemTrans lists them as index 0 for the gift and 1 for the sign.
		var gift = Obj("Gift", system, false);
		gift.AddComponent<GiftModel>();
		var sign = Obj("Sign", system);
		sign.transform.localScale = Vector3.zero;
		sign.AddComponent<SignModel>();
		sign.AddComponent<WebTime>();
		var signPanel = sign.AddComponent<SignComponent>();
		signPanel.enabled = false;
		// Seven day items, Day0 to Day6, each with a background sprite and a hidden ItemDec1.
		signPanel.SignItems = Many(7, i =>
		{
			var day = Obj("Day" + i, sign).AddComponent<SignItemModel>();
			day.BG = Sprite("BG", day.gameObject).GetComponent<tk2dSprite>();
			day.ItemDec1 = Sprite("ItemDec1", day.gameObject, false).transform;
			return day;
		});
		// OK and NO send to the sign object itself, so their messages reach the components on
		// Sign.
		signPanel.Btn_OK = Button("Btn_OK", sign, sign, "HandleBtnOK");
		signPanel.Btn_NO = Button("Btn_NO", sign, sign, "HandleBtnNO");
		systemModel.systemTrans = new[] { gift.transform, sign.transform };
		systemModel.Sign = signPanel;
		systemModel.CoverTrans = Sprite("Cover", system, false).transform;

		// Tutorial overlay
		var occlusionGo = Obj("Occlusion");
		// The mask parts hang under MaskObj, which starts inactive. TipsObj is a hidden button
		// that sends ShowMask back to the Occlusion object, and playerCtrl gets a back reference
		// to this Occlusion.
		occlusion = occlusionGo.AddComponent<Occlusion>();
		occlusion.player = playerCtrl;
		occlusion.MaskObj = Obj("MaskObj", occlusionGo, false).transform;
		occlusion.MaskNormal = Sprite("MaskNormal", occlusion.MaskObj.gameObject).transform;
		occlusion.MaskOther = Sprite("MaskOther", occlusion.MaskObj.gameObject).transform;
		occlusion.Mask = Obj("Mask", occlusion.MaskObj.gameObject).AddComponent<tk2dUIMask>();
		occlusion.TipsObj = Button("TipsObj", occlusionGo, occlusionGo, "ShowMask", false).transform;
		occlusion.tip1 = Sprite("tip1", occlusion.TipsObj.gameObject).transform;
		occlusion.tip2 = Sprite("tip2", occlusion.TipsObj.gameObject).transform;
		occlusion.tip3 = Sprite("tip3", occlusion.TipsObj.gameObject).transform;
		occlusion.Tips = Obj("Tips", occlusion.MaskObj.gameObject);
		occlusion.ClickTrans = Sprite("Click", occlusion.MaskObj.gameObject).transform;
		playerCtrl.oc = occlusion;

		// Buttons' other fields
		buttons.cs_PlayerCtrl = playerCtrl;
		// ButtonCtrl is handed the same player, container and player buttons already wired into
		// PlayerCtrl, SceneCtrl and CameraCtrl.
		buttons.ShareObj = Many(2, i => Obj("ShareObj" + i, buttonM));
		buttons.Bt_Pause = pause.gameObject;
		buttons.Player = player;
		buttons.P_Player = container;
		buttons.PlayerFly = fly.gameObject;
		buttons.PlayerSkill = skill.gameObject;
		// NoPower and IconTips are children of P_Control, so they move with the controls when
		// those are shifted to z -1.5.
		buttons.NoPower = Sprite("NoPower", control, false);
		buttons.NoPower.AddComponent<NoPower>();
		var iconTips = Sprite("IconTips", control, false);
		iconTips.AddComponent<BoxCollider>();
		iconTips.AddComponent<IconTips>().Bt_shop = Sprite("Bt_shop", iconTips);
		iconTips.GetComponent<IconTips>().Bt_shop.AddComponent<Animation>();
		buttons.IconTipsTrans = iconTips.transform;
		// Points at the StartLvTip screen root, which receives its ToolTip component further down
		// in Build.
		buttons.ToolTipTrans = root(SceneCtrl.SceneName.StartLvTip).transform;
		buttons.CtrlStyleChoose1 = Sprite("CtrlStyleChoose1", buttonM);
		// The CG viewer starts inactive, with five blank sprites for its frames, an arrow and a
		// hidden NoClick.
		var cg = Obj("CG", null, false);
		cg.AddComponent<SpriteRenderer>();
		cg.AddComponent<CGCtrl>().CG = Many(5, i => new UnityEngine.Sprite { name = "CG" + i });
		cg.GetComponent<CGCtrl>().arrow = Sprite("arrow", cg);
		cg.GetComponent<CGCtrl>().NoClick = Obj("NoClick", cg, false);
		buttons.CG = cg;

		// Title
		var title = root(SceneCtrl.SceneName.Title);
		title.AddComponent<TitleCtrl>();
		title.AddComponent<Animation>();

		// Achievements
		var ach = root(SceneCtrl.SceneName.Achievement);
		// Bt_Close sends Close to the Achievement root, where AchievementCtrl sits. ShareScene
		// holds the AchieveName sprite.
		var achCtrl = ach.AddComponent<AchievementCtrl>();
		achCtrl.AchName = Sprite("AchName", ach);
		achCtrl.ShareRew = Sprite("ShareRew", ach);
		achCtrl.ShareObj = Many(2, i => Obj("ShareObj" + i, ach));
		achCtrl.Progress = Sprite("Progress", ach);
		achCtrl.Content = Obj("Content", ach);
		achCtrl.ShareScene = Sprite("ShareScene", ach);
		achCtrl.AchieveName = Sprite("AchieveName", achCtrl.ShareScene).GetComponent<tk2dSprite>();
		achCtrl.NoClick = Obj("NoClick", ach, false);
		achCtrl.move = Obj("Scroll", ach).AddComponent<tk2dUIScrollableArea>();
		Button("Bt_Close", ach, ach, "Close");

		// Teach and challenge are built before the partial builders because BuildChallenge fills
		// challengeCtrl, choose and chooseLv, which BuildBosses and BuildMenus read.
		BuildTeach(root(SceneCtrl.SceneName.Teach), container, player, playerCtrl, occlusion, fly, skill);
		BuildChallenge(root(SceneCtrl.SceneName.Main_Challenge), container, player, buttons, change);

		// The other screens carry the component the code fetches from them.
		root(SceneCtrl.SceneName.End).AddComponent<EndCtrl>();
		// BossReward is added here with no fields set. BuildBossReward later fetches it with
		// GetComponent and fills it, so this line must run first.
		root(SceneCtrl.SceneName.Success).AddComponent<SuccessCtrl>();
		root(SceneCtrl.SceneName.Shop).AddComponent<ShopCtrl>();
		root(SceneCtrl.SceneName.Pause).AddComponent<PauseCtrl>();
		root(SceneCtrl.SceneName.Prop).AddComponent<End_Prop>();
		root(SceneCtrl.SceneName.BossReward).AddComponent<BossReward>();
		root(SceneCtrl.SceneName.Prompt).AddComponent<PromptCtrl>();
		root(SceneCtrl.SceneName.StartLvTip).AddComponent<ToolTip>();

		// These run last, in this order, so each can reach every shared field set above.
		BuildMenus();
		BuildLevel();
		BuildEconomy();
		BuildSystem();
		BuildBosses();
		BuildServices();
		BuildEnemies();
		BuildLevels();

		// The UI under the controls and ButtonM sits off the play plane, as the game's own UI does.
		control.transform.position = buttonM.transform.position = new Vector3(0, 0, -1.5f);
	}

	// Each group of screens fills its part in its own Scene*.cs file.
	static partial void BuildMenus();
	/// <summary>
	/// These are partial methods: when one has no body, the language drops its calls, and its
	/// screens keep only what Build gave them.
	/// </summary>
	static partial void BuildLevel();
	static partial void BuildEconomy();
	static partial void BuildSystem();
	static partial void BuildBosses();
	static partial void BuildServices();
	static partial void BuildEnemies();

	static void BuildTeach(GameObject teach, GameObject container, GameObject player, PlayerCtrl playerCtrl, Occlusion occlusion, tk2dUIItem fly, tk2dUIItem skill)
	{
		// TeachCtrl gets the same container, player and Occlusion as the rest of the scene. The
		// floor below is a walk surface 20 wide whose top lies at y -1.
		var ctrl = teach.AddComponent<TeachCtrl>();
		ctrl.PlayerCtrl = container;
		ctrl.Player = player;
		ctrl.oc = occlusion;
		ctrl.click = Sprite("click", teach).transform;

		var floor = Obj("Floor", teach, true, "touch_walk");
		floor.transform.position = new Vector3(0, -1.5f, 0);
		floor.AddComponent<BoxCollider>().size = new Vector3(20, 1, 1);
		// A landing stops forward motion and a hop rises about 0.8: the branch (top y 0.98) carries
		// the player past Help0 and Help1, between two turn walls.
		var branch = Obj("Branch", teach, true, "touch_walk");
		// The branch spans x -5.5 to 2.5 with its top at 0.73 + 0.25 = 0.98. The walls at x -5.6
		// and 2.6 stand from y 1 to 3, just beyond each end of it.
		branch.transform.position = new Vector3(-1.5f, 0.73f, 0);
		branch.AddComponent<BoxCollider>().size = new Vector3(8, 0.5f, 1);
		foreach (var x in new[] { -5.6f, 2.6f })
		{
			var wall = Obj("Wall", teach, true, "touch_turn");
			wall.transform.position = new Vector3(x, 2, 0);
			wall.AddComponent<BoxCollider>().size = new Vector3(0.2f, 2, 1);
		}

		// Help1 is built first, and inactive, because Help0 below is handed it. Its position is
		// set before its children, whose world positions are set afterwards.
		var help1 = Obj("Help1", teach, false);
		var h1 = help1.AddComponent<Help1>();
		help1.AddComponent<BoxCollider>().isTrigger = true;
		help1.transform.position = new Vector3(-1f, 1.5f, 0);
		h1.Click = Sprite("Click", help1, false);
		h1.target = Sprite("target", help1);
		var recover = Sprite("Prop_Recover", help1);
		recover.tag = "prop";
		var recoverBox = recover.AddComponent<BoxCollider>();
		recoverBox.isTrigger = true;
		recoverBox.size = new Vector3(0.5f, 0.5f, 1);
		recover.AddComponent<Prop_Recover>();
		// This is a world position: with Help1 at (-1, 1.5), it leaves the recover prop at a local
		// offset of (-0.6, 0.6).
		recover.transform.position = new Vector3(-1.6f, 2.1f, 0);
		h1.Prop_Recover = recover;
		h1.Skill = skill.gameObject;
		h1.Fly = fly.gameObject;
		h1.HelpT = PlainLabel("HelpT", help1);
		h1.HelpT2 = Label("HelpT2", help1);
		h1.key = Obj("Key", help1, false);
		h1.key.AddComponent<BoxCollider>().isTrigger = true;
		h1.key.AddComponent<ChallengeKey>();
		// The key and the door start switched off. Door wires the door's trigger and particles.
		h1.key.transform.position = new Vector3(0, 1.5f, 0);
		h1.door = Obj("Door", help1, false);
		Door(h1.door);
		h1.door.transform.position = new Vector3(1.1f, 1.86f, 0);
		h1.Player = playerCtrl;

		// Help0 is active from the start, at x -3 on the branch, left of Help1 at x -1.
		var help0 = Obj("Help0", teach);
		help0.transform.position = new Vector3(-3f, 1.5f, 0);
		help0.AddComponent<BoxCollider>().isTrigger = true;
		var h0 = help0.AddComponent<Help0>();
		h0.Click = Sprite("Click", help0);
		h0.target = Sprite("target", help0);
		h0.HelpT = PlainLabel("HelpT", help0);
		h0.Help1 = help1;
	}

	/// <summary>A level door: the "target" child opens once the key is taken.</summary>
	static void Door(GameObject door)
	{
		// The inner Door sprite carries the "target" tag on a trigger box; open is the particle
		// system beside it.
		var d = door.AddComponent<ChallengeDoor>();
		d.Door = Sprite("Door", door);
		d.Door.tag = "target";
		d.Door.AddComponent<BoxCollider>().isTrigger = true;
		d.open = Particles("open", door);
	}

	static void BuildChallenge(GameObject main, GameObject container, GameObject player, ButtonCtrl buttons, GameObject change)
	{
		// Sets both the local variable and the shared challengeCtrl field, which BuildBosses later
		// reads.
		var ctrl = challengeCtrl = main.AddComponent<ChallengeCtrl>();
		ctrl.BG = Obj("BG", main);
		ctrl.BG.AddComponent<SpriteRenderer>();
		// Eight blank stage backgrounds for the BG object's SpriteRenderer.
		ctrl.StageBG = Many(8, i => new UnityEngine.Sprite { name = "StageBG" + i });
		ctrl.T_End_lv = Label("T_End_lv", main);
		ctrl.T_Success_lv = Label("T_Success_lv", main);
		ctrl.Player = player;
		ctrl.Player_C = container;
		ctrl.BTM = buttons;
		ctrl.OnFoot = Sprite("OnFoot", main, false);
		ctrl.Key = Obj("Key", main, false);
		ctrl.Key.AddComponent<BoxCollider>().isTrigger = true;
		ctrl.Key.AddComponent<ChallengeKey>();
		ctrl.Door = Obj("Door", main, false);
		Door(ctrl.Door);
		ctrl.Land = Obj("Land", main, false);
		// Four land styles, all at y -3 and 40 wide, under a Land object that starts inactive.
		ctrl.Land.AddComponent<Land>().Landstyle = Many(4, i =>
		{
			var land = Obj("Land" + i, ctrl.Land, true, "touch_walk");
			land.transform.position = new Vector3(0, -3, 0);
			land.AddComponent<BoxCollider>().size = new Vector3(40, 1, 1);
			return land;
		});

		chooseLv = Obj("ChooseLv", main);
		choose = chooseLv.AddComponent<ChallengeChoose>();
		ctrl.ChooseLv = chooseLv;
		choose.Change = change;
		choose.BG_Hard = Sprite("BG_Hard", chooseLv);
		choose.StageM = Obj("StageM", chooseLv);
		choose.Stage = Obj("Stage", choose.StageM);
		// Four markers named Stage-1 to Stage2, so a marker's index is its stage number plus one,
		// and ShowMenus reads Stagenum[StageN + 1]. They sit 6 apart, and only marker 0 starts
		// with its collider on.
		choose.Stagenum = Many(4, i =>
		{
			var b = Button("Stage" + (i - 1), choose.Stage, chooseLv, "StageClick");
			b.transform.localPosition = new Vector3(i * 6, 0, 0);
			b.collider.enabled = i == 0;
			return b.gameObject;
		});
		choose.ArrowL = Button("ArrowL", choose.StageM, chooseLv, "MoveLeft").gameObject;
		choose.ArrowR = Button("ArrowR", choose.StageM, chooseLv, "MoveRight").gameObject;
		choose.Lv = Obj("Lv", chooseLv, false);
		Button("Bt_Back", choose.Lv, chooseLv, "BackClick");
		// StageS0 holds 8 levels on one page; each of the three StageLv pages holds 24 levels on
		// two pages.
		choose.StageS0 = LevelPage("StageS0", choose.Lv, buttons, 8);
		choose.StageLv = Many(3, i => LevelPage("StageLv" + i, choose.Lv, buttons, 24));
	}

	/// <summary>A strip of level buttons "Lv1".."LvN" that open the level, 12 a page.</summary>
	static GameObject LevelPage(string name, GameObject parent, ButtonCtrl buttons, int count)
	{
		var page = Obj(name, parent, false);
		var strip = Obj("Pages", page);
		var pages = strip.AddComponent<ChangePage>();
		// Page_Max rounds up: 8 levels give (8 + 11) / 12 = 1 page, and 24 give 35 / 12 = 2.
		// Distance_page matches the 6 used for each page's x offset below.
		pages.Page_Max = (count + 11) / 12;
		pages.Distance_page = 6;
		pages.Distance_back = 1;
		pages.MoveTime = 0.3f;
		// Both arrows send ArrwoClick to the strip's ChangePage.
		pages.ArrowL = Button("PageL", page, strip, "ArrwoClick").gameObject;
		pages.ArrowL.transform.localPosition = new Vector3(-3, 0, 0);
		pages.ArrowR = Button("PageR", page, strip, "ArrwoClick").gameObject;
		pages.ArrowR.transform.localPosition = new Vector3(3, 0, 0);
		for (int i = 1; i <= count; i++)
		{
			// Each level button starts inactive and is switched on only after its ChallengeLvBt
			// has LvT and three stars.
			var b = Button("Lv" + i, strip, buttons.gameObject, "Main_Challenge_LV", false);
			// Integer division picks page and row. The page is (i-1)/12 times 6, the column
			// (i-1)%4 lands at -1.8, -0.6, 0.6 or 1.8, and the row is 1, 0 or -1. For level 14:
			// 13/12 = 1 gives 6, and 13%4 = 1 gives -0.6, so x is 5.4; 13%12/4 = 0 gives y 1.
			b.transform.localPosition = new Vector3((i - 1) / 12 * 6 + ((i - 1) % 4 - 1.5f) * 1.2f, 1 - (i - 1) % 12 / 4, 0);
			var lv = b.gameObject.AddComponent<ChallengeLvBt>();
			lv.LvT = Label("LvT", b.gameObject);
			lv.star = Many(3, s => Sprite("star" + s, b.gameObject).GetComponent<tk2dSprite>());
			b.gameObject.SetActive(true);
		}
		return page;
	}
}
