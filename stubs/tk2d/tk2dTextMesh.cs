// Stand-in for 2D Toolkit's tk2dTextMesh (only what the game's scripts call): a text label.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}
