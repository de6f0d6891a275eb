// Plain stand-in for Unity's audio, rendering, animation and particles: they keep their state
// (clip, isPlaying, color, sprite, text) and make no sound and no picture; an Animator runs the
// states and events of the controller the host gives it. Also the camera's screen-to-world mapping,
// WWW (a real HTTP GET) and Social (leaderboards: a local user signs in; calls log).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		public bool isPlaying { get { return playing && enabled; } }
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip c) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		Material sharedMaterial = new Material();
		[NonSerialized] bool ownMaterial;
		public int sortingOrder;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		/// <summary>The renderer's own copy of its material, made on first use, as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = new Material { name = sharedMaterial.name, color = sharedMaterial.color }; ownMaterial = true; }
				return sharedMaterial;
			}
		}
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class TrailRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}
	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Once = 1, Loop = 2 }
	public class AnimationState
	{
		public float normalizedTime;
		public float length = 1f;
		public WrapMode wrapMode;
		internal AnimationEvent[] events = new AnimationEvent[0];
	}
	/// <summary>A call by name (SendMessage) at a time into its clip.</summary>
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}
	/// <summary>A clip as the missing clip assets would define it: its name, length, wrap mode and events.</summary>
	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public AnimationEvent[] events = new AnimationEvent[0];
	}
	/// <summary>Legacy animation: a clip plays for its length (1 s for the blank clips here) in game time,
	/// or until a non-looping state's normalizedTime (set by the caller) reaches 1; Play() plays the
	/// default clip, a clip already playing goes on, and its events are sent at their times.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] AnimationState current;
		[NonSerialized] float startTime;
		public AnimationState this[string clipName]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(clipName, out s))
				{
					states[clipName] = s = new AnimationState();
					var c = clips.Find(x => x.name == clipName);
					if (c != null) { s.length = c.length; s.wrapMode = c.wrapMode; s.events = c.events; }
				}
				return s;
			}
		}
		public void AddClip(AnimationClip c, string newName) { c.name = newName; clips.Add(c); }
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		public bool Play(string clipName)
		{
			if (IsPlaying(clipName)) return true;
			current = this[clipName]; current.normalizedTime = 0; startTime = Time.time;
			Cycle(current, startTime);
			return true;
		}
		/// <summary>Sends the events of one pass of the clip (from start) and, for a loop, of the next.</summary>
		void Cycle(AnimationState s, float start)
		{
			float played = startTime;
			foreach (var e in s.events)
				Engine.Later(start + e.time - Time.time, () => { if (current == s && startTime == played && !destroyed && gameObject.activeInHierarchy) Engine.SendMessage(gameObject, e.functionName, null, false); });
			if (s.wrapMode == WrapMode.Loop)
				Engine.Later(start + s.length - Time.time, () => { if (current == s && startTime == played) Cycle(s, start + s.length); });
		}
		public void Stop() { current = null; }
		public void Sample() { }
		public bool isPlaying
		{
			get { return current != null && (current.wrapMode == WrapMode.Loop || (current.normalizedTime < 1 && Time.time - startTime < current.length)); }
		}
		public bool IsPlaying(string clipName) { AnimationState s; return isPlaying && states.TryGetValue(clipName, out s) && s == current; }
	}

	public enum AnimatorUpdateMode { UnscaledTime = 2 }
	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}
	/// <summary>The state machine an Animator runs, as the host defines it (the controller asset is
	/// missing): states with a length and timed events; the first state is the default.</summary>
	public class RuntimeAnimatorController : Object
	{
		public class State
		{
			public string name;
			public float length = 1f;
			public bool loop;
			public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
			/// <summary>Children switched on from x to y seconds of the clip (a curve on their active state).</summary>
			public Dictionary<string, Vector2> active = new Dictionary<string, Vector2>();
		}
		/// <summary>From a state (null: any other state) to another when the parameter has the value,
		/// or at the end of the clip when parameter is null.</summary>
		public class Transition { public string from, to, parameter; public object value; }
		public List<State> states = new List<State>();
		public List<Transition> transitions = new List<Transition>();
	}
	/// <summary>Animator: keeps its parameters and runs its controller in game time: sends the clips'
	/// events by SendMessage at their times, switches the state's children on in their windows and
	/// takes the first transition whose condition holds.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized] RuntimeAnimatorController.State state;
		[NonSerialized] float time;
		[NonSerialized] int lastFrame;
		public AnimatorUpdateMode updateMode;
		public RuntimeAnimatorController runtimeAnimatorController;
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state == null ? "" : state.name }; }

		/// <summary>One frame of dt seconds; an animator that was off last frame starts over in its default state.</summary>
		internal void Tick(float dt)
		{
			var c = runtimeAnimatorController;
			if (c == null || c.states.Count == 0) return;
			if (state == null || lastFrame != Engine.FrameCount - 1) { state = c.states[0]; time = 0; }
			lastFrame = Engine.FrameCount;
			float from = time;
			time += dt;
			foreach (var e in state.events.ToArray())
				for (float t = e.Key; t <= time; t += state.length)
				{
					if (t > from || t == 0 && from == 0) Engine.SendMessage(gameObject, e.Value, null, false);
					if (!state.loop) break;
				}
			foreach (var tr in c.transitions)
			{
				if (tr.to == state.name || tr.from != null && tr.from != state.name) continue;
				object v;
				bool go = tr.parameter == null ? !state.loop && time >= state.length
					: parameters.TryGetValue(tr.parameter, out v) && v.Equals(tr.value);
				if (!go) continue;
				state = c.states.Find(s => s.name == tr.to);
				time = 0;
				break;
			}
			Vector2 w;
			foreach (var s in c.states)
				foreach (var name in s.active.Keys)
				{
					var child = transform.Find(name);
					if (child != null) child.gameObject.SetActive(state.active.TryGetValue(name, out w) && time >= w.x && time < w.y);
				}
		}
	}

	public class Camera : Behaviour
	{
		float orthographicSize = 3.2f;
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				var go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		/// <summary>Orthographic mapping: the screen's centre is the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
	}

	public class RenderTexture : Object { }
	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A real HTTP GET (the standard http_proxy setting applies); a coroutine that yields it
	/// waits until it is done. A request that gets no answer sets error, as Unity's WWW does.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<WWW> pending = new List<WWW>();
		readonly Task task;
		string body = "", fault;
		public WWW(string url)
		{
			task = Task.Run(async () =>
			{
				try
				{
					var r = await client.GetAsync(url);
					r.EnsureSuccessStatusCode();
					body = await r.Content.ReadAsStringAsync();
				}
				catch (Exception e) { fault = e.GetBaseException().Message; }
			});
			pending.Add(this);
		}
		/// <summary>For the host's frame loop: waits, in real time, until every request made so far
		/// is done, so the next frame sees its answer.</summary>
		public static void WaitPending()
		{
			foreach (var w in pending) w.task.Wait();
			pending.Clear();
		}
		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return isDone ? body : ""; } }
		public string error { get { return isDone ? fault : null; } }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	/// <summary>Leaderboard service stand-in: Authenticate signs in a local stand-in user; each call
	/// logs one line.</summary>
	public static class Social
	{
		class LocalUser : SocialPlatforms.ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("[Social] Authenticate: signed in as the local user");
				if (callback != null) callback(true);
			}
		}
		static readonly LocalUser user = new LocalUser();
		public static SocialPlatforms.ILocalUser localUser { get { return user; } }
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[Social] ReportScore " + board + " " + score);
			if (callback != null) callback(true);
		}
		public static void ShowLeaderboardUI() { Debug.Log("[Social] ShowLeaderboardUI: the leaderboard opens"); }
	}
}
