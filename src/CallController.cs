using UnityEngine;

/// <summary>
/// Name-based helpers for the menu scripts.
/// </summary>
public class CallController
{
	public static GameObject find(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>
	/// Plays the named clip of the Animation on the named object.
	/// </summary>
	public static void playAnim(string objectName, string clipName)
	{
		find(objectName).animation.Play(clipName);
	}
}
