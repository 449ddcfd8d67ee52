// Stand-in for Unity Ads (UnityEngine.Advertisements): not the ad service, no network. Initialize
// makes every zone ready; Show plays the ad at once and answers Finished through the options'
// resultCallback, or Failed before Initialize. Written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		/// <summary>For the host and tests: the zones of the ads played.</summary>
		public static readonly List<string> Shown = new List<string>();

		static Advertisement()
		{
			World.OnReset += () => { initialized = false; Shown.Clear(); };
		}

		public static void Initialize(string appId, bool testMode)
		{
			Debug.Log("Unity Ads initialized: " + appId + (testMode ? " (test mode)" : ""));
			initialized = true;
		}

		public static bool isReady(string zoneId) => initialized;

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (initialized)
			{
				Debug.Log("Unity Ads: playing " + zoneId);
				Shown.Add(zoneId);
				result = ShowResult.Finished;
			}
			options?.resultCallback?.Invoke(result);
		}
	}
}
