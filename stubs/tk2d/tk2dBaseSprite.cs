// Stand-in for 2D Toolkit's tk2dBaseSprite (only what the game's scripts call): which sprite of its collection it shows, and its scale.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public Vector3 scale = new Vector3(1f, 1f, 1f);

	public void SetSprite(string name)
	{
		int id = Collection == null ? -1 : Collection.spriteNames.IndexOf(name);
		if (id < 0)
		{
			Debug.LogWarning("Sprite " + gameObject.name + ": no sprite named " + name + " in its collection");
			return;
		}
		spriteId = id;
	}

	public void SetSprite(int id)
	{
		if (Collection != null && (id < 0 || id >= Collection.spriteNames.Count))
		{
			Debug.LogWarning("Sprite " + gameObject.name + ": no sprite with id " + id + " in its collection");
			return;
		}
		spriteId = id;
	}
}
