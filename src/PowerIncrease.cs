/*
 * Timed feature that doubles the character's PushBoxesAmount on Start, logging the new value, and
 * restores the saved amount in Finish; an amount of 3 becomes 6 for the duration.
 */
using UnityEngine;

public class PowerIncrease : FeatureBase, IGameFeature
{
	private int mOldPower;
	private int mNewPower;
	
	private Character mCharacter;
	private int mPowerMultiplyer = 2;
	
	public PowerIncrease(Character hero, float duration)
	{
		mDuration = duration;
		mCharacter = hero;
	}
	
	public override void Start()
    {
		base.Start();
		mOldPower = mCharacter.PushBoxesAmount;
		mCharacter.PushBoxesAmount = mOldPower * mPowerMultiplyer;
        Debug.Log("Started power increase");
        Debug.Log("mCharacter.PushBoxesAmount  = " + mCharacter.PushBoxesAmount);
	}

	public void Update()
    {
		base.Update();
	}
	
	public override void Finish()
    {
		base.Finish();
		// Writes back the value read at Start, so any change made by others during the feature is
		// lost.
		mCharacter.PushBoxesAmount = mOldPower;
	}

    float IGameFeature.GetLeftTime()
    {
        return GetLeftTime();
    }

    bool IGameFeature.IsFinished
    {
        get { return IsFinished; }
    }
}
