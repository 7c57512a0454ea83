/*
 * Timed feature that turns on the character's LongJumpIsActive flag when started and turns it off
 * in Finish, which FeatureBase.Update calls once the duration has passed.
 */
using UnityEngine;

public class JumpIncrease : FeatureBase, IGameFeature
{
	private float mOldJumpForce;
	private float mNewJumpForce;
	
    private float mJumpForceMultiplyer = 1.5f;
	private Character mCharacter;
	
	public JumpIncrease(Character hero, float duration)
	{
		mDuration = duration;
		mCharacter = hero;
	}
	
	public override void Start()
    {
		base.Start();
		mOldJumpForce = mCharacter.JumpForce;
        mCharacter.LongJumpIsActive = true;
	}
	
	public void Update()
    {
		base.Update();
	}
	
	public override void Finish()
    {
		base.Finish();
        // Writes false rather than a saved value, so the flag is cleared even if something else
        // had also set it.
        mCharacter.LongJumpIsActive = false;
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
