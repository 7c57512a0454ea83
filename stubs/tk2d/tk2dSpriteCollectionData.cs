// Stand-in for 2D Toolkit's tk2dSpriteCollectionData (only what the game's scripts need): the sprites' names; a sprite's id is its index here.
using System.Collections.Generic;

public class tk2dSpriteCollectionData
{
	public List<string> spriteNames = new List<string>();

	public tk2dSpriteCollectionData(params string[] names)
	{
		spriteNames.AddRange(names);
	}
}
