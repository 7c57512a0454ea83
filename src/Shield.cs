/*
 * Timed feature that activates the given shield object when started and deactivates it in Finish,
 * which FeatureBase.Update calls once the duration has passed.
 */
using UnityEngine;

public class Shield : FeatureBase, IGameFeature
{
    private GameObject mShieldParent;

	public Shield(GameObject shieldParent, float duration)
	{
		mDuration = duration;
        mShieldParent = shieldParent;
	}
	
	public override void Start()
    {
		base.Start();
        mShieldParent.SetActive(true);
	}
	
	public void Update()
    {
		base.Update();
	}
	
	public override void Finish()
    {
		base.Finish();
        mShieldParent.SetActive(false);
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
