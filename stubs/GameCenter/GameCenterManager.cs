// Stand-in for the Game Center plug-in's GameCenterManager (only what the game's scripts call): keeps each leaderboard's best score.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterManager
{
	internal static void Clear() { mInstance = null; }

	private static GameCenterManager mInstance;

	private readonly Dictionary<string, int> mBest = new Dictionary<string, int>();

	public static GameCenterManager Instance
	{
		get
		{
			if (mInstance == null) mInstance = new GameCenterManager();
			return mInstance;
		}
	}

	public string HighScoreRatingId { get { return "HighScore"; } }

	public void Initialize()
	{
		Debug.Log("Game Center: initialized");
	}

	public void SubmitLeaderBoardScore(string board, int score)
	{
		int best;
		if (!mBest.TryGetValue(board, out best) || score > best)
		{
			mBest[board] = score;
		}
		Debug.Log("Game Center: " + score + " submitted to " + board + ", best " + mBest[board]);
	}

	public void ShowLeaderBoard(string board)
	{
		int best;
		Debug.Log("Game Center: leaderboard " + board + ": " + (mBest.TryGetValue(board, out best) ? "best score " + best : "no scores"));
	}
}
