// The host: does Unity's part for the game in src/. It builds the scene in code (Scene.cs), runs the
// frame loop at a fixed 1/60 s of game time, and reads one command a line from standard input or
// from a file named as the argument. Settings: --save DIR (the save folder; default ./save). The
// time web service is reached through the standard http_proxy setting (see README).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string save = "save", file = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
			else file = args[i];
		}
		var host = new Host(save);
		TextReader input = file != null ? File.OpenText(file) : Console.In;
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			host.Do(line);
		if (!Engine.QuitRequested) host.Do("quit");
		Console.WriteLine("exceptions: " + Engine.Errors);
		return Engine.Errors == 0 ? 0 : 1;
	}
}
