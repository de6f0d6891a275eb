// The host's boss screens (jobs 8, 9, 16): the Thistle and Spider arenas with their prefabs, the
// boss buttons on the level list, the BossReward panel and the hard-mode marks. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	static partial void BuildBosses()
	{
		// Relies on choose, challengeCtrl and buttonM from Build and BuildChallenge, and on the
		// BossReward component Build already put on its root.
		BuildThistle(root(SceneCtrl.SceneName.Main_Thistle));
		BuildSpider(root(SceneCtrl.SceneName.Main_Spider));
		BuildBossReward(root(SceneCtrl.SceneName.BossReward));

		// The boss of each stage (the game's level 25) and its goals on a third page of the stage's level list.
		BossButtons(choose.StageLv[0], "Bt_Thistle", "ThistleOnClick");
		// StageLv[0] gets the Thistle boss and StageLv[1] the Spider; StageLv[2] gets none.
		BossButtons(choose.StageLv[1], "Bt_Spider", "SpiderOnClick");
		// The hard-mode marks sit under the chooser's level view, beside the level pages.
		challengeCtrl.HardGO = Sprite("HardGO", choose.Lv);
		challengeCtrl.HardC = Sprite("HardC", choose.Lv);
		challengeCtrl.HardE = Sprite("HardE", choose.Lv);
	}

	static void BossButtons(GameObject page, string name, string method)
	{
		// Passing true reaches the strip even though the page was built inactive. Page_Max goes
		// from 2 to 3, and the boss button sits at (3 - 1) × 6 = 12, the third page's origin.
		// Bt_BossReward hangs on the page, not the strip, so it does not scroll.
		var strip = page.GetComponentsInChildren<ChangePage>(true)[0];
		strip.Page_Max = 3;
		var boss = Button(name, strip.gameObject, buttonM, method);
		boss.transform.localPosition = new Vector3((strip.Page_Max - 1) * strip.Distance_page, 0, 0);
		Button("Bt_BossReward", page, buttonM, "BossReward");
	}

	/// <summary>A pooled prefab: an asset with its component and a trigger of that tag.</summary>
	static T Prefab<T>(string name, string tag, Vector3 size) where T : Component
	{
		// The prefab is built at the top level and tagged only when a tag is given. It is turned
		// into an asset after its component is added, and the caller gets that component back.
		var go = Sprite(name, null);
		if (tag != null) go.tag = tag;
		var box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		var t = go.AddComponent<T>();
		Engine.MakeAsset(go);
		return t;
	}

	static GameObject Solid(string name, GameObject parent, string tag, Vector3 position, Vector3 size, bool trigger = false)
	{
		// The position is local, so it is relative to the parent. The box is solid unless trigger
		// is set.
		var go = Obj(name, parent, true, tag);
		go.transform.localPosition = position;
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static GameObject AddscorePrefab()
	{
		var go = Obj("Addscore");
		var add = go.AddComponent<Addscore>();
		add.addscore = Label("addscore", go);
		// The label reads +10 from the start.
		add.addscore.text = "+10";
		return go;
	}

	static void BuildThistle(GameObject main)
	{
		var ctrl = main.AddComponent<ThistleCtrl>();
		ctrl.Player = player;
		ctrl.PlayerCtrl = container;
		ctrl.Thistle_6 = Sprite("Thistle_6", main);
		ctrl.Night = Sprite("Night", main);
		// Enemy5's spawner over the arena, switched on by score (hard mode: from the start).
		ctrl.Enemy5_E = MakeEnemy5Appear(main, 0, 5, "Enemy5_E");
		ctrl.Enemy5_E.SetActive(false);
		ctrl.Thistle_scoreT = Label("Thistle_scoreT", main);

		ctrl.score = Prefab<Score>("Score", null, new Vector3(0.5f, 0.5f, 1));
		// The Addscore object is parented under the Score asset after that was made an asset, and
		// the Score keeps a reference to it.
		var add = AddscorePrefab();
		add.transform.parent = ctrl.score.transform;
		ctrl.score.Addscore = add;
		// Six prefabs, Thistle1 to Thistle6, each a touch_die trigger 0.6 wide and 2 tall, handed
		// out to the six fields in order.
		var plants = Many(6, i => Prefab<Thistle_All>("Thistle" + (i + 1), "touch_die", new Vector3(0.6f, 2f, 1)));
		ctrl.Thistle1 = plants[0]; ctrl.Thistle2 = plants[1]; ctrl.Thistle3 = plants[2];
		ctrl.Thistle4 = plants[3]; ctrl.Thistle5 = plants[4]; ctrl.Thistle6 = plants[5];

		// The side walls turn the player; their thorns slide out on the side it faces.
		var left = Solid("Thistle_left", main, "touch_turn", Vector3.zero, new Vector3(1, 8, 1), true);
		// Both walls stand at the root's origin. All six left thorns sit at local x +0.6, and all
		// five right thorns at -0.6.
		left.AddComponent<Thistle_left>().Thorns = Many(6, i => Solid("Thorn" + i, left, "touch_die", new Vector3(0.6f, 0, 0), new Vector3(0.4f, 0.3f, 1), true));
		var right = Solid("Thistle_right", main, "touch_turn", Vector3.zero, new Vector3(1, 8, 1), true);
		right.AddComponent<Thistle_right>().Thorns = Many(5, i => Solid("Thorn" + i, right, "touch_die", new Vector3(-0.6f, 0, 0), new Vector3(0.4f, 0.3f, 1), true));
		// The ground is a touch_die trigger, unlike the touch_walk floors of the teach and spider
		// screens.
		Solid("Ground", main, "touch_die", new Vector3(0, -5, 0), new Vector3(20, 1, 1), true);
	}

	static void BuildSpider(GameObject main)
	{
		var ctrl = main.AddComponent<SpiderCtrl>();
		ctrl.Player = player;
		ctrl.PlayerCtrl = container;
		ctrl.NoClick = Obj("NoClick", main, false);
		// Three pickups at x -3, -1 and 1, all at y 5, each a trigger with its own Prop_Skill.
		// ShowBosses lists their style in this order.
		ctrl.Prop = Many(3, i =>
		{
			var prop = Sprite("Prop" + i, main);
			prop.transform.localPosition = new Vector3(-3 + 2 * i, 5, 0);
			prop.AddComponent<BoxCollider>().isTrigger = true;
			prop.AddComponent<Prop_Skill>();
			return prop;
		});
		ctrl.score = Label("score", main);
		// The spider arena's Addscore is an asset of its own, not a child of another prefab as in
		// the thistle arena.
		ctrl.Addscore = Engine.MakeAsset(AddscorePrefab());
		ctrl.Prompt = Obj("Prompt", main, false);
		Button("Bt_ClosePrompt", ctrl.Prompt, main, "ClosePrompt");
		Solid("Floor", main, "touch_walk", new Vector3(0, -3, 0), new Vector3(20, 1, 1));
		// The walls are not centred: their inner faces are at x -6 and x 7.
		Solid("WallL", main, "touch_turn", new Vector3(-6.5f, 0, 0), new Vector3(1, 40, 1));
		Solid("WallR", main, "touch_turn", new Vector3(7.5f, 0, 0), new Vector3(1, 40, 1));

		// The boss's body turns the player as the walls do. A small spider on its thread: the body drops on the hinge from the thread's root.
		var thread = Obj("Enemy7M");
		// The thread object carries the line, the hinge and Enemy7M. Its child body, tagged
		// Enemy7, has the animator Enemy7M is given, a Rigidbody and a trigger.
		thread.AddComponent<LineRenderer>();
		thread.AddComponent<HingeJoint>();
		var m = thread.AddComponent<Enemy7M>();
		var body = Obj("Enemy7", thread, true, "Enemy7");
		m.enemy = body.AddComponent<tk2dSpriteAnimator>();
		body.AddComponent<Enemy7>();
		body.AddComponent<Rigidbody>();
		body.AddComponent<BoxCollider>().isTrigger = true;
		ctrl.spider = Engine.MakeAsset(thread).GetComponent<Enemy7M>();

		// The boss: its controller stands in for the missing animator asset.
		var boss = Obj("Boss_Spider");
		// Skill_web is a pooled prefab tagged web, 3 by 3. Stab starts off at local (-5, 4), and
		// its Foot, a touch_die trigger, sits 4.5 above that.
		boss.AddComponent<Animator>().runtimeAnimatorController = SpiderController();
		var stage = boss.AddComponent<Boss_Stage2>();
		stage.web = Prefab<Skill_web>("Skill_web", "web", new Vector3(3, 3, 1));
		stage.Stab = Obj("Stab", boss, false);
		stage.Stab.transform.localPosition = new Vector3(-5, 4, 0);
		stage.Stab.AddComponent<Skill_stab>().Foot = Solid("Foot", stage.Stab, "touch_die", new Vector3(0, 4.5f, 0), new Vector3(1.5f, 1.5f, 1), true);
		// Body is solid and tagged touch_turn, while the two attack zones are untagged triggers;
		// each zone carries its Boss_Trigger style.
		BossZone(boss, "Body", Boss_Trigger.trigger.behurt, new Vector3(0.5f, 0.5f, 0), new Vector3(2, 7, 1), false);
		BossZone(boss, "Attack1", Boss_Trigger.trigger.attack1, new Vector3(-2, -1, 0), new Vector3(2, 4, 1), true);
		BossZone(boss, "Attack2", Boss_Trigger.trigger.attack2, new Vector3(-5, -1, 0), new Vector3(4, 4, 1), true);
		// The bite's mouth and the stabs' leg come down on their zones for a moment of their clips.
		Solid("BiteHit", boss, "touch_die", new Vector3(-2, -1, 0), new Vector3(2, 4, 1), true).SetActive(false);
		// BiteHit and StabHit copy the boxes of Attack1 and Attack2 and start switched off.
		// SpiderController's clips name them in their active windows.
		Solid("StabHit", boss, "touch_die", new Vector3(-5, -1, 0), new Vector3(4, 4, 1), true).SetActive(false);
		ctrl.Boss_Spider = Engine.MakeAsset(boss).GetComponent<Boss_Stage2>();
	}

	static void BossZone(GameObject boss, string name, Boss_Trigger.trigger style, Vector3 position, Vector3 size, bool trigger)
	{
		// Only a solid zone is tagged touch_turn; a trigger zone gets no tag.
		Solid(name, boss, trigger ? null : "touch_turn", position, size, trigger).AddComponent<Boss_Trigger>().style = style;
	}

	/// <summary>The boss's states: normal (default, looping), hurt while beHurt, one clip per skill;
	/// the breath and bite events at a clip's end reset the parameters, and the clip returns to normal.
	/// The bite and stab clips switch their hit box on around their strike.</summary>
	static RuntimeAnimatorController SpiderController()
	{
		// Event pairs are read two at a time, as time then name, and parsed with the invariant
		// culture so "0.5" reads the same in any locale. Every state but Boss_normal gets a
		// transition back to Boss_normal.
		var c = new RuntimeAnimatorController();
		Func<string, float, bool, string[], RuntimeAnimatorController.State> state = (name, length, loop, events) =>
		{
			var s = new RuntimeAnimatorController.State { name = name, length = length, loop = loop };
			for (int i = 0; i < events.Length; i += 2)
				s.events.Add(new KeyValuePair<float, string>(float.Parse(events[i], System.Globalization.CultureInfo.InvariantCulture), events[i + 1]));
			c.states.Add(s);
			if (name != "Boss_normal") c.transitions.Add(new RuntimeAnimatorController.Transition { from = name, to = "Boss_normal" });
			return s;
		};
		state("Boss_normal", 2f, true, new[] { "0.5", "MP_step", "0.5", "CameraShake_step" });
		state("Boss_behurt", 1f, false, new[] { "0", "MP_hurt", "1", "MP_breath" });
		state("Boss_stab1", 1.5f, false, new[] { "0.6", "MP_stab1", "1.5", "MP_breath" }).active["StabHit"] = new Vector2(0.5f, 0.8f);
		state("Boss_stab2", 2f, false, new[] { "0.2", "MP_shout", "0.2", "CameraShake_shout", "1", "MP_stab2", "2", "MP_breath" }).active["StabHit"] = new Vector2(0.9f, 1.2f);
		state("Boss_bite", 1.2f, false, new[] { "1.2", "MP_bite" }).active["BiteHit"] = new Vector2(0.9f, 1.2f);
		state("Boss_web", 1.5f, false, new[] { "0.2", "MP_Sweb", "0.5", "MP_web", "1.5", "MP_breath" });
		// The beHurt transition has no from and is put at the front of the list, ahead of every
		// return and skill transition.
		c.transitions.Insert(0, new RuntimeAnimatorController.Transition { to = "Boss_behurt", parameter = "beHurt", value = true });
		// Index 0 is left empty so that skill value i picks skills[i]: 1 is stab1, 2 stab2, 3 bite
		// and 4 web. The loop starts at 1.
		string[] skills = { null, "Boss_stab1", "Boss_stab2", "Boss_bite", "Boss_web" };
		for (int i = 1; i < skills.Length; i++)
			c.transitions.Add(new RuntimeAnimatorController.Transition { from = "Boss_normal", to = skills[i], parameter = "skill", value = i });
		return c;
	}

	static void BuildBossReward(GameObject main)
	{
		// Depends on the BossReward Build added to this root. The panel gets four title labels and
		// three targets, each with a Reward button sending GetReward to the root; the third also
		// gets a SpriteRenderer and the lock label.
		var reward = main.GetComponent<BossReward>();
		reward.BG = Sprite("BG", main);
		reward.TargetTitle = Many(4, i => PlainLabel("TargetTitle" + i, reward.BG));
		reward.Target = Many(3, i => Obj("Target" + i, reward.BG));
		reward.Bt_Target = Many(3, i => Button("Reward" + i, reward.Target[i], main, "GetReward").gameObject);
		reward.Bt_Target[2].AddComponent<SpriteRenderer>();
		reward.targetT = Many(3, i => Label("targetT" + i, reward.Target[i]));
		// rewardT covers only targets 0 and 1.
		reward.rewardT = Many(2, i => Label("rewardT" + i, reward.Target[i]));
		reward.NoClick = Obj("NoClick", main, false);
		reward.reward_lock = Label("reward_lock", reward.Target[2]);
		Button("Bt_close", reward.BG, main, "Bt_close");
	}
}

