/*
 * Carries one box's spawn values, filled by the generator and read by FallingBox.Initialize
 * through IFallingBoxData: start position, the box's own gravity and its starting downward speed,
 * plus a BoxSource.
 */
using UnityEngine;

/// <summary>
/// Spawn values of one box, filled by LevelGenerator.
/// </summary>
public class FallingBoxData : IFallingBoxData
{
	private Vector3 mStartPosition;
	private BoxSource mSourceGO;
	private float mGravity;
	private float mStartSpeed;

	public Vector3 StartPosition { get { return mStartPosition; } set { mStartPosition = value; } }
	public BoxSource SourceGO { get { return mSourceGO; } set { mSourceGO = value; } }
	public float Gravity { get { return mGravity; } set { mGravity = value; } }
	public float StartSpeed { get { return mStartSpeed; } set { mStartSpeed = value; } }
}
