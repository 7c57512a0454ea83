/*
 * Timed feature that doubles Scores.Multiplier when started and writes the saved value back in
 * Finish; a multiplier of 1.5 becomes 3, then 1.5 again.
 */
using UnityEngine;

public class PointsIncrease : FeatureBase, IGameFeature
{
	private float mOldPointsMultiplier;
	private float mNewPointsMultiplier;
	
	private float mPointsMultiplyer = 2f;
	private Scores mScores;
	
	public PointsIncrease(Scores scores, float duration)
	{
		mDuration = duration;
		mScores = scores;
	}
	
	public override void Start()
    {
		base.Start();
		mOldPointsMultiplier = mScores.Multiplier;
		mScores.Multiplier = mOldPointsMultiplier * mPointsMultiplyer;
	}
	
	public void Update()
    {
		base.Update();
	}
	
	public override void Finish()
    {
		base.Finish();
		// Restoring the saved value also discards any other change made to the multiplier while
		// this feature ran.
		mScores.Multiplier = mOldPointsMultiplier;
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
