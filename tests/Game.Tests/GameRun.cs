using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game through the host (play/): its assemblies are loaded afresh, so each run
/// begins with the game's static state as a new process has it, and Random from the same seed. Commands and their printed output
/// are the host's own; a save folder can be shared by several runs.
/// </summary>
public sealed class GameRun : IDisposable
{
	static readonly string[] Fresh = { "Play", "Game", "UnityEngine", "Plugins", "LitJson" };
	public static readonly TimeServer Time = StartTimeServer();

	readonly AssemblyLoadContext context;
	object host;
	public readonly string Save;

	static TimeServer StartTimeServer()
	{
		var server = new TimeServer(0);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		return server;
	}

	class Context : AssemblyLoadContext
	{
		public Context() : base(true) { }
		protected override Assembly Load(AssemblyName name)
		{
			var path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return Fresh.Contains(name.Name) && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
		}
	}

	public static string NewSave()
	{
		var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>Starts the game on the save folder (a new empty one if none is given); prefs (ints or
	/// strings) are written into the save before the start.</summary>
	public GameRun(string save = null, params (string key, object value)[] prefs)
	{
		Save = save ?? NewSave();
		context = new Context();
		foreach (var name in Fresh) context.LoadFromAssemblyName(new AssemblyName(name));
		var play = context.Assemblies.First(a => a.GetName().Name == "Play");
		Capture(() =>
		{
			var prefsType = Type("PlayerPrefs");
			prefsType.GetMethod("UseFolder").Invoke(null, new object[] { Save });
			Type("Random").GetProperty("seed").SetValue(null, 2);
			foreach (var p in prefs) prefsType.GetMethod(p.value is string ? "SetString" : "SetInt").Invoke(null, new object[] { p.key, p.value });
			prefsType.GetMethod("Save").Invoke(null, null);
			return null;
		});
		Output = Capture(() => host = Activator.CreateInstance(play.GetType("Host"), Save));
	}

	/// <summary>What the boot printed.</summary>
	public string Output { get; private set; }

	/// <summary>A type of the game, the engine or the plug-ins, by name.</summary>
	public Type Type(string name)
	{
		return context.Assemblies.SelectMany(a => a.GetTypes()).First(t => t.Name == name);
	}

	public object Get(string type, string member)
	{
		var t = Type(type);
		var p = t.GetProperty(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		return p != null ? p.GetValue(null) : t.GetField(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
	}

	public void Set(string type, string member, object value)
	{
		var t = Type(type);
		var p = t.GetProperty(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (p != null) p.SetValue(null, value);
		else t.GetField(member, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	public int Pref(string key)
	{
		return (int)Type("PlayerPrefs").GetMethod("GetInt").Invoke(null, new object[] { key, 0 });
	}

	public string PrefString(string key)
	{
		return (string)Type("PlayerPrefs").GetMethod("GetString").Invoke(null, new object[] { key, "" });
	}

	/// <summary>Exceptions the game's code threw so far.</summary>
	public int Errors { get { return (int)Get("Engine", "Errors"); } }
	public bool Quit { get { return (bool)Get("Engine", "QuitRequested"); } }

	/// <summary>Runs host commands, one a line; returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		return Capture(() =>
		{
			var m = host.GetType().GetMethod("Do");
			foreach (var c in commands) m.Invoke(host, new object[] { c });
			return null;
		});
	}

	static string Capture(Func<object> f)
	{
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { f(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	public void Dispose()
	{
		if (!Quit) Do("quit");
		context.Unload();
	}
}
