// The start: does Unity's part. It builds the game's scenes in code (no scene files), registered in
// build order, registers the Photon prefabs, loads scene 0 and runs the game while it reads typed
// commands, one a line, from standard input. PlayerPrefs are kept between starts in one file in the
// user's local application-data folder, loaded before scene 0 and written when the input ends.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "fish-aquarium", "playerprefs.txt");
		Action load = () => PlayerPrefs.Load(prefs);
		World.OnReset += load; // only this start's reset loads the file
		Scenes.Start();
		World.OnReset -= load;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string answer = Commands.Do(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}
		PlayerPrefs.Save(prefs);
	}
}
