using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the level's Data object and holds every hero of the level scene.
/// </summary>
public class CharactersData : MonoBehaviour
{
	public List<CharacterData> Characters;

	/// <summary>
	/// Returns null when no hero of that name is listed.
	/// </summary>
	public CharacterData GetCharacter(EHeroName heroName)
	{
		return Characters.Find(item => item.HeroName == heroName);
	}
}

/// <summary>
/// One hero's scene objects and stats. CharacterGO starts inactive and is shown by Character.
/// </summary>
[Serializable]
public class CharacterData
{
	public EHeroName HeroName;
	public GameObject CharacterGO;
	/// <summary>
	/// Trigger on top of the hero; hits on it cost a life.
	/// </summary>
	public GameObject CharacterHead;
	public tk2dSpriteAnimator SpriteAnimator;
	/// <summary>
	/// How many boxes the hero can push at once; a metal box counts as two.
	/// </summary>
	public int PushBoxesAmount;
	public float MoveSpeed;
	public float JumpForce;
	public CannonUIData CannonData;
	/// <summary>
	/// Shown while the Shield feature runs.
	/// </summary>
	public GameObject Shield;
}
