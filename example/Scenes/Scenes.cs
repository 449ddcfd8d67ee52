// The game's scenes in build order (0 Start, 1 MainMenu, 2 Game, 3 Online, 4 Tank) and the Photon
// prefabs; each scene is built in its own file.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A new world with the scenes registered, and scene 0 loaded.</summary>
	public static void Start()
	{
		World.Reset();
		World.RegisterScene("Start", StartScene);
		World.RegisterScene("MainMenu", MainMenu);
		World.RegisterScene("Game", Game);
		World.RegisterScene("Online", Online);
		World.RegisterScene("Tank", Tank);
		PhotonPrefabs();
		World.LoadNow(0);
	}
}
