// The level objects that the missing level prefabs place (job 10): enemies, their spawners and the
// other props, each built by a Make* function under a level's part, with the components its code
// fetches and the tags PlayerCtrl reads (touch_die kills, touch_turn turns, touch_walk carries,
// up/down bounce, web/Water/Fountain slow). Spawners get their prefabs as asset objects. Art is
// blank. Which placeholder level holds which kind is in Fillers below (and in the README).
using System;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	/// <summary>Places a part in its level; called once its children are built, as a child keeps
	/// its world position (the origin) when parented.</summary>
	static GameObject At(GameObject go, float x, float y)
	{
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Col<T>(GameObject go, bool trigger, float w, float h) where T : Collider
	{
		var c = go.AddComponent<T>();
		c.isTrigger = trigger;
		var box = c as BoxCollider;
		if (box != null) box.size = new Vector3(w, h, 1);
		var cap = c as CapsuleCollider;
		if (cap != null) { cap.radius = w / 2; cap.height = h; }
		return c;
	}

	static Rigidbody Body(GameObject go, bool gravity)
	{
		var rb = go.AddComponent<Rigidbody>();
		rb.useGravity = gravity;
		rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		return rb;
	}

	/// <summary>A blank sprite that plays tk2d clips.</summary>
	static tk2dSpriteAnimator Animated(string name, GameObject parent, string tag = null)
	{
		var go = Sprite(name, parent);
		if (tag != null) go.tag = tag;
		return go.AddComponent<tk2dSpriteAnimator>();
	}

	static GameObject Prefab(GameObject go) { return Engine.MakeAsset(go); }

	/// <summary>An Animation whose default clip (name, length, wrap, one event) stands in for the
	/// missing clip asset.</summary>
	static void Clip(GameObject go, string name, float length, WrapMode wrap, float at, string call)
	{
		var clip = new AnimationClip { length = length, wrapMode = wrap, events = new[] { new AnimationEvent { time = at, functionName = call } } };
		var anim = go.AddComponent<Animation>();
		anim.AddClip(clip, name);
		anim.clip = clip;
	}

	/// <summary>A particle effect prefab that removes itself after its time.</summary>
	static GameObject Effect(string name)
	{
		var go = Obj(name);
		go.AddComponent<Renderer>();
		go.AddComponent<ParticleSystem>();
		go.AddComponent<DestoryDelay>().DelayTime = 1f;
		return Prefab(go);
	}

	static GameObject SplashPrefab(string name, Splash.animN clip)
	{
		var go = Sprite(name, null);
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<Splash>().clip = clip;
		return Prefab(go);
	}

	/// <summary>A one-eyed blob: its trigger (the object itself) puffs it up, its body kills.</summary>
	static GameObject MakeEnemy1(GameObject lv, float x, float y)
	{
		var go = Obj("Enemy1", lv);
		Col<BoxCollider>(go, true, 2f, 2f);
		var e = go.AddComponent<Enemy1>();
		e.Enemy = Animated("Enemy", go, "touch_die");
		Col<CapsuleCollider>(e.Enemy.gameObject, true, 0.52f, 0.52f);
		e.Eye_white = Sprite("Eye_white", e.Enemy.gameObject);
		e.Eye_black = Sprite("Eye_black", e.Eye_white);
		return At(go, x, y);
	}

	/// <summary>The blob that falls from its spawner (an Animation that plays as it spawns).</summary>
	static GameObject MakeEnemy2Appear(GameObject lv, float x, float y)
	{
		var blob = Sprite("Enemy2", null);
		blob.tag = "touch_die";
		Col<CapsuleCollider>(blob, false, 0.52f, 0.52f);
		Body(blob, true);
		var e = blob.AddComponent<Enemy2>();
		e.Enemy = blob.AddComponent<tk2dSpriteAnimator>();
		Col<BoxCollider>(Obj("Range", blob), true, 2f, 2f);
		e.Eye_white = Sprite("Eye_white", blob);
		e.Eye_black = Sprite("Eye_black", e.Eye_white);

		var go = At(Obj("Enemy2_Appear", lv), x, y);
		go.AddComponent<Animation>();
		var a = go.AddComponent<Enemy2_Appear>();
		a.Enemy = Prefab(blob);
		a.Appear_P = new Vector3(x, y - 0.5f, 0);
		a.Delay = 1f;
		a.CD = 3f;
		a.limitNum = 3;
		return go;
	}

	/// <summary>A plant that flinches (clip Enemy3_Hit) when touched, and kills.</summary>
	static GameObject MakeEnemy3(GameObject lv, float x, float y)
	{
		var go = Obj("Enemy3", lv, true, "touch_die");
		Col<CapsuleCollider>(go, true, 0.6f, 1f);
		go.AddComponent<Enemy3>().Enemy = Animated("Enemy", go);
		return At(go, x, y);
	}

	/// <summary>Spinning rocks (tag Enemy5) rained by their spawner; they splash in water.</summary>
	static GameObject MakeEnemy5Appear(GameObject lv, float x, float y, string name = "Enemy5_Appear")
	{
		var rock = Obj("Enemy5");
		var e = rock.AddComponent<Enemy5>();
		e.Enemy = Sprite("Enemy", rock);
		e.Enemy.tag = "Enemy5";
		Col<CapsuleCollider>(e.Enemy, false, 1f, 1f);
		Body(e.Enemy, true).constraints = RigidbodyConstraints.FreezePositionZ;
		e.Enemy.AddComponent<EnemyCollision>();
		var splash = e.Enemy.AddComponent<TriggerSplash>();
		splash.Player = e.Enemy;
		splash.Splash_in = SplashPrefab("Splash_in", Splash.animN.Water_in);
		splash.Splash_out = SplashPrefab("Splash_out", Splash.animN.Water_out);

		var go = At(Obj(name, lv), x, y);
		var a = go.AddComponent<Enemy5_Appear>();
		a.Enemy = Prefab(rock);
		a.Range_X = 1f;
		a.AppearCD = 1.5f;
		a.limitNum = 4;
		return go;
	}

	/// <summary>A biter: its range (the object) starts the bite clip, its mouth kills.</summary>
	static GameObject MakeEnemy6(GameObject lv, float x, float y)
	{
		var go = Obj("Enemy6", lv);
		Col<BoxCollider>(go, true, 1.6f, 1.6f);
		Clip(go, "bite", 0.6f, WrapMode.Once, 0.3f, "M_Bit");
		go.AddComponent<Enemy6>();
		Col<BoxCollider>(Obj("Mouth", go, true, "touch_die"), true, 1f, 1.6f);
		return At(go, x, y);
	}

	/// <summary>A seaweed that chases a player caught in the web next to it.</summary>
	static GameObject MakeEnemy8(GameObject lv, float x, float y)
	{
		var web = At(Obj("Web", lv, true, "web"), x - 1.5f, y);
		Col<BoxCollider>(web, true, 2f, 2f);
		web.AddComponent<Web>();
		var go = At(Sprite("Enemy8", lv), x, y);
		go.tag = "touch_die";
		Col<CapsuleCollider>(go, true, 0.5f, 0.8f);
		Body(go, false);
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<Enemy8>().movespeed = 1f;
		return go;
	}

	static GameObject Enemy9Prefab(bool star)
	{
		var go = Sprite("Enemy9", null);
		go.tag = "touch_turn";
		Col<CapsuleCollider>(go, false, 0.8f, 0.8f);
		Body(go, false);
		var e = go.AddComponent<Enemy9>();
		e.Star = Sprite("Star", go);
		e.Star.tag = "star";
		e.Star.transform.localPosition = new Vector3(0, 0, -0.01f);
		Col<BoxCollider>(e.Star, true, 1f, 1f).enabled = star;
		if (star) e.Star.AddComponent<Star>().star_explode = Particles("star_explode", e.Star);
		return go;
	}

	/// <summary>A jellyfish with a star to take, and a nest that drops starless ones.</summary>
	static GameObject MakeEnemy9(GameObject lv, float x, float y)
	{
		var jelly = Enemy9Prefab(true);
		jelly.transform.parent = lv.transform;
		At(jelly, x, y);
		var nest = At(Sprite("Enemy9_Appear", lv), x + 4, y + 1f);
		nest.AddComponent<tk2dSpriteAnimator>();
		var a = nest.AddComponent<Enemy9_Appear>();
		a.Enemy9_nostar = Prefab(Enemy9Prefab(false));
		a.Max = 2;
		a.appearCD = 3f;
		return jelly;
	}

	/// <summary>A crab that walks right and wraps; its walk clip snaps the pincers by an event.</summary>
	static GameObject MakeEnemy10(GameObject lv, float x, float y)
	{
		var go = Obj("Enemy10", lv);
		Clip(go, "walk", 1f, WrapMode.Loop, 0.5f, "Anim_Pincers");
		var e = go.AddComponent<Enemy10>();
		e.pincers = Animated("Pincers", go, "touch_die");
		Col<BoxCollider>(e.pincers.gameObject, true, 0.8f, 0.4f);
		e.Eye = Sprite("Eye", go);
		return At(go, x, y);
	}

	/// <summary>A snake: its range (the object) starts a strike whose AttackRange kills for 0.2 s.</summary>
	static GameObject MakeEnemy11(GameObject lv, float x, float y)
	{
		var go = At(Sprite("Enemy11", lv), x, y);
		Col<BoxCollider>(go, true, 2f, 1.5f);
		go.AddComponent<tk2dSpriteAnimator>();
		var e = go.AddComponent<Enemy11>();
		e.AttackRange = At(Obj("AttackRange", go, true, "touch_die"), 0.5f, 0);
		Col<BoxCollider>(e.AttackRange, true, 1.2f, 0.6f);
		return go;
	}

	/// <summary>A drifting flyer that explodes on the player (and kills) or vanishes on a floor.</summary>
	static GameObject MakeEnemy12(GameObject lv, float x, float y, bool stay)
	{
		var go = Obj("Enemy12", lv, true, "touch_die");
		Col<CapsuleCollider>(go, false, 0.5f, 0.5f);
		Body(go, false);
		var e = go.AddComponent<Enemy12>();
		e.bo_stay = stay;
		e.Body = Sprite("Body", go);
		e.FlyL = Sprite("FlyL", go);
		e.FlyR = Sprite("FlyR", go);
		e.PSexplode = Effect("PSexplode");
		e.PSdisappear = Effect("PSdisappear");
		if (GameObject.Find("MusicM") == null)
			Obj("MusicM").AddComponent<MusicM>().Sounds = Many(2, i => new AudioClip { name = ((MusicM.Sound)i).ToString() });
		return At(go, x, y);
	}

	/// <summary>The rival seed: it flies, turns, dashes and stays on its own; the player's crash
	/// shrinks its power and drops a star, and the last crash kills it and opens the door.</summary>
	static GameObject MakeEnemy13(GameObject lv, float x, float y)
	{
		var star = Sprite("Star_Fall", null);
		star.tag = "star";
		Col<CapsuleCollider>(star, false, 0.5f, 0.5f);
		Body(star, true).constraints = RigidbodyConstraints.FreezePositionZ;
		var fall = star.AddComponent<Star_Fall>();
		fall.star_explode = Particles("star_explode", star);
		fall.Splash_in = SplashPrefab("Splash_in", Splash.animN.Water_in);
		fall.Splash_out = SplashPrefab("Splash_out", Splash.animN.Water_out);

		var go = Sprite("Enemy13", lv);
		go.tag = "Enemy13";
		Col<CapsuleCollider>(go, false, 0.52f, 1f);
		Body(go, false);
		go.AddComponent<TrailRenderer>();
		var e = go.AddComponent<Enemy13>();
		e.P_direction = -1;
		e.star = Prefab(star);
		e.Trail = Many(2, i => Particles("Trail" + i, go));
		e.Skill_Stay = Particles("Skill_Stay", go);
		e.shield = Sprite("shield", go, false);
		e.Power = Particles("Power", go);
		e.PSexplode = Particles("PSexplode", go);
		e.Splash_in = fall.Splash_in;
		e.Splash_out = fall.Splash_out;
		e.DangerCollider = Obj("DangerCollider", go, false, "touch_die");
		Col<CapsuleCollider>(e.DangerCollider, true, 0.6f, 1f);
		return At(go, x, y);
	}

	/// <summary>The eyed egg that blinks and shakes (Animation), and a lone blinking eye.</summary>
	static GameObject MakeEggs(GameObject lv, float x, float y)
	{
		var egg = At(Sprite("Enemy_Egg", lv), x, y);
		egg.tag = "touch_die";
		Col<CapsuleCollider>(egg, true, 0.6f, 0.8f);
		egg.AddComponent<Animation>();
		egg.AddComponent<Enemy_Egg>().Eye = Sprite("Eye", egg);
		var eye = At(Sprite("Enemy_Eye", lv), x + 1.5f, y + 1.2f);
		var blink = eye.AddComponent<Enemy_Eye>();
		blink.BlinkCD_min = 2f;
		blink.BlinkCD_max = 4f;
		return egg;
	}

	/// <summary>A bubble the player bounces on (tag up; it pops by Animation), and a loose bubble
	/// that bounces between an up pad and a down ceiling.</summary>
	static GameObject MakeBubbles(GameObject lv, float x, float y)
	{
		var bubble = At(Sprite("Bubble", lv), x, y);
		bubble.tag = "up";
		Col<BoxCollider>(bubble, false, 1f, 0.4f);
		Col<BoxCollider>(bubble, true, 1.2f, 0.8f);
		bubble.AddComponent<Animation>();
		bubble.AddComponent<Bubble>();
		Col<BoxCollider>(At(Obj("Pad", lv, true, "up"), x + 5.5f, y), false, 1.5f, 0.3f);
		Col<BoxCollider>(At(Obj("Ceiling", lv, true, "down"), x + 5.5f, y + 1.4f), false, 1.5f, 0.3f);
		var loose = At(Sprite("BubbleCollision", lv), x + 5.5f, y + 1.2f);
		Col<CapsuleCollider>(loose, false, 0.5f, 0.5f);
		Body(loose, true);
		loose.AddComponent<BubbleCollision>();
		return bubble;
	}

	/// <summary>Water (the player splashes in and out) with a fountain (its column lifts, tag
	/// Fountain) and a falling-rock spawner whose rocks splash.</summary>
	static GameObject MakeWater(GameObject lv, float x, float y)
	{
		var water = At(Obj("Water", lv, true, "Water"), x, y);
		Col<BoxCollider>(water, true, 4f, 1f);
		playerCtrl.Splash_in = SplashPrefab("Splash_in", Splash.animN.Water_in);
		playerCtrl.Splash_out = SplashPrefab("Splash_out", Splash.animN.Water_out);
		var f = Obj("Fountain", lv).AddComponent<FountainCtrl>();
		f.StartTime = 2f;
		f.FinishTime = 1f;
		f.Col = Obj("Col", f.gameObject, true, "Fountain");
		Col<BoxCollider>(f.Col, true, 0.8f, 4f);
		f.Ps1 = Particles("Ps1", f.gameObject);
		f.Ps2 = Particles("Ps2", f.gameObject);
		At(f.gameObject, x - 1, y);
		MakeEnemy5Appear(lv, x + 1, y + 2.2f);
		return water;
	}

	/// <summary>A moving floor named Move that carries the player, and a spike ball orbiting its
	/// centre (put back on revive by ReliveSet).</summary>
	static GameObject MakeProps(GameObject lv, float x, float y)
	{
		var floor = At(Sprite("Move", lv), x, y);
		floor.tag = "touch_walk";
		Col<BoxCollider>(floor, false, 1.5f, 0.3f);
		var m = floor.AddComponent<Move>();
		m.TargetPositon = new Vector3(x + 3, y, 0);
		m.speed = m.speed_back = 1f;
		m.staytime = m.staytime_back = 1f;
		var center = At(Obj("Center", lv), x + 1.5f, y + 2.4f);
		var ball = At(Sprite("Rotation", lv), x + 2.5f, y + 2.4f);
		ball.tag = "touch_die";
		Col<CapsuleCollider>(ball, true, 0.4f, 0.4f);
		var r = ball.AddComponent<Rotation>();
		r.center = center.transform;
		r.speed = 90f;
		ball.AddComponent<ReliveSet>();
		return floor;
	}

	/// <summary>The level hint that fades when the game starts, a swaying leaf and a tinted stone.</summary>
	static GameObject MakeDecor(GameObject lv)
	{
		var hint = At(Sprite("Lv_teach", lv), 0, -0.5f);
		hint.AddComponent<Lv_teach>();
		var leaf = At(Sprite("Leaf", lv), -2, -2f);
		leaf.AddComponent<Animation>();
		leaf.AddComponent<Leaf>();
		At(Sprite("Stone", lv), 4.5f, -2.2f).AddComponent<ChangeColor>();
		return hint;
	}

	/// <summary>A power pickup and a crash-skill pickup (tag prop) on the first hop, and a swaying
	/// leaf: what a revive puts back.</summary>
	static void MakePickups(GameObject lv)
	{
		var recover = At(Sprite("Prop_Recover", lv), -2.7f, -1.3f);
		recover.tag = "prop";
		Col<BoxCollider>(recover, true, 0.6f, 1.2f);
		recover.AddComponent<Prop_Recover>();
		var skill = At(Sprite("Prop_Skill", lv), -0.9f, -2f);
		skill.tag = "prop";
		Col<BoxCollider>(skill, true, 0.6f, 0.6f);
		skill.AddComponent<Prop_Skill>().style = Prop_Skill.SkillStye.crash;
		var leaf = At(Sprite("Leaf", lv), 4.5f, -2f);
		leaf.AddComponent<Animation>();
		leaf.AddComponent<Leaf>();
	}

	/// <summary>Walls (touch_turn) at the level's sides, for the kinds that roam.</summary>
	static void Walls(GameObject lv)
	{
		foreach (var x in new[] { -6.5f, 6.5f })
			Col<BoxCollider>(At(Obj("Wall", lv, true, "touch_turn"), x, -1), false, 0.5f, 4f);
	}

	/// <summary>Which placeholder level holds which kinds (a stage level gets them in N and H).</summary>
	static partial void BuildEnemies()
	{
		Fill("StageS0_Lv1", lv => MakeDecor(lv));
		Fill("StageS0_Lv4", lv =>
		{
			// The blob hangs over the first hop; the bubble's push up meets a ceiling that pushes down.
			lv.transform.Find("Thorns").tag = "down";
			MakeEnemy1(lv, -2f, 0.25f);
			MakeBubbles(lv, -0.9f, -2.3f);
			MakeEnemy3(lv, 2f, -2.1f);
		});
		// The fountain lifts the seed to the ceiling, which pushes it back down instead of killing.
		Fill("StageS0_Lv5", lv => { lv.transform.Find("Thorns").tag = "down"; MakeEnemy2Appear(lv, -5.5f, 0); MakeWater(lv, 1, -2.2f); });
		Fill("StageS0_Lv6", lv => { MakeEnemy6(lv, 0, -2f); MakeEnemy10(lv, -6, -2.2f); MakeEggs(lv, 2, -2.1f); });
		Fill("StageS0_Lv7", lv => { MakeEnemy8(lv, 2, -1.2f); MakeEnemy11(lv, -1.5f, -2f); MakePickups(lv); });
		Fill("StageS0_Lv8", lv =>
		{
			// The rival's arena: its ceiling pushes down instead of killing, the key sits out of the way.
			Walls(lv);
			lv.transform.Find("Thorns").tag = "down";
			lv.GetComponent<ChallengeSLVCtrl>().Key_Position = new Vector3(-5.5f, -0.3f, 0);
			MakeEnemy13(lv, 3, -1.6f);
		});
		Fill("Stage1_Lv1", lv => { Walls(lv); MakeEnemy9(lv, -2.3f, -1.5f); MakeEnemy12(lv, -1, -0.5f, true); MakeEnemy12(lv, 3, -0.3f, false); });
		Fill("Stage1_Lv2", lv => MakeProps(lv, -1, -2.2f));
	}

	static void Fill(string level, Action<GameObject> make)
	{
		var stage = level.Substring(0, level.IndexOf('_'));
		LevelFill["StageLv/" + stage + "/" + level] = root =>
		{
			var n = root.transform.Find("N");
			if (n == null) make(root);
			else { make(n.gameObject); make(root.transform.Find("H").gameObject); }
		};
	}
}

