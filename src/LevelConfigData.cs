/*
 * Holds one level's box-generator settings: lane X positions, gravity, start speed, interval
 * between boxes, source boxes, start height and depth. The private fields carry SerializeField so
 * Unity stores and edits them in the inspector, and the read-only properties hand them out through
 * ILevelGeneratorData, with Grarity returning the gravity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generator values of one level, held in GamePlayConfigData.LevelsData.
/// </summary>
[Serializable]
public class LevelConfigData : ILevelGeneratorData
{
	[SerializeField]
	private List<float> mXPositions;
	[SerializeField]
	private float mGravity;
	[SerializeField]
	private float mStartSpeed;
	[SerializeField]
	private float mTimeIntervalToNextBox;
	[SerializeField]
	private List<BoxSource> mSourceBoxes;
	[SerializeField]
	private float mStartHeight;
	[SerializeField]
	private float mDepth;

	/// <summary>
	/// Keeps the two lists it is given rather than copies, so later changes the caller makes to
	/// them show here too.
	/// </summary>
	public LevelConfigData(List<float> xPositions, float gravity, float startSpeed, float timeIntervalToNextBox, List<BoxSource> sourceBoxes, float startHeight, float depth)
	{
		mXPositions = xPositions;
		mGravity = gravity;
		mStartSpeed = startSpeed;
		mTimeIntervalToNextBox = timeIntervalToNextBox;
		mSourceBoxes = sourceBoxes;
		mStartHeight = startHeight;
		mDepth = depth;
	}

	public List<float> XPositions { get { return mXPositions; } }
	public float Grarity { get { return mGravity; } }
	public float StartSpeed { get { return mStartSpeed; } }
	public float TimeIntervalToNextBox { get { return mTimeIntervalToNextBox; } }
	public List<BoxSource> SourceBoxes { get { return mSourceBoxes; } }
	public float StartHeight { get { return mStartHeight; } }
	public float Depth { get { return mDepth; } }
}
