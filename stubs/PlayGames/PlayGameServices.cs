// Stand-in for the Google Play Games plug-in's PlayGameServices (only what the game's scripts call): sign-in.
using UnityEngine;

public static class PlayGameServices
{
	internal static void Clear() { mSignedIn = false; }

	private static bool mSignedIn;

	public static bool isSignedIn()
	{
		return mSignedIn;
	}

	public static void authenticate()
	{
		mSignedIn = true;
		Debug.Log("Google Play Games: signed in");
	}
}
