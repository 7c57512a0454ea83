/*
 * Scene-wide score keeper: Start registers the static instance, loads the stored high score and
 * shows both values. The multiplier grows over unpaused time and scales line-clear points, and
 * LevelGenerator also uses it for spawn rate and gravity. Every write to CurrentScores updates the
 * high score, the callback and the score text.
 */
using UnityEngine;
using System;

public class Scores : MonoBehaviour
{
	private int mCurrentScores;
	private int mAmount = 250;
	private static Scores mInstance;

	private float mLastIncrementTime;
	private float mNextIncrementTime;

	private float mMultiplier = 1;
	private float mMultiplierIncrement = 0.1f;
	private float mMultiplierIncrementInterval = 20;

    [SerializeField]
	private tk2dTextMesh mScoresMesh;
    [SerializeField]
    private tk2dTextMesh mHighScoreMesh;
    private int mHighScore;

	private Action<int> mScoresCallback;

	// Use this for initialization
	void Start ()
	{
		mInstance = this;

        mLastIncrementTime = Time.time;
        mNextIncrementTime = mLastIncrementTime + mMultiplierIncrementInterval;

        LoadHighScore(mHighScoreMesh);

        mScoresMesh.text = mCurrentScores.ToString();
	}

	public void SetGameModeDelegate(Action<int> scoresCallback)
	{
		mScoresCallback = scoresCallback;
	}

    private void LoadHighScore(tk2dTextMesh highScoreMesh)
    {
        mHighScore = PlayerPrefs.GetInt(Constants.cHighScoreName);

        highScoreMesh.text = mHighScore.ToString();
    }

	void Update()
	{
		// Time only accrues at a time scale of exactly 1, so pauses and slow motion stop the
		// multiplier clock; every 20 such seconds add 0.1, e.g. about 1.3 after one minute.
		if(Time.timeScale == 1)
		{
            mLastIncrementTime += Time.deltaTime;

            if (mLastIncrementTime >= mNextIncrementTime)
            {
                IncrementMultiplier();

                mNextIncrementTime = mLastIncrementTime + mMultiplierIncrementInterval;
            }
		}
	}

	public static Scores Instance
	{
		get
		{
			return mInstance;
		}
	}

	public void IncrementScore()
	{
		// Points are 250 times the multiplier, truncated: with Multiplier set to 1.5 a clear is
		// worth 375.
		CurrentScores += (int)( mAmount * mMultiplier);
	}

	private void UpdateUI()
	{
		mScoresMesh.text = String.Format ("{0:0}", mCurrentScores);
	}

    private void SaveHighScore(tk2dTextMesh highScoreMesh, int newHighScore)
    {
        PlayerPrefs.SetInt(Constants.cHighScoreName, newHighScore);
        highScoreMesh.text = newHighScore.ToString();
    }

	public void IncrementScore(int value)
	{
		CurrentScores += value;
		mScoresMesh.text = String.Format ("{0:0}", mCurrentScores);
	}

	private void IncrementMultiplier()
	{
		mMultiplier += mMultiplierIncrement;
	}

	public float Multiplier
	{
		get
		{
			return mMultiplier;
		}

		set
		{
			mMultiplier = value;
		}
	}

    public int CurrentScores
    {
        get
        {
            return mCurrentScores;
        }

        set
        {
            mCurrentScores = value;

            // Each score above the stored best is saved to PlayerPrefs and submitted to the
            // leaderboard straight away, not only at game end.
            if (mCurrentScores > mHighScore)
            {
                SaveHighScore(mHighScoreMesh, mCurrentScores);

                GameCenterManager.Instance.SubmitLeaderBoardScore(GameCenterManager.Instance.HighScoreRatingId, mCurrentScores);

                mHighScore = mCurrentScores;
            }

            // The callback and UI refresh run on every set, even when the value is unchanged.
            if (mScoresCallback != null)
            {
                mScoresCallback(mCurrentScores);
            }

            UpdateUI();
        }
    }

    public int HighScore
    {
        get
        {
            return mHighScore;
        }
    }
}
