using UnityEngine;

public static partial class Scenes
{
	static void StartScene() { }
	static void MainMenu() { }
}
