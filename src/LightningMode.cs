/*
 * Lightning mode hangs a cloud object from the top centre of the main camera, then after a
 * seven-second wait repeats a cycle: a source marker appears under the clouds at a random column,
 * two seconds later a lightning bolt replaces it at the same x with a sound, and the bolt is
 * removed 1.5 seconds after it appears. Activate must precede Update, because both marker and bolt
 * are placed relative to the cloud instance it creates.
 */
using System;
using UnityEngine;

public class LightningMode : NonNormalGameMode, IGameMode
{
	private GameObject mLightingClouds;
	private GameObject mLightingSourcePoint;
	private GameObject mLighting;

	private GameObject mLightingCloudsInstance;
	private GameObject mLightingSourcePointInstance;
	private GameObject mLightingInstance;

	private bool mLightingSourcePointCreated = false;
	private bool mLightingCreated = false;

	private float mNextTime;
	private float mLightingcreationTime;

	private float mTimeTillCreateLightingSourcePoint = 3f;
	private float mTimeTillCreateLighting = 2f;
	private float mLightingLifeTime = 1.5f;

	private float mStartWaitingTime = 7f;

	private ILevelGeneratorData mLevelGenerationData;

	private float mLastXPos;

	private float mLightingSourceHeightOffset = 155f;

    public LightningMode(GameLevelUIElements uIElements, ILevelGeneratorData levelGenerationData, Action endOfMode) :
    base(uIElements.Timer, endOfMode, uIElements.StormData)
    {
		mLighting = uIElements.Lighting;
		mLightingClouds = uIElements.LightingClouds;
		mLightingSourcePoint = uIElements.LightingSourcePoint;

    	mLevelGenerationData = levelGenerationData;
    	mGameMode = EGameMode.Ligntning;
    }
    
    public void Initialize()
	{
	}
    
	public override void Update() 
	{
		base.Update ();

		// Trace from start time t: at t+7 the marker is created and the next step is due at t+9;
		// at t+9 the bolt replaces it and the following marker is due at t+12.
		if(Time.time > mStartTime + mStartWaitingTime && Time.time > mNextTime)
		{
			if(!mLightingSourcePointCreated)
			{
				mNextTime = Time.time + mTimeTillCreateLighting;
				CreateLightingSourcePoint(true);
			}

			else if(!mLightingCreated)
			{
				mNextTime = Time.time + mTimeTillCreateLightingSourcePoint;
				CreateLighting(true);
				CreateLightingSourcePoint(false);
				mLightingcreationTime = Time.time;
			}
		}

		else if(mLightingCreated)
		{
			// This branch runs only between steps, while the outer condition is false; in the
			// trace the bolt is removed at t+10.5, before the next marker at t+12.
			if(Time.time > mLightingcreationTime + mLightingLifeTime)
			{
				CreateLighting(false);
			}
		}
	}

	/// <summary>
	/// Destroys any existing marker, then, when asked, spawns a new one 155 units below the clouds
	/// at a random column and remembers that x for the bolt.
	/// </summary>
	private void CreateLightingSourcePoint(bool create)
	{
		if(mLightingSourcePointInstance != null)
		{
			GameObject.Destroy(mLightingSourcePointInstance);
		}

		if(create)
		{
			mLightingSourcePointInstance = (GameObject)GameObject.Instantiate(mLightingSourcePoint);	
			
			mLastXPos = mLevelGenerationData.XPositions[UnityEngine.Random.Range(0, mLevelGenerationData.XPositions.Count)];
			
			SetXPos (mLightingSourcePointInstance, mLastXPos);
			SetYPos (mLightingSourcePointInstance, mLightingCloudsInstance.transform.position.y - mLightingSourceHeightOffset);
		}

		mLightingSourcePointCreated = create;
	}

	private void CreateLighting(bool create)
	{
		if(mLightingInstance != null)
		{
			GameObject.Destroy(mLightingInstance);
		}

		if(create)
		{
			mLightingInstance = (GameObject)GameObject.Instantiate(mLighting);	

			// The bolt reuses mLastXPos, so it strikes where the last marker stood.
			SetXPos (mLightingInstance, mLastXPos);
			SetYPos (mLightingInstance, mLightingCloudsInstance.transform.position.y - mLightingSourceHeightOffset);

			SoundsManager.Instance.PlaySound(SoundsManager.Instance.Lightning);
		}

		mLightingCreated = create;
	}

	public override void Activate ()
	{
		base.Activate ();

		mLightingCloudsInstance = (GameObject)GameObject.Instantiate(mLightingClouds);

		// The anchor keeps the clouds pinned to the upper centre of the main camera's view.
		tk2dCameraAnchor anchor = mLightingCloudsInstance.AddComponent<tk2dCameraAnchor>();
		anchor.AnchorCamera = Camera.main;
		anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperCenter;

		Debug.Log(Screen.height);
	}

	public override void Deactivate ()
	{
		base.Deactivate ();

		// Each spawned object is destroyed only if it still exists, so deactivating at any point
		// in the cycle leaves nothing behind.
		if (mLightingCloudsInstance != null) 
		{
			GameObject.Destroy(mLightingCloudsInstance);
            Debug.Log("Destroyed clouds");
		}

        if (mLightingSourcePointInstance != null)
        {
            GameObject.Destroy(mLightingSourcePointInstance);
            Debug.Log("Destroyed light point");
        }

        if (mLightingInstance != null)
        {
            GameObject.Destroy(mLightingInstance);
            Debug.Log("Destroyed lighting");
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
