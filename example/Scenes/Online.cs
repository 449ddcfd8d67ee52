using UnityEngine;

public static partial class Scenes
{
	static void Online() { }
	static void PhotonPrefabs() { }
}
