using System;
using UnityEngine;

/// <summary>
/// Reads the on-screen left, right and jump buttons. Presses are only noted when they happen;
/// Update, which Character calls while the hero is active, turns them into the given actions.
/// </summary>
public class CharacterInput
{
	#region Fields

	private CharacterInputInitData mData;
	private GamePlayControlData mControl;
	private EMoveDirection mPendingMove;
	private EJumpType mPendingJump;
	private bool mJumpIsPressed;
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
		mControl.LeftButton.tk2dController.OnDown += OnLeftDown;
		mControl.RightButton.tk2dController.OnDown += OnRightDown;
		mControl.JumpButton.tk2dController.OnDown += OnJumpDown;
		mControl.JumpButton.tk2dController.OnUp += OnJumpUp;
	}

	public void Deinitialize()
	{
		mControl.LeftButton.tk2dController.OnDown -= OnLeftDown;
		mControl.RightButton.tk2dController.OnDown -= OnRightDown;
		mControl.JumpButton.tk2dController.OnDown -= OnJumpDown;
		mControl.JumpButton.tk2dController.OnUp -= OnJumpUp;
	}

	public void Update()
	{
		if (mPendingMove == EMoveDirection.Left)
		{
			mData.MoveLeft();
		}
		else if (mPendingMove == EMoveDirection.Right)
		{
			mData.MoveRight();
		}
		mPendingMove = EMoveDirection.None;

		if (mJumpIsPressed && Time.time - mJumpPressTime >= mLongJumpPressDuration)
		{
			mJumpIsPressed = false;
			mPendingJump = EJumpType.Long;
		}
		if (mPendingJump == EJumpType.Short)
		{
			mData.JumpShort();
		}
		else if (mPendingJump == EJumpType.Long)
		{
			mData.JumpLong();
		}
		mPendingJump = EJumpType.None;
	}

	#endregion

	#region Event Handlers

	private void OnLeftDown()
	{
		mPendingMove = EMoveDirection.Left;
	}

	private void OnRightDown()
	{
		mPendingMove = EMoveDirection.Right;
	}

	private void OnJumpDown()
	{
		mJumpIsPressed = true;
		mJumpPressTime = Time.time;
	}

	private void OnJumpUp()
	{
		// Released after Update already gave the long jump: nothing more to do.
		if (!mJumpIsPressed)
		{
			return;
		}
		mJumpIsPressed = false;
		mPendingJump = (Time.time - mJumpPressTime < mLongJumpPressDuration) ? EJumpType.Short : EJumpType.Long;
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
