// Stand-in for iTween: each tween is an iTween component on the tweened object that moves, scales,
// rotates, shakes, fades or colours it (or runs a number for onupdate) in Update over its time (or
// distance / speed), after its delay, in scaled time or (ignoretimescale) unscaled time, with Penner's easing, and calls
// onstart / onupdate / oncomplete on their targets by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic,
		easeOutExpo,
		easeInBack, easeOutBack, easeInOutBack,
	}

	/// <summary>The ease of a tween that names none (the short forms FadeTo, ScaleTo, ColorTo).</summary>
	const EaseType DefaultEase = EaseType.easeOutExpo;
	/// <summary>The length of a tween that gives neither time nor speed.</summary>
	const float DefaultTime = 1f;

	// The tween (none of it is copied by Instantiate: a copied tween has no arguments and ends).
	[NonSerialized] string type, method;
	[NonSerialized] Hashtable args;
	[NonSerialized] bool started, finished, isChild, isLocal, useRealTime;
	[NonSerialized] float time, delayLeft, runtime, lastRealTime;
	[NonSerialized] EaseType ease;
	// Its targets.
	[NonSerialized] Vector3 from, to, applied;
	[NonSerialized] bool[] axes = new bool[3];
	[NonSerialized] float fromValue, toValue, value;
	[NonSerialized] List<ColorHolder> colors;

	/// <summary>One colour the tween changes: a renderer's material, a tk2d sprite or a text mesh.</summary>
	class ColorHolder
	{
		public Func<Color> get;
		public Action<Color> set;
		public Color from, to;
	}

	// ---- arguments ----

	/// <summary>Makes the argument table from name, value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		var table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	bool ArgHas(string key) { return args.ContainsKey(key); }
	float ArgFloat(string key, float defaultValue) { return ArgHas(key) ? Convert.ToSingle(args[key]) : defaultValue; }
	bool ArgBool(string key, bool defaultValue) { return ArgHas(key) ? (bool)args[key] : defaultValue; }

	// ---- starting, stopping, counting ----

	/// <summary>Readies an object for tweening; the stand-in has nothing to load beforehand.</summary>
	public static void Init(GameObject target)
	{
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "move", "add"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
	/// <summary>Runs a number from "from" to "to" (floats) and hands it to onupdate each frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
	/// <summary>Fades the object and (includechildren, true unless set) its children.</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "color", "fade"); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	/// <summary>Colours the object and (includechildren, true unless set) its children.</summary>
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "color", "to"); }
	public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		// Keys are read in lower case, as iTween does.
		var clean = new Hashtable();
		foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;

		// A fade or colour goes to every child too, each with its own tween; only the tween on the
		// object itself calls back.
		if (type == "color" && (!clean.ContainsKey("includechildren") || (bool)clean["includechildren"]))
			foreach (Transform child in target.transform)
			{
				var childArgs = (Hashtable)clean.Clone();
				childArgs["ischild"] = true;
				Launch(child.gameObject, childArgs, type, method);
			}

		// An identical tween already running on the object is not started again.
		foreach (var other in target.GetComponents<iTween>())
			if (!other.finished && other.type == type && other.method == method && SameArgs(other.args, clean)) return;

		var tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.method = method;
		tween.args = clean;
		tween.isChild = tween.ArgBool("ischild", false);
		tween.isLocal = tween.ArgBool("islocal", false);
		tween.useRealTime = tween.ArgBool("ignoretimescale", false);
		tween.delayLeft = tween.ArgFloat("delay", 0);
		tween.ease = clean.ContainsKey("easetype") ? ToEase(clean["easetype"]) : DefaultEase;
		tween.lastRealTime = Time.realtimeSinceStartup;
	}

	static EaseType ToEase(object v)
	{
		if (v is EaseType) return (EaseType)v;
		return (EaseType)Enum.Parse(typeof(EaseType), v.ToString(), true);
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a == null || a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
		{
			if (!b.ContainsKey(e.Key)) return false;
			if (!Equals(e.Value, b[e.Key])) return false;
		}
		return true;
	}

	/// <summary>Stops every tween on the object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (var tween in target.GetComponents<iTween>())
			if (!tween.finished)
			{
				tween.finished = true;
				Destroy(tween);
			}
	}

	/// <summary>Stops every tween on the object and, if asked, on all its children.</summary>
	public static void Stop(GameObject target, bool includeChildren)
	{
		Stop(target);
		if (includeChildren)
			foreach (Transform child in target.transform) Stop(child.gameObject, true);
	}

	/// <summary>How many tweens run (or wait for their delay) on the object.</summary>
	public static int Count(GameObject target)
	{
		int n = 0;
		foreach (var tween in target.GetComponents<iTween>()) if (!tween.finished && tween.args != null) n++;
		return n;
	}

	// ---- running ----

	void Update()
	{
		if (finished) return;
		if (args == null)
		{
			finished = true;
			Destroy(this);
			return;
		}
		float now = Time.realtimeSinceStartup;
		float dt = useRealTime ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;

		if (!started)
		{
			delayLeft -= dt;
			if (delayLeft > 0) return;
			dt = -delayLeft;
			started = true;
			TweenStart();
			TweenCallback("onstart", null);
			if (finished) return;
		}

		runtime += dt;
		float percentage = time > 0 ? runtime / time : 1;
		if (percentage >= 1)
		{
			TweenApply(1);
			finished = true;
			TweenCallback("onupdate", type == "value" ? (object)value : null);
			TweenCallback("oncomplete", null);
			Destroy(this);
		}
		else
		{
			TweenApply(percentage);
			TweenCallback("onupdate", type == "value" ? (object)value : null);
		}
	}

	/// <summary>Takes the start values, works out the end values, and the time from the speed.</summary>
	void TweenStart()
	{
		float distance = 0;
		var t = transform;
		if (type == "move" && method == "to")
		{
			from = isLocal ? t.localPosition : t.position;
			to = TargetVector("position", from);
			distance = (to - from).magnitude;
		}
		else if (type == "move" || type == "shake")
		{
			from = isLocal ? t.localPosition : t.position;
			to = TargetVector("amount", Vector3.zero);
			applied = Vector3.zero;
			distance = to.magnitude;
		}
		else if (type == "scale")
		{
			from = t.localScale;
			to = TargetVector("scale", from);
			distance = (to - from).magnitude;
		}
		else if (type == "rotate")
		{
			from = isLocal ? t.localEulerAngles : t.eulerAngles;
			to = TargetVector("rotation", from);
			// The shorter way round, as iTween turns.
			for (int i = 0; i < 3; i++) to[i] = from[i] + DeltaAngle(from[i], to[i]);
			distance = (to - from).magnitude;
		}
		else if (type == "value")
		{
			fromValue = ArgFloat("from", 0);
			toValue = ArgFloat("to", 0);
			value = fromValue;
			distance = Math.Abs(toValue - fromValue);
		}
		else if (type == "color")
		{
			colors = new List<ColorHolder>();
			var r = GetComponent<Renderer>();
			if (r != null) AddColor(() => r.material.color, c => r.material.color = c);
			var sprite = GetComponent<tk2dBaseSprite>();
			if (sprite != null) AddColor(() => sprite.color, c => sprite.color = c);
			var textMesh = GetComponent<tk2dTextMesh>();
			if (textMesh != null) AddColor(() => textMesh.color, c => textMesh.color = c);
			if (colors.Count > 0)
			{
				Color a = colors[0].from, b = colors[0].to;
				distance = Mathf.Sqrt((b.r - a.r) * (b.r - a.r) + (b.g - a.g) * (b.g - a.g) + (b.b - a.b) * (b.b - a.b) + (b.a - a.a) * (b.a - a.a));
			}
		}

		time = ArgFloat("time", DefaultTime);
		if (ArgHas("speed"))
		{
			float speed = ArgFloat("speed", 0);
			time = speed > 0 ? distance / speed : 0;
		}
	}

	/// <summary>The end vector: the whole-vector key if given, then the x, y and z keys; only the
	/// axes named are changed by the tween.</summary>
	Vector3 TargetVector(string wholeKey, Vector3 start)
	{
		Vector3 v = start;
		bool whole = ArgHas(wholeKey);
		if (whole) v = (Vector3)args[wholeKey];
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
		{
			axes[i] = whole || ArgHas(names[i]);
			if (ArgHas(names[i])) v[i] = ArgFloat(names[i], 0);
		}
		return v;
	}

	void AddColor(Func<Color> get, Action<Color> set)
	{
		var h = new ColorHolder { get = get, set = set, from = get() };
		Color c = h.from;
		if (method == "fade")
			c.a = ArgFloat("alpha", ArgFloat("amount", c.a));
		else
		{
			if (ArgHas("color")) c = (Color)args["color"];
			c.r = ArgFloat("r", c.r);
			c.g = ArgFloat("g", c.g);
			c.b = ArgFloat("b", c.b);
			c.a = ArgFloat("a", c.a);
		}
		h.to = c;
		colors.Add(h);
	}

	/// <summary>Sets the object to the tween's state at that share of its time.</summary>
	void TweenApply(float percentage)
	{
		var t = transform;
		if (type == "shake")
		{
			// A random offset inside the amount, shrinking to none at the end.
			Vector3 offset = Vector3.zero;
			if (percentage < 1)
			{
				float left = 1 - percentage;
				for (int i = 0; i < 3; i++) offset[i] = UnityEngine.Random.Range(-to[i], to[i]) * left;
			}
			ShakeMove(offset - applied);
			applied = offset;
			return;
		}
		float e = Ease(ease, Mathf.Clamp01(percentage));
		if (type == "move" && method == "to")
		{
			Vector3 p = isLocal ? t.localPosition : t.position;
			for (int i = 0; i < 3; i++) if (axes[i]) p[i] = from[i] + (to[i] - from[i]) * e;
			if (isLocal) t.localPosition = p; else t.position = p;
		}
		else if (type == "move")
		{
			Vector3 done = to * e;
			t.Translate(done - applied, method == "by" ? Space.Self : Space.World);
			applied = done;
		}
		else if (type == "scale")
		{
			Vector3 s = t.localScale;
			for (int i = 0; i < 3; i++) if (axes[i]) s[i] = from[i] + (to[i] - from[i]) * e;
			t.localScale = s;
		}
		else if (type == "rotate")
		{
			Vector3 r = from + (to - from) * e;
			if (isLocal) t.localEulerAngles = r; else t.eulerAngles = r;
		}
		else if (type == "value")
		{
			value = fromValue + (toValue - fromValue) * e;
		}
		else if (type == "color")
		{
			foreach (var h in colors)
				h.set(new Color(h.from.r + (h.to.r - h.from.r) * e, h.from.g + (h.to.g - h.from.g) * e,
					h.from.b + (h.to.b - h.from.b) * e, h.from.a + (h.to.a - h.from.a) * e));
		}
	}

	void ShakeMove(Vector3 delta)
	{
		if (isLocal) transform.localPosition += delta;
		else transform.position += delta;
	}

	static float DeltaAngle(float current, float target)
	{
		float d = Mathf.Repeat(target - current, 360);
		return d > 180 ? d - 360 : d;
	}

	/// <summary>Penner's easing equations: the share of the change done at t (0..1) of the time.</summary>
	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.easeOutQuad: return -t * (t - 2);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: { float u = t - 1; return u * u * u + 1; }
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: { float u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
			case EaseType.easeInOutBack:
			{
				float s2 = s * 1.525f, u = t * 2;
				if (u < 1) return 0.5f * (u * u * ((s2 + 1) * u - s2));
				u -= 2;
				return 0.5f * (u * u * ((s2 + 1) * u + s2) + 2);
			}
			default: return t;
		}
	}

	/// <summary>Sends the callback named under key to its target (the tweened object unless
	/// key + "target" names one), with key + "params" or the given argument.</summary>
	void TweenCallback(string key, object argument)
	{
		if (isChild) return;
		var methodName = args[key] as string;
		if (string.IsNullOrEmpty(methodName)) return;
		GameObject target = ArgHas(key + "target") ? args[key + "target"] as GameObject : gameObject;
		if (target == null) return;
		object parameter = ArgHas(key + "params") ? args[key + "params"] : argument;
		target.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
	}
}
