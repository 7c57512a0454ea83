// Stand-in for the Unity Ads SDK's Advertisement (only what the game's scripts call): ads are ready once initialized and play at once.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static void Clear() { mInitialized = false; VideoZones.Clear(); allowPrecache = false; SkipVideos = false; }

		// Zones that play a video (a setting of the ads service); a null entry stands for the default zone.
		public static HashSet<string> VideoZones = new HashSet<string>();

		// Whether the viewer skips each video; off unless a test sets it.
		public static bool SkipVideos;

		private static bool mInitialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode)
		{
			mInitialized = true;
			Debug.Log("Unity Ads: initialized " + appId + (testMode ? " in test mode" : ""));
		}

		public static bool isReady(string zoneId)
		{
			return mInitialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (!mInitialized)
			{
				Debug.LogWarning("Unity Ads: not initialized");
			}
			else
			{
				bool video = VideoZones.Contains(zoneId);
				Debug.Log("Unity Ads: showing " + (video ? "video" : "picture") + " ad of zone " + (zoneId ?? "(default)"));
				UnityAds.RaiseShow();
				if (video)
				{
					UnityAds.RaiseVideoCompleted(zoneId, SkipVideos);
				}
				result = video && SkipVideos ? ShowResult.Skipped : ShowResult.Finished;
			}
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(result);
			}
		}
	}
}
