// Stand-in for the Facebook SDK's FB, FBResult and delegates (only what the game's scripts call); nothing goes over the network.
using System.Collections.Generic;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }

	public override string ToString()
	{
		return Error ?? Text;
	}
}

public static class FB
{
	internal static void Clear() { Posts.Clear(); mInitialized = false; IsLoggedIn = false; }

	// Every post made with Feed, as its description.
	public static readonly List<string> Posts = new List<string>();

	private static bool mInitialized;

	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
	{
		mInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	/// <summary>
	/// Unlike the Facebook SDK, which asks the user in a login dialog, this stub logs in at once
	/// once Init has run and grants whatever scope is asked.
	/// </summary>
	public static void Login(string scope, FacebookDelegate callback)
	{
		FBResult result;
		if (!mInitialized)
		{
			result = new FBResult(null, "FB.Init has not been called");
		}
		else
		{
			IsLoggedIn = true;
			result = new FBResult("logged in, scope: " + scope, null);
		}
		Debug.Log("Facebook: " + result);
		if (callback != null) callback(result);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		FBResult result;
		if (!IsLoggedIn)
		{
			result = new FBResult(null, "not logged in");
		}
		else
		{
			string post = "posted " + linkName + " (" + link + "): " + linkCaption + " - " + linkDescription;
			Posts.Add(post);
			result = new FBResult(post, null);
		}
		Debug.Log("Facebook: " + result);
		if (callback != null) callback(result);
	}
}