public static partial class Show
{
	/// <summary>The level's enemies and spawners: name and position (the rival seed's power too).</summary>
	static partial void ShowEnemies()
	{
		var kinds = new[] { typeof(Enemy1), typeof(Enemy2), typeof(Enemy2_Appear), typeof(Enemy3), typeof(Enemy5), typeof(Enemy5_Appear),
			typeof(Enemy6), typeof(Enemy8), typeof(Enemy9), typeof(Enemy9_Appear), typeof(Enemy10), typeof(Enemy11), typeof(Enemy12),
			typeof(Enemy13), typeof(Enemy_Egg), typeof(Enemy_Eye), typeof(Star_Fall), typeof(Move), typeof(Rotation), typeof(Prop_Recover),
			typeof(Prop_Skill), typeof(Bubble), typeof(BubbleCollision), typeof(FountainCtrl), typeof(Leaf), typeof(Lv_teach) };
		var shown = kinds.SelectMany(t => Resources.FindObjectsOfTypeAll(t).Cast<Component>())
			.Where(c => c.gameObject.activeInHierarchy)
			.Select(c =>
			{
				var p = c is Enemy5 ? ((Enemy5)c).Enemy.transform.position : c.transform.position;
				return string.Format("{0} ({1:0.0}, {2:0.0}){3}", c.name, p.x, p.y, State(c));
			}).ToList();
		if (shown.Count > 0) Console.WriteLine("enemies: " + string.Join(", ", shown));
	}

