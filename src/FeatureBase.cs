/*
 * Base for timed features: Start records the start time, Update calls Finish once mDuration
 * seconds have passed, and GetLeftTime reports the remaining seconds.
 */
using UnityEngine;

public class FeatureBase {

    protected float mDuration;
    protected float mStartTime;
    protected bool mStarted;
    protected bool mFinished;

    public FeatureBase()
    {
        mStarted = false;
        mFinished = false;
    }

    public virtual void Start()
    {
        mStarted = true;
        mStartTime = Time.time;
    }

    public virtual void Update()
    {
        if (mStarted && !mFinished && Time.time > mDuration + mStartTime)
        {
            Finish();
        }
    }

    public virtual void Finish()
    {
        mFinished = true;
    }

    public bool IsFinished { get { return mFinished; } }

    /// <summary>
    /// Goes negative after expiry; before Start, with mStartTime at zero, it returns mDuration
    /// minus Time.time.
    /// </summary>
    public float GetLeftTime()
    {
        return mDuration - (Time.time - mStartTime);
    }
}
