// Stand-in for SOOMLA Profile: not SOOMLA. Opening the app's rating page only opens its store
// address through Application.OpenURL. Written from the game's calls.
using UnityEngine;

namespace Soomla.Profile
{
	public static class SoomlaProfile
	{
		public const string AppRatingPage = "market://details?id=com.example.fishgame";

		public static void OpenAppRatingPage() => Application.OpenURL(AppRatingPage);
	}
}
