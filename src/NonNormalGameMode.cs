/*
 * Base for timed game modes. Activate starts a countdown, shows the timer's parent and the
 * background, and drops the mode's name label from a top point. Update writes the remaining
 * seconds to the timer text and calls the end-of-mode callback after time runs out. It also steps
 * the label through moving down, pausing and moving back up, then hides it. The constructor works
 * out the label speed and scales the background once.
 */
using UnityEngine;

public class NonNormalGameMode
{
	public NonNormalGameMode(tk2dTextMesh timerMesh, System.Action endOfMode, GameModeSceneData gameModeData)
	{
		mTimerMesh = timerMesh;
		mEndOfMode = endOfMode;
		mGameModeData = gameModeData;
		mLabelAnimState = EGameLabelAnimState.None;
		// The speed covers the top-to-bottom distance in mMovingUpDownDuration seconds; a 300-unit
		// gap over 2 seconds gives 150 units per second.
		mNameLabelMoveSpeed = (mGameModeData.TopLabelPoint.transform.position - mGameModeData.BottomLabelPoint.transform.position).magnitude / mMovingUpDownDuration;
		UpdateBackGroundSize();
	}
	
	public float Duration
	{
		get
		{
			return mDuration;
		}
	}
	
	public bool IsActivated
	{
		get
		{
			return mIsActivated;
		}
	}
	
	public virtual void Activate()
	{
		mIsActivated = true;
		mStartTime = Time.time;
		mTimerMesh.transform.parent.gameObject.SetActive(true);
		mGameModeData.Background.SetActive(true);
		StartLabelAnim();
	}

	/// <summary>
	/// Scales the background up by screen height over the camera's native height, times 1.2; a 1536
	/// pixel screen on a 768 native height gives 2 × 1.2 = 2.4. On other platforms prop stays zero,
	/// and any prop at or below 1 leaves the scale alone, so this never shrinks the background.
	/// </summary>
	private void UpdateBackGroundSize()
	{
		tk2dCamera camControler = Camera.main.GetComponent<tk2dCamera>();
		if (camControler == null)
		{
			return;
		}
		float prop = 0f;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			prop = (float)Screen.height / camControler.nativeResolutionHeight;
		}
		else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			prop = camControler.forceResolution.y / camControler.nativeResolutionHeight;
		}
		prop *= BackgroundScaleAdditionalMultiplier;

		if (prop > 1f)
		{
			tk2dSprite sprite = mGameModeData.Background.GetComponent<tk2dSprite>();
			Vector3 scale = sprite.scale;
			scale *= prop;
			sprite.scale = scale;
		}
	}

	private void StartLabelAnim()
	{
		mGameModeData.NameLabel.gameObject.SetActive(true);
		mLabelAnimState = EGameLabelAnimState.MovingDown;
		// Only x and y come from the top point; the label keeps its own z.
		mTempPos = mGameModeData.NameLabel.gameObject.transform.position;
		mTempPos.x = mGameModeData.TopLabelPoint.transform.position.x;
		mTempPos.y = mGameModeData.TopLabelPoint.transform.position.y;
		mGameModeData.NameLabel.gameObject.transform.position = mTempPos;
		mAnimTime = Time.time;
	}
	
	private void FinishLabelAnim()
	{
		mGameModeData.NameLabel.gameObject.SetActive(false);
	}
	
	public virtual void Deactivate()
	{
		mIsActivated = false;
		mTimerMesh.transform.parent.gameObject.SetActive(false);
		mGameModeData.Background.SetActive(false);
	}
	
	public virtual void Update()
	{
		float timer = Time.time - mStartTime;
		float leftTime = mDuration - timer;
		if (leftTime >= 0)
		{
			// Shows whole seconds as two digits, so 12.4 seconds left shows "00:12".
			mTimerMesh.text = "00:" + string.Format("{0:00}",leftTime);
		}
		else if (mIsActivated)
		{
			// Called on every frame after time runs out while mIsActivated is true; Deactivate
			// clears the flag, which stops the calls.
			mEndOfMode();
		}

		if (mLabelAnimState == EGameLabelAnimState.MovingDown)
		{
			mGameModeData.NameLabel.transform.Translate(Vector3.down * mNameLabelMoveSpeed * Time.deltaTime, Space.World);
			// The move is timed rather than checked against the bottom point, so after two seconds
			// the label stops near that point, not exactly on it.
			if (Time.time - mAnimTime > mMovingUpDownDuration)
			{
				mLabelAnimState = EGameLabelAnimState.Paused;
				mAnimTime = Time.time;
			}
		}
		else if (mLabelAnimState == EGameLabelAnimState.Paused)
		{
			if (Time.time - mAnimTime > mPauseDuration)
			{
				mLabelAnimState = EGameLabelAnimState.MovingUp;
				mAnimTime = Time.time;
			}
		}
		else if (mLabelAnimState == EGameLabelAnimState.MovingUp)
		{
			mGameModeData.NameLabel.transform.Translate(Vector3.up * mNameLabelMoveSpeed * Time.deltaTime, Space.World);
			// Ends once the label rises above 1.5 times the top point's y; with the top at y 300,
			// that is above 450.
			if (mGameModeData.NameLabel.transform.position.y > mGameModeData.TopLabelPoint.transform.position.y * 1.5f)
			{
				mLabelAnimState = EGameLabelAnimState.Finished;
				mAnimTime = Time.time;
				FinishLabelAnim();
			}
		}
	}
	
	public void SetXPos(GameObject obj, float xPos)
	{
		Vector3 temp = obj.transform.position;
		temp.x = xPos;
		obj.transform.position = temp;
	}
	
	public void SetYPos(GameObject obj, float yPos)
	{
		Vector3 temp = obj.transform.position;
		temp.y = yPos;
		obj.transform.position = temp;
	}

	public EGameMode GameMode { get { return mGameMode; } }
	
	//Temp vars
	protected tk2dTextMesh mTimerMesh;
	protected bool mIsActivated;
	protected float mStartTime;
	protected System.Action mEndOfMode;
	protected GameModeSceneData mGameModeData;
	protected EGameMode mGameMode;
	private EGameLabelAnimState mLabelAnimState;
	private float mPausedDuration = 0f;
	private Vector3 mTempPos;
	private float mNameLabelMoveSpeed;
	private float mAnimTime;
	private string mTimerBaseText = "Timer: ";
	private float mMovingUpDownDuration = 2f;
	private float mPauseDuration = 2f;
	//Apple devices have additional paddings
	private float BackgroundScaleAdditionalMultiplier = 1.2f;
	
	//Designer variables
	protected float mDuration = 60.6f;
}
