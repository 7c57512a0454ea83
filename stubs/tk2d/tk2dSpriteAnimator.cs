// Stand-in for 2D Toolkit's tk2dSpriteAnimator (only what the game's scripts call): plays one of its named clips, looping, until stopped.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public List<string> clipNames = new List<string>();

	private bool mPlaying;

	public tk2dSpriteAnimationClip CurrentClip { get; private set; }

	// Resumes the current clip, or starts the first one.
	public void Play()
	{
		if (CurrentClip != null) mPlaying = true;
		else if (clipNames.Count > 0) Play(clipNames[0]);
		else Debug.LogWarning("Animator " + gameObject.name + ": no clips");
	}

	public void Play(string name)
	{
		if (!clipNames.Contains(name))
		{
			Debug.LogWarning("Animator " + gameObject.name + ": no clip named " + name);
			return;
		}
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		mPlaying = true;
	}

	public void Stop()
	{
		mPlaying = false;
	}

	public bool IsPlaying(tk2dSpriteAnimationClip clip)
	{
		return mPlaying && clip != null && CurrentClip != null && clip.name == CurrentClip.name;
	}
}
