/*
 * Flips between the two assigned objects every quarter second of game time, giving a two-frame
 * animation; it pauses while time scale is zero and waits until both objects are set.
 */
using UnityEngine;

public class CustomMeteorAnimator : MonoBehaviour 
{
    public GameObject GO1;
    public GameObject GO2;

	private float mLastAnimTime;

	private float mInterval = 0.25f;

	// Use this for initialization
	void Start () 
	{
		mLastAnimTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Time.timeScale != 0 && GO1 != null && GO2 != null && Time.time - mLastAnimTime > mInterval) 
		{
			mLastAnimTime = Time.time;

			if(GO1.activeSelf)
			{
				GO1.SetActive(false);
				GO2.SetActive(true);
			}

			else
			{
				GO1.SetActive(true);
				GO2.SetActive(false);
			}
		}
	}
}
