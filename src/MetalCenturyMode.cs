/*
 * Metal century mode temporarily turns every box that has stopped moving into a metal box,
 * recording each one's sprite and type so Deactivate can put them back. It shares the generator's
 * box list, so boxes still falling at activation, or spawned later, keep their own type.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MetalCenturyMode : NonNormalGameMode, IGameMode
{
	private List<FallingBox> mGeneratedBoxes;
	private Dictionary<FallingBox, MetalCenturyBoxData> mMetalBoxes;

    public MetalCenturyMode(List<FallingBox> generatedBoxes, GameLevelUIElements uIElements, Action endOfMode) :
    base(uIElements.Timer, endOfMode, uIElements.MetalAgeData)
    {
    	mGeneratedBoxes = generatedBoxes;
    	mGameMode = EGameMode.MetalCentury;
    }
    
    public void Initialize()
	{
	}
    
	public override void Update() 
	{
		base.Update ();
	}

	public override void Activate ()
	{
		base.Activate ();

		mMetalBoxes = new Dictionary<FallingBox, MetalCenturyBoxData>();

		foreach(FallingBox box in mGeneratedBoxes)
		{
			if(box != null && !box.MoveIsActive)
			{
				tk2dSprite sprite = box.gameObject.GetComponent<tk2dSprite>();
				BoxType bType = box.gameObject.GetComponent<BoxType>();

				// The original sprite id and type are stored with the component references that
				// will receive them on restore.
				mMetalBoxes.Add(box, new MetalCenturyBoxData(sprite.spriteId, bType.BoxTypeParameter, sprite, bType));

				sprite.SetSprite("86");

				bType.BoxTypeParameter = EBoxType.Metal;
			}
		}
	}

	public override void Deactivate ()
	{
		base.Deactivate ();

		foreach (KeyValuePair<FallingBox, MetalCenturyBoxData> kvp in mMetalBoxes) 
		{
			// Boxes destroyed during the mode are skipped; Deactivate needs Activate to have built
			// the dictionary first.
			if(kvp.Key != null)
			{
				kvp.Value.BoxTypeCompon.BoxTypeParameter = kvp.Value.OldBoxType;
				kvp.Value.SpriteCompon.SetSprite(kvp.Value.OldSpriteId);
			}
		}
	}

	bool IGameMode.IsActivated
	{
		get
		{
			return this.IsActivated;
		}
	}
	
	EGameMode IGameMode.GameMode
	{
		get
		{
			return this.GameMode;
		}
	}
}

/// <summary>
/// Snapshot of one box's pre-metal sprite and type, plus the components to write them back into.
/// </summary>
public struct MetalCenturyBoxData
{
	public int OldSpriteId;
	public EBoxType OldBoxType;
	public tk2dSprite SpriteCompon;
	public BoxType BoxTypeCompon;

	public MetalCenturyBoxData(int id, EBoxType type, tk2dSprite spriteCompon, BoxType boxTypeCompon)
	{
		OldBoxType = type;
		OldSpriteId = id;
		SpriteCompon = spriteCompon;
		BoxTypeCompon = boxTypeCompon;
	}
}