	/// <summary>What the kind is doing, where its code keeps it.</summary>
	static string State(Component c)
	{
		if (c is Enemy1) return ((Enemy1)c).Enemy.GetComponent<CapsuleCollider>().radius > 0.3f ? " puffed" : "";
		if (c is Prop_Recover || c is Prop_Skill) return c.collider.enabled ? "" : " taken";
		if (c is Bubble || c is Leaf) return c.animation.isPlaying ? (c is Bubble ? " popping" : " swaying") : "";
		if (c is BubbleCollision) return c.rigidbody.velocity.y > 0 ? " rising" : " falling";
		if (c is FountainCtrl) return ((FountainCtrl)c).Col.collider.enabled ? " spraying" + (PlayerCtrl.bo_fountain ? ", lifting the player" : "") : "";
		if (c is Lv_teach) return " alpha " + c.renderer.material.color.a.ToString("0.0");
		if (c is Enemy3) return ((Enemy3)c).Enemy.IsPlaying("Enemy3_Hit") ? " hit" : "";
		if (c is Enemy_Egg) return ((Enemy_Egg)c).Eye.transform.localScale.y < 1 ? " blinking" : "";
		if (c is Enemy_Eye) return c.transform.localScale.y < 1 ? " blinking" : "";
		if (c is Enemy6) return c.animation.isPlaying ? " biting" : "";
		if (c is Enemy10) return ((Enemy10)c).pincers.IsPlaying("Enemy10") ? " pincers" : "";
		if (c is Enemy11) return ((Enemy11)c).AttackRange.collider.enabled ? " striking" : "";
		if (c is Enemy9) return ((Enemy9)c).Star.collider.enabled ? " with star" : "";
		if (c is Enemy12) return ((Enemy12)c).Body.activeSelf ? "" : " exploded";
		if (c is Enemy13) return " power " + ((Enemy13)c).Power.startSize.ToString("0.0") + (((Enemy13)c).Power.isPlaying ? "" : " dead") + (((Enemy13)c).DangerCollider.activeSelf ? " danger" : "");
		return "";
	}
}
