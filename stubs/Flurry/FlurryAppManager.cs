// Stand-in for the Flurry ads plug-in's FlurryAppManager (only what the game's scripts call): fetched ads become available, a shown ad is used up.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAppManager
{
	internal static void Clear() { mInstance = null; }

	public static class FlurryData
	{
		public const string VideoAdSpace = "VideoAdSpace";
		public const string FlullScreenBannerId = "FullScreenBanner";
	}

	private static FlurryAppManager mInstance;

	private readonly HashSet<string> mFetched = new HashSet<string>();
	private bool mBottomAdShown;

	public static FlurryAppManager Instance
	{
		get
		{
			if (mInstance == null) mInstance = new FlurryAppManager();
			return mInstance;
		}
	}

	public bool FullScreenIntestitialIsAvailable { get { return mFetched.Contains(FlurryData.FlullScreenBannerId); } }
	public bool VideoIsAvailable { get { return mFetched.Contains(FlurryData.VideoAdSpace); } }

	public void Initialize()
	{
		Debug.Log("Flurry: initialized");
	}

	public void FetchAds()
	{
		mFetched.Add(FlurryData.FlullScreenBannerId);
		mFetched.Add(FlurryData.VideoAdSpace);
		Debug.Log("Flurry: ads fetched");
	}

	public void ShowAd(string space)
	{
		if (mFetched.Remove(space)) Debug.Log("Flurry: showing ad " + space);
		else Debug.Log("Flurry: no ad fetched for " + space);
	}

	public void ShowBottomAd()
	{
		mBottomAdShown = true;
		Debug.Log("Flurry: showing bottom banner");
	}

	public void RemoveAds()
	{
		if (mBottomAdShown) Debug.Log("Flurry: bottom banner removed");
		mBottomAdShown = false;
	}

	public void OnAppResume()
	{
		Debug.Log("Flurry: app resumed");
	}

	public void OnAppPausedOrQuit()
	{
		Debug.Log("Flurry: app paused or quit");
	}
}
