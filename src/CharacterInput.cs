using System;
using UnityEngine;

/// <summary>
/// Reads the on-screen left, right and jump buttons each time Character calls Update, which it
/// does only while the hero is active: presses made while the hero is stunned are not seen.
/// </summary>
public class CharacterInput
{
	#region Fields

	private CharacterInputInitData mData;
	private GamePlayControlData mControl;
	private bool mLeftWasPressed;
	private bool mRightWasPressed;
	private bool mJumpIsPressed;
	private bool mLongJumpGiven;
	private float mJumpPressTime;
	/// <summary>
	/// A jump press shorter than this is the short jump, given on release; held this long, it is
	/// the long jump, given at once.
	/// </summary>
	private float mLongJumpPressDuration = 0.2f;

	#endregion

	#region Methods

	public void Initilize(CharacterInputInitData data)
	{
		mData = data;
		mControl = GamePlayConfigData.Instance.GamePlayControl;
	}

	public void Deinitialize()
	{
		mControl = null;
	}

	public void Update()
	{
		if (mControl == null)
		{
			return;
		}
		bool left = mControl.LeftButton.tk2dController.IsPressed;
		bool right = mControl.RightButton.tk2dController.IsPressed;
		bool jump = mControl.JumpButton.tk2dController.IsPressed;

		if (left && !mLeftWasPressed)
		{
			mData.MoveLeft();
		}
		else if (right && !mRightWasPressed)
		{
			mData.MoveRight();
		}
		mLeftWasPressed = left;
		mRightWasPressed = right;

		if (jump && !mJumpIsPressed)
		{
			mJumpPressTime = Time.time;
			mLongJumpGiven = false;
		}
		else if (jump && !mLongJumpGiven && Time.time - mJumpPressTime >= mLongJumpPressDuration)
		{
			mLongJumpGiven = true;
			mData.JumpLong();
		}
		else if (!jump && mJumpIsPressed && !mLongJumpGiven)
		{
			mData.JumpShort();
		}
		mJumpIsPressed = jump;
	}

	#endregion
}

/// <summary>
/// The hero's actions that CharacterInput calls.
/// </summary>
public class CharacterInputInitData
{
	private Action mMoveLeft;
	private Action mMoveRight;
	private Action mJumpShort;
	private Action mJumpLong;

	public CharacterInputInitData(Action moveLeft, Action moveRight, Action jumpShort, Action jumpLong)
	{
		mMoveLeft = moveLeft;
		mMoveRight = moveRight;
		mJumpShort = jumpShort;
		mJumpLong = jumpLong;
	}

	public Action MoveLeft { get { return mMoveLeft; } }
	public Action MoveRight { get { return mMoveRight; } }
	public Action JumpShort { get { return mJumpShort; } }
	public Action JumpLong { get { return mJumpLong; } }
}
