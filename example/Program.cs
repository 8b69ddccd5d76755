// The start: loads the first scene (mainUI, or the one named on the command line), runs frames and takes commands,
// one a line: press KEY, hold KEY, release KEY, wait SECONDS, show, quit. KEY is a UnityEngine.KeyCode name.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("HARRY_DATA");
		if (string.IsNullOrEmpty(data)) data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".harry");
		Directory.CreateDirectory(data);
		Scenes.Start(data, args.Length > 0 ? args[0] : "mainUI");
		EngineHost.Run(2f);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string command = words[0].ToLowerInvariant();
			string arg = words.Length > 1 ? words[1] : "";
			if (command == "quit") break;
			else if (command == "show") Console.WriteLine(Scenes.Show());
			else if (command == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) EngineHost.Run(seconds);
			else if ((command == "press" || command == "hold" || command == "release") && Enum.TryParse(arg, true, out KeyCode key))
			{
				if (command == "press") EngineHost.Press(key);
				else if (command == "hold") EngineHost.KeyDown(key);
				else EngineHost.KeyUp(key);
			}
			else Console.WriteLine("commands: press KEY, hold KEY, release KEY, wait SECONDS, show, quit");
			if (EngineHost.quitRequested) break;
		}
		EngineHost.Quit();
	}
}