public static partial class Show
{
	static partial void ShowBosses()
	{
		// The loop below reads indices 0 and 1 of the records, so it prints nothing until there
		// are two.
		if (DateCtrl.Record.Count < 2) return;
		for (int i = 0; i < 2; i++)
			Console.WriteLine(string.Format("boss S{0}: record {1}  hard record {2}  total {3}  hard total {4}  record goals {5}  total goals {6}  hard unlocked {7}",
				i, DateCtrl.Record[i], DateCtrl.HRecord[i], DateCtrl.ScoreAll[i], DateCtrl.HScoreAll[i], DateCtrl.BossReward[i], DateCtrl.ScoreReward[i],
				PlayerPrefs.GetInt("UnLock_Hard" + i) == 1 ? "yes" : "no"));
		// at lists the position of every object of the given type that is active in the hierarchy,
		// to one decimal.
		Func<Type, string> at = t => string.Join(" ", Resources.FindObjectsOfTypeAll(t).Cast<Component>().Where(c => c.gameObject.activeInHierarchy)
			.Select(c => string.Format("({0:0.0}, {1:0.0})", c.transform.position.x, c.transform.position.y)));
		var thistle = SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Thistle].GetComponent<ThistleCtrl>();
		// The thistle line prints only while its screen root is on; the spider part likewise
		// returns early otherwise.
		if (thistle.gameObject.activeSelf)
			Console.WriteLine(string.Format("thistle: player ({0:0.0}, {1:0.0}) facing {2} alive {3}  pickup {4}  thistles {5}", thistle.Player.transform.position.x, thistle.Player.transform.position.y,
				PlayerCtrl.P_direction, PlayerCtrl.bo_alive ? "yes" : "no", at(typeof(Score)), at(typeof(Thistle_All))));
		var spider = SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Spider].GetComponent<SpiderCtrl>();
		if (!spider.gameObject.activeSelf) return;
		// The arena: the player, the held prop skill, the pickups' kinds, the boss's state, the small spiders and the stab's foot.
		var p = spider.Player.transform.position;
		// The current state is found by matching each controller state's name against the
		// animator's layer-0 state. The boss, the animator and the state may each be null, and a
		// null state prints as "-".
		var boss = (Boss_Stage2)UnityEngine.Object.FindObjectOfType(typeof(Boss_Stage2));
		var atr = boss == null ? null : boss.GetComponent<Animator>();
		var state = atr == null ? null : atr.runtimeAnimatorController.states.Find(st => atr.GetCurrentAnimatorStateInfo(0).IsName(st.name));
		var small = at(typeof(Enemy7));
		// The foot prints "up" while there is no boss or the stab is off in the hierarchy.
		var foot = boss == null || !boss.Stab.activeInHierarchy ? "up" : string.Format("({0:0.0}, {1:0.0})", boss.Stab.GetComponent<Skill_stab>().Foot.transform.position.x, boss.Stab.GetComponent<Skill_stab>().Foot.transform.position.y);
		Console.WriteLine(string.Format("spider: player ({0:0.0}, {1:0.0}) facing {2} alive {3} caught {4}  prop skill {5}  pickups {6}  boss {7}  small spiders {8}  stab {9}",
			p.x, p.y, PlayerCtrl.P_direction, PlayerCtrl.bo_alive ? "yes" : "no", PlayerCtrl.bo_becatch ? "yes" : "no", Prop_Skill.skill,
			string.Join(" ", spider.Prop.Select(o => o.GetComponent<Prop_Skill>().style)), state == null ? "-" : state.name + string.Concat(boss.GetComponentsInChildren<Transform>().Where(t => t.name.EndsWith("Hit")).Select(t => " (" + t.name + " out)")), small, foot));
	}
}
