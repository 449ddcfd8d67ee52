// Stand-in for the Chartboost ads SDK (interstitials, rewarded videos, more apps): not the SDK, no
// network. Caching an item makes it available at once and raises didCache...; showing one uses it
// up; a rewarded video plays at once and then raises didCompleteRewardedVideo. Written from the
// game's calls. The enums live in src/ChartboostSDK/CBEnums.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		/// <summary>The reward a completed rewarded video reports.</summary>
		public const int RewardedVideoReward = 1;

		static readonly HashSet<(string kind, CBLocation at)> cached = new HashSet<(string, CBLocation)>();
		/// <summary>For the host and tests: what was shown, as "interstitial", "rewarded video" or "more apps".</summary>
		public static readonly List<string> Shown = new List<string>();

		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		static Chartboost()
		{
			World.OnReset += () =>
			{
				cached.Clear();
				Shown.Clear();
				didCacheRewardedVideo = null;
				didCompleteRewardedVideo = null;
			};
		}

		public static void cacheInterstitial(CBLocation location) => cached.Add(("interstitial", location));
		public static bool hasInterstitial(CBLocation location) => cached.Contains(("interstitial", location));
		public static void showInterstitial(CBLocation location) => Show("interstitial", location);

		public static void cacheRewardedVideo(CBLocation location)
		{
			cached.Add(("rewarded video", location));
			didCacheRewardedVideo?.Invoke(location);
		}
		public static bool hasRewardedVideo(CBLocation location) => cached.Contains(("rewarded video", location));
		public static void showRewardedVideo(CBLocation location)
		{
			if (Show("rewarded video", location)) didCompleteRewardedVideo?.Invoke(location, RewardedVideoReward);
		}

		public static void cacheMoreApps(CBLocation location) => cached.Add(("more apps", location));
		public static void showMoreApps(CBLocation location) => Show("more apps", location);

		static bool Show(string kind, CBLocation location)
		{
			if (!cached.Remove((kind, location)))
			{
				Debug.Log("Chartboost: no " + kind + " cached at " + location);
				return false;
			}
			Debug.Log("Chartboost: showing " + kind + " at " + location);
			Shown.Add(kind);
			return true;
		}
	}
}
