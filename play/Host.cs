// The host's command loop: tap, type, key, click, drag, wait, show, quit (see README). Each command
// runs frames of 1/60 s of game time, each after the pending web requests have their answer; the
// scene comes from Scene.Build.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
	public const float Frame = 1f / 60f;
	/// <summary>Loads the save folder, builds the scene and runs the boot until the title is up.</summary>
	public Host(string saveFolder)
	{
		PlayerPrefs.UseFolder(saveFolder);
		Engine.Load(Scene.Build);
		Run(2f);
	}

	public void Run(float seconds)
	{
		// Seconds round to whole frames with a minimum of one, so 0.5 gives 30 frames and 0 still
		// gives 1; the loop stops early once a quit is requested.
		for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Frame)); i < n && !Engine.QuitRequested; i++)
		{
			WWW.WaitPending();
			Engine.Step(Frame);
		}
	}

	/// <summary>
	/// Invariant culture makes "1.5" parse the same under any machine locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public void Do(string line)
	{
		var w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped without being echoed.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Console.WriteLine("> " + line.Trim());
		switch (w[0])
		{
			case "tap":
				var path = w[1].Split('/');
				// "Parent/Name" matches the item name and its direct parent's name, while a bare
				// name matches under any parent.
				var named = Resources.FindObjectsOfTypeAll(typeof(tk2dUIItem)).Cast<tk2dUIItem>()
					.Where(i => i.name == path[path.Length - 1] && (path.Length == 1 || (i.transform.parent != null && i.transform.parent.name == path[0]))).ToList();
				var item = named.FirstOrDefault(i => i.gameObject.activeInHierarchy && i.enabled && (i.collider == null || i.collider.enabled));
				if (item != null) { item.SimulateClick(); Run(Frame); }
				else if (named.Count == 0) Console.WriteLine("no button " + w[1]);
				else if (named.Any(i => i.gameObject.activeInHierarchy)) Console.WriteLine("button " + w[1] + " refuses: its collider or item is off");
				else Console.WriteLine("button " + w[1] + " refuses: inactive");
				break;
			case "type":
				var input = Resources.FindObjectsOfTypeAll(typeof(tk2dUITextInput)).FirstOrDefault(t => t.name == w[1]) as tk2dUITextInput;
				// The remaining words are rejoined with single spaces, so extra spacing collapses,
				// and no frame is run.
				if (input != null) input.Text = string.Join(" ", w.Skip(2));
				else Console.WriteLine("no text input " + w[1]);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Run(Frame);
				break;
			case "click":
				// With no coordinates the click lands at screen centre. Press and release happen
				// in separate frames so the press is seen.
				var p = w.Length >= 3 ? new Vector3(F(w[1]), F(w[2]), 0) : new Vector3(Screen.width / 2, Screen.height / 2, 0);
				Input.SetMouse(p, true); Run(Frame);
				Input.SetMouse(p, false); Run(Frame);
				break;
			case "drag":
				Vector3 a = new Vector3(F(w[1]), F(w[2]), 0), b = new Vector3(F(w[3]), F(w[4]), 0);
				// The drag takes 11 held steps from a to b (i/10 runs 0 to 1), one frame each,
				// then releases at b.
				for (int i = 0; i <= 10; i++) { Input.SetMouse(a + (b - a) * (i / 10f), true); Run(Frame); }
				Input.SetMouse(b, false); Run(Frame);
				break;
			case "wait":
				Run(F(w[1]));
				break;
			case "show":
				Show.Print();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
		}
	}
}
