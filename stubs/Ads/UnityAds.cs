// Stand-in for the Unity Ads SDK's UnityAds events (only the ones the game's scripts subscribe to).
using System;

namespace UnityEngine.Advertisements
{
	public static class UnityAds
	{
		internal static void Clear() { OnShow = null; OnVideoCompleted = null; }

		public static event Action OnShow;
		// Reward item (here the zone) and whether the video was skipped.
		public static event Action<string, bool> OnVideoCompleted;

		internal static void RaiseShow()
		{
			if (OnShow != null) OnShow();
		}

		internal static void RaiseVideoCompleted(string rewardItemKey, bool skipped)
		{
			if (OnVideoCompleted != null) OnVideoCompleted(rewardItemKey, skipped);
		}
	}
}
