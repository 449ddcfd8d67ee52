// The start: does Unity's part. It builds the game's scenes in code (no scene files), registered in
// build order, registers the Photon prefabs, loads scene 0 and runs the game while it reads typed
// commands, one a line, from standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string answer = Commands.Do(line);
			if (answer.Length > 0) Console.WriteLine(answer);
		}
	}
}
