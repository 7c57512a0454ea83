// Stand-in for 2D Toolkit's tk2dCamera (only what the game's scripts read): the resolution the scenes were laid out for.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionHeight = 640;
	public Vector2 forceResolution = new Vector2(960f, 640f);
}
