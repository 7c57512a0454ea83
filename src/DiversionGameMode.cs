/*
 * Diversion mode drops copies of the stone prefab from the top half of the screen in random level
 * columns, one every seven seconds, and slides all live stones down at a fixed speed each frame.
 * Activate must run before Update, because it creates the stone list that GenerateNextStone
 * appends to; Deactivate destroys every stone still alive.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DiversionGameMode : NonNormalGameMode, IGameMode
{
	private float mInterval = 7f;
	private float mSpeed = 300f;

	private GameObject mAttackingBallSource;
	private List<GameObject> mAttackingStones;

	private float mNextTime;

	private ILevelGeneratorData mLevelGenerationData;

	private float mLastXPos;

    public DiversionGameMode(GameLevelUIElements uIElements, ILevelGeneratorData levelGenerationData, Action endOfMode) :
    base(uIElements.Timer, endOfMode, uIElements.MeteorRainData)
    {
    	mLevelGenerationData = levelGenerationData;
    	mAttackingBallSource = uIElements.Stone;
    	mGameMode = EGameMode.Divesion;
    }

    public void Initialize()
	{
	}
    
	public override void Update() 
	{
		base.Update ();

		// mNextTime starts at zero, so the first Update after construction spawns a stone at once.
		if(Time.time > mNextTime)
		{
			mNextTime = Time.time + mInterval;
			GenerateNextStone();
		}

		if(mAttackingStones != null)
		{
			foreach(GameObject stone in mAttackingStones)
			{
				if(stone != null)
				{
					// Moving 300 units per second scaled by frame time keeps the fall speed
					// independent of frame rate; stones destroyed elsewhere compare equal to null
					// and are skipped.
					stone.transform.Translate(Vector3.down * Time.deltaTime * mSpeed);
				}
			}
		}
	}

	private void GenerateNextStone()
	{
		GameObject stone = (GameObject)GameObject.Instantiate(mAttackingBallSource);

		mLastXPos = mLevelGenerationData.XPositions[UnityEngine.Random.Range(0, mLevelGenerationData.XPositions.Count)];

		SetXPos (stone, mLastXPos);
		SetYPos (stone, Screen.height / 2f);

		mAttackingStones.Add (stone);
	}

	public override void Activate ()
	{
		base.Activate ();

		mAttackingStones = new List<GameObject>();
	}

	public override void Deactivate ()
	{
		base.Deactivate ();

		if (mAttackingStones != null) 
		{
			foreach(GameObject stone in mAttackingStones)
			{
				if(stone != null)
				{
					GameObject.Destroy(stone);
				}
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
