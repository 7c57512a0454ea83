using UnityEngine;

/// <summary>
/// A timed power-up that doubles the hero's move speed while active; timing and finish state come
/// from FeatureBase.
/// </summary>
public class SpeedIncrease : FeatureBase, IGameFeature {

	//timeleft is storedin the base class. Please don't redeclare it here
	//FIELDS
	private float mOldSpeed;
	private float mNewSpeed;
	//We assign the target of the bonus to a character. We will thus be able to reach back the source of the buff in the stats
	private Character mCharacter;
	private float mSpeedMultiplyer = 2f;
	
	public SpeedIncrease(Character hero, float duration)
	{
		mDuration = duration;
		mCharacter = hero;
	}

	public override void Start()
	{
		//this method should be overriden in the specific feature
		//but still, methods from the upperclass must always be called, even if their contain nothing yet
		base.Start();
		// The pre-boost speed is captured here so Finish can restore it. For example, a MoveSpeed
		// of 3 runs at 6 while the boost is active.
		mOldSpeed = mCharacter.MoveSpeed;
		mCharacter.ActivateFastMove(true, mOldSpeed*mSpeedMultiplyer);
		
	}
	
	public void Update()
	{
		base.Update();
	}
	
	public override void Finish()
	{
		//this method should be overriden in the specific feature
		base.Finish();
		// This restores the speed captured in Start, not the hero's current speed.
		mCharacter.ActivateFastMove(false, mOldSpeed);
	}
	
	//need to reiterate the call to the interface properties, as it can't access the base class' accessors.
	float IGameFeature.GetLeftTime()
	{
		return GetLeftTime();
	}

	bool IGameFeature.IsFinished
	{
		get
		{
			return IsFinished;
		}
	}
}
