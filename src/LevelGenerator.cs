/*
 * Runs one level: on a timer it spawns falling boxes in random columns, clears full horizontal
 * lines for score, reports a HighBox failure when a settled stack passes the roof, and applies
 * each box type's effect on collision. The current game mode is updated every frame, and special
 * modes return to Normal through EndOfNonNormalMode. Initialize must run before Update, since it
 * builds the mode table and the root that new boxes are parented to; question and TNT effects read
 * the character given to SetCharacter.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class LevelGenerator
{
	private string mLevelRootName = "GeneratedBoxes";

	private float mLastGenerationTime;
	private float mBoxesUpdateInterval = 0.5f;

	private List<FallingBox> mGeneratedBoxes;

	/// <summary>
	/// Box centres with y inside [-430, -420] form the bottom line; line i uses the same band
	/// shifted up by i box side lengths.
	/// </summary>
	private float mBoxesBottomLineYMin = -430f;
	private float mBoxesBottomLineYMax = -420f;
	/// <summary>
	/// A line is cleared only when it holds exactly this many boxes.
	/// </summary>
	private float mBoxesCountInLine = 10f;
	private int mBoxLinesCount = 10;

	private bool mIsActive;
	private ILevelGeneratorData mData;
	private GameObject mLevelRoot;
	private float mLastBoxesUpdateTime;
	private Character mCharacter;

	private float mLastBoxesFixTime;

	/// <summary>
	/// Paper boxes break only when the hit object's centre is more than this many side lengths
	/// above theirs.
	/// </summary>
	private float mYPosDeltaMultiplier = 0.8f;
	private float mXPosDeltaCorrectionMultiplier = 0.4f;
	/// <summary>
	/// Radius, in side lengths, of TNT blasts and of the reach for question-box bonuses.
	/// </summary>
	private float mDistanceToClosestBoxesMultiplier = 1.5f;

	private Scores mScoresComponent;

	private CGameBonuses mGameBonuses;

	private Dictionary<EGameMode, IGameMode> mGameModes;

	private IGameMode mCurrentGameMode;

	private GameLevelUIElements mUIElements;

	private List<EGameMode> mGameModeTypeValues;

	private GameObject mLevelHighestPoint;

	private Action<EGameFailReasonType> mLevelFinished;
	private GameObject mTopBoxOnLevelFail;

    public LevelGenerator(ILevelGeneratorData data, Scores scoresComponent, CGameBonuses gameBonuses, GameLevelUIElements uIElements, Action<EGameFailReasonType> levelFinished)
	{
		mData = data;

		mIsActive = true;
		mGeneratedBoxes = new List<FallingBox>();
		mScoresComponent = scoresComponent;
		mGameBonuses = gameBonuses;
		mUIElements = uIElements;

		mLevelFinished = levelFinished;
		mLevelHighestPoint = uIElements.Roof;
    }

    public GameObject TopBoxOnLevelFail
    {
        get
        {
            return mTopBoxOnLevelFail;
        }
    }

	public void Initialize()
	{
		// All generated boxes are parented here, so destroying this root in Deinitialize removes
		// them together.
		mLevelRoot = new GameObject (mLevelRootName);
		mGameModes = new Dictionary<EGameMode, IGameMode> ();

		mGameModes.Add(EGameMode.Normal, new NormalGameMode(mUIElements.BaseGameModeData));
		mGameModes.Add(EGameMode.Divesion, new DiversionGameMode(mUIElements, mData, EndOfNonNormalMode));
		// MetalCenturyMode gets the same list instance, so it sees boxes added later by
		// GenerateNextBox.
		mGameModes.Add(EGameMode.MetalCentury, new MetalCenturyMode(mGeneratedBoxes, mUIElements, EndOfNonNormalMode));
        mGameModes.Add(EGameMode.Ligntning, new LightningMode(mUIElements, mData, EndOfNonNormalMode));

		// Normal is left out, so SetRandomGameMode always picks one of the three special modes.
		mGameModeTypeValues = new List<EGameMode> ();
		mGameModeTypeValues.Add (EGameMode.Divesion);
		mGameModeTypeValues.Add (EGameMode.MetalCentury);
		mGameModeTypeValues.Add (EGameMode.Ligntning);

		mCurrentGameMode = mGameModes [EGameMode.Normal];
		mCurrentGameMode.Activate ();
	}

	private void EndOfNonNormalMode()
	{
		SetGameMode (EGameMode.Normal);
	}

	public void SetCharacter(Character character)
	{
		mCharacter = character;
	}

	public void SetGameMode(EGameMode newGameMode)
	{
		// Only an activated mode is deactivated; the new mode is activated even when it is the
		// current one.
		if (mCurrentGameMode != null && mCurrentGameMode.IsActivated) 
		{
			mCurrentGameMode.Deactivate ();		
		}

		mCurrentGameMode = mGameModes [newGameMode];
		mCurrentGameMode.Activate ();
	}

	public void SetRandomGameMode()
	{
		EGameMode newGameMode = mGameModeTypeValues[UnityEngine.Random.Range(0, mGameModeTypeValues.Count)];

		// A random mode starts only from Normal; while a special mode runs, the pick is discarded.
		if (mCurrentGameMode.GameMode == EGameMode.Normal) 
		{
			SetGameMode(newGameMode);
		}
	}

	public void Deinitialize()
	{
		mIsActive = false;
		GameObject.Destroy (mLevelRoot);
	}

	public void Update()
	{
		if (!mIsActive) 
		{
			return;
		}

		if (mCurrentGameMode != null) 
		{
			mCurrentGameMode.Update ();
		}

		if (Input.GetKeyDown (KeyCode.Alpha1)) 
		{
			SetGameMode(EGameMode.Normal);
		}

		if (Input.GetKeyDown (KeyCode.Alpha2)) 
		{
			SetGameMode(EGameMode.Divesion);
		}

		if (Input.GetKeyDown (KeyCode.Alpha3)) 
		{
			SetGameMode(EGameMode.Ligntning);
		}

		if (Input.GetKeyDown (KeyCode.Alpha4)) 
		{
			SetGameMode(EGameMode.MetalCentury);
		}

		// The spawn interval shrinks as the score multiplier grows: with TimeIntervalToNextBox 2
		// and Multiplier 1.25, a box spawns every 1.6 seconds.
		if(Time.time - mLastGenerationTime > mData.TimeIntervalToNextBox / mScoresComponent.Multiplier)
		{
			mLastGenerationTime = Time.time;

			GenerateNextBox(mGeneratedBoxes, mData.SourceBoxes, mData.XPositions);

			CheckForBoxesFillTheHeightOfScene (mGeneratedBoxes);
		}

		if(Time.time - mLastBoxesUpdateTime > mBoxesUpdateInterval)
		{
			mLastBoxesUpdateTime = Time.time;
			CheckForBoxesToDelete(mGeneratedBoxes);
		}
	}

	/// <summary>
	/// Stops at the first settled box above the roof edge that rests on another box in its column,
	/// reporting HighBox through the level-finished callback.
	/// </summary>
	private void CheckForBoxesFillTheHeightOfScene(List<FallingBox> generatedBoxes)
	{
		foreach(FallingBox box in generatedBoxes)
		{
			FallingBox iBox = box;
			if(iBox == null)
			{
				continue;
			}

			// Boxes still falling are ignored, so one passing through the roof height does not end
			// the level.
			if(!iBox.MoveIsActive)
			{
				if(iBox.transform.position.y > mLevelHighestPoint.transform.position.y + Constants.cBoxSideLength / 2f)
				{
							// A box counts as beneath only if it shares the column within 0.2
							// units, lies within 1.1 side lengths and is lower, i.e. it is the
							// neighbour directly under iBox.
							FallingBox boxUnder = generatedBoxes.Find(delegate(FallingBox it) 
							{
								if(it != null && Mathf.Abs(it.transform.position.x - iBox.transform.position.x) < 0.2f &&
            					   (it.transform.position - iBox.transform.position).magnitude < 1.1f * Constants.cBoxSideLength)
								{
									return it.transform.position.y < iBox.transform.position.y;
								}

								else
								{
									return false;
								}
    						});

					if(boxUnder != null)
					{
                        mTopBoxOnLevelFail = boxUnder.gameObject;

                        Debug.Log("mTopBoxOnLevelFail name = " + mTopBoxOnLevelFail.name);

						CallLEvelFinished();
						break;
					}
				}
			}
		}
	}

	private void CallLEvelFinished()
	{
		if(mLevelFinished != null)
		{
			mLevelFinished(EGameFailReasonType.HighBox);
		}
	}

	/// <summary>
	/// Dispatches on the sender's BoxType; boxes without one, or of any other type such as the
	/// Metal set by MetalCenturyMode, get no effect.
	/// </summary>
	public void OnCollisionEnter(GameObject sender, GameObject hit)
	{
		BoxType boxType = sender.GetComponent<BoxType> ();

		if (boxType != null && boxType.BoxTypeParameter == EBoxType.TNT) 
		{
			RunTnTEffect (sender, hit);
		} 

		else if (boxType != null && boxType.BoxTypeParameter == EBoxType.PaperWithQuestion) 
		{
			RunPaperBoxWithQuestionEffect (sender, hit);
		} 

		else if (boxType != null && boxType.BoxTypeParameter == EBoxType.Paper) 
		{
			RunPaperBoxEffect(sender, hit);
		}
	}

	public void UpdateBoxesPositions()
	{
		foreach (FallingBox box in mGeneratedBoxes) 
		{
			if(box != null)
			{
				int columnIndex = GetClosesColumnIndex(mData.XPositions, box.transform);
				Vector3 newPosition = box.transform.position;
				newPosition.x = mData.XPositions[columnIndex];
				box.transform.position = newPosition;
			}
		}
	}

	/// <summary>
	/// Returns the column whose x is nearest the box, keeping the earliest on ties; e.g. columns
	/// -100, 0, 100 and box x 40 give deltas 140, 40, 60 and index 1. The list must not be empty,
	/// as entry 0 is read first.
	/// </summary>
	private int GetClosesColumnIndex(List<float> xpositions, Transform box)
	{
		int closestIndex = 0;
		float currentDelta = Mathf.Abs(xpositions[0] - box.transform.position.x);
		
		for(int i = 0; i < xpositions.Count; i++)
		{
			float delta = Mathf.Abs(xpositions[i] - box.transform.position.x);
			
			if(delta < currentDelta)
			{
				currentDelta = delta;				
				closestIndex = i;				
			}			
		}
		
		return closestIndex;
	}

	private void RunPaperBoxEffect(GameObject sender, GameObject hit)
	{
		// Hitting an object named LevelPlatform always qualifies; otherwise the hit must sit more
		// than 0.8 side lengths above the sender.
		if (hit.transform.position.y - Constants.cBoxSideLength * mYPosDeltaMultiplier > sender.transform.position.y || hit.name.Equals("LevelPlatform")) 
		{
			// The paper box breaks here only when this landing clears no line; if a line is
			// cleared, the box survives unless it was part of that line.
			if(!CheckForBoxesToDelete(mGeneratedBoxes))
			{
				if (sender.GetComponent<FallingBox> () != null) 
				{
					sender.GetComponent<FallingBox> ().StartDust();
				}

				GameObject.Destroy (sender);
			}
		}
	}

	private void RunPaperBoxWithQuestionEffect(GameObject sender, GameObject hit)
	{
		if (IsSenderBoxHitFromAbove (sender, hit)) 
		{
			float distance = GetDistance();
			
			// A bonus appears only when the character is within 1.5 side lengths of the box; the
			// box breaks either way.
			if((mCharacter.Data.CharacterGO.transform.position - sender.transform.position).magnitude < distance)
			{
				GameObject bonusToInstantiate = (GameObject) GameObject.Instantiate(mGameBonuses.QuestionBoxBonuses[UnityEngine.Random.Range(0, mGameBonuses.QuestionBoxBonuses.Count)]);
				bonusToInstantiate.transform.position = sender.transform.position;
				bonusToInstantiate.transform.eulerAngles = sender.transform.eulerAngles;
			}

			if (sender.GetComponent<FallingBox> () != null) 
			{
				sender.GetComponent<FallingBox> ().StartDust();
			}

			GameObject.Destroy (sender);
		}
	}

	private bool IsSenderBoxHitFromAbove(GameObject sender, GameObject hit)
	{
		bool isRightHit = false;

		// Example with side length s: a hit whose centre is higher and 0.3s off horizontally
		// counts; 0.5s off does not, since the limit is 0.4s.
		if(hit.transform.position.y - sender.transform.position.y > 0)
		{
			if(Mathf.Abs(hit.transform.position.x - sender.transform.position.x) < mXPosDeltaCorrectionMultiplier * Constants.cBoxSideLength)
			{
				isRightHit = true;
			}
		}

		return isRightHit;
	}

	private float GetDistance()
	{
		return mDistanceToClosestBoxesMultiplier * Constants.cBoxSideLength;
	}

	private void RunTnTEffect(GameObject sender, GameObject hit)
	{
		if (IsSenderBoxHitFromAbove (sender, hit)) 
		{
			SoundsManager.Instance.PlaySound(SoundsManager.Instance.Explode);

			List<FallingBox> boxesToDestroy = new List<FallingBox>();
			
			float distance = GetDistance();
			
			// Boxes in the blast radius are gathered first, then a character inside the same
			// radius loses one life, then every gathered box emits dust and is destroyed.
			foreach(FallingBox box in mGeneratedBoxes)
			{
				if(box != null)
				{
					if((box.transform.position - sender.transform.position).magnitude < distance)
					{
						boxesToDestroy.Add(box);
					}
				}
			}

			if((mCharacter.Data.CharacterGO.transform.position - sender.transform.position).magnitude < distance)
			{
				mCharacter.DecrementLife();
			}

			foreach(FallingBox box in boxesToDestroy)
			{
				box.StartDust();
				GameObject.Destroy(box.gameObject);
			}
		}
	}

	private void GenerateNextBox(List<FallingBox> generatedBoxes, List<BoxSource> sourceBoxes, List<float> xPositions)
	{
		if (sourceBoxes == null || sourceBoxes.Count == 0) 
		{
			Debug.Log("Error with sourceBoxes");	
		}

		if (xPositions == null || xPositions.Count == 0) 
		{
			Debug.Log("Error with xPositions");
		}

		BoxSource source = mData.SourceBoxes[UnityEngine.Random.Range(0, mData.SourceBoxes.Count)];
		float xPosition = mData.XPositions[UnityEngine.Random.Range(0, mData.XPositions.Count)];

		FallingBoxData newBoxData = new FallingBoxData();

		// Gravity scales with the score multiplier, so boxes fall faster as play goes on.
		newBoxData.Gravity = mData.Grarity * mScoresComponent.Multiplier;
		newBoxData.SourceGO = source;
		newBoxData.StartSpeed = mData.StartSpeed;
		newBoxData.StartPosition = new Vector3(xPosition, mData.StartHeight, mData.Depth);

		GameObject instance = (GameObject)GameObject.Instantiate (source.BoxGO);
		FallingBox fallingBox = instance.AddComponent<FallingBox> ();
		fallingBox.ParticleDust = source.DustParticles;
		fallingBox.Initialize (newBoxData);

		instance.transform.parent = mLevelRoot.transform;

		generatedBoxes.Add (fallingBox);
	}

	private bool CheckForBoxesToDelete(List<FallingBox> boxes)
	{ 
		bool isBoxDestroyed = false;

		if(boxes == null)
		{
			return isBoxDestroyed;
		}

		// Each of the ten lines is scanned from the bottom up; RemoveAll at the end of each pass
		// drops list entries whose objects Unity already reports as destroyed.
		for(int boxesLinesIndex = 0; boxesLinesIndex < mBoxLinesCount; boxesLinesIndex++)
		{
			List<GameObject> currentLineBoxes = new List<GameObject>();
			// Take all boxes that placed on the current line
			foreach(FallingBox box in boxes)
			{
				if(box == null)
				{
					continue;
				}

				if(box.gameObject.transform.position.y >= mBoxesBottomLineYMin + boxesLinesIndex * Constants.cBoxSideLength)
				{
					if(box.gameObject.transform.position.y <= mBoxesBottomLineYMax + boxesLinesIndex * Constants.cBoxSideLength)
					{
						currentLineBoxes.Add(box.gameObject);
					}
				}
			}

			// Check if the number of boxes is enough for destroying
			if(currentLineBoxes.Count == mBoxesCountInLine)
			{
				SoundsManager.Instance.PlaySound(SoundsManager.Instance.BoxLineDestroy);

				foreach(GameObject box in currentLineBoxes)
				{
					if(box.GetComponent<FallingBox>() != null)
					{
						box.GetComponent<FallingBox>().StartDust();
					}

					GameObject.Destroy(box);
				}

				// Score is awarded once per cleared line, and the return value tells
				// RunPaperBoxEffect that a clear happened.
				Scores.Instance.IncrementScore();
				isBoxDestroyed = true;
			}

			boxes.RemoveAll(delegate(FallingBox item){return item == null;});		
		}

		return isBoxDestroyed;
	}

	/// <summary>
	/// For settled boxes, makes kinematic those whose centre lies within one side length of the
	/// point half a side below the character, and non-kinematic the rest.
	/// </summary>
	private void FixBoxUnderMan(Transform man, List<FallingBox> boxes)
	{
		Vector3 manPos = man.transform.position + new Vector3(0, -Constants.cBoxSideLength/2, 0);

		if(boxes == null)
		{
			return;
		}

		if(man == null)
		{
			return;
		}

		foreach(FallingBox box in boxes)
		{
			if(box == null)
			{
				continue;
			}

			Vector3 diff = box.gameObject.transform.position - manPos;
			bool isKinematic = diff.magnitude < Constants.cBoxSideLength;

			if(!box.MoveIsActive)
			{
				box.gameObject.rigidbody.isKinematic = isKinematic;
			}
		}
	}

	public List<FallingBox> GeneratedBoxes
	{
		get
		{
			return mGeneratedBoxes;
		}
	}
}
