/*
 * Drives the player hero on a set of fixed lanes. It turns input callbacks into lane-to-lane moves
 * and jumps, pushes boxes along, tracks lives, and reacts to collisions, hazards and bonus
 * pickups. The constructor takes its settings from CharacterData; Initialize builds the sorted
 * lane table and puts the hero in a random lane; after that, Update must be called each frame to
 * feed input and advance any move in progress. A move starts in StartMove, which checks support
 * and the boxes ahead, and runs frame by frame in MoveHorizontally until StopHorizontalMove snaps
 * the hero to the target lane. Jump readiness, stun and blink state live in fields shared by the
 * input handlers, the collision handlers and coroutines started on AppRoot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Character
{
    #region Constants

    /// <summary>
    /// Prefix for the lives label, so 3 lives shows as "x3".
    /// </summary>
    private const string cXText = "x";

    #endregion

    #region Fields

    private CharacterInput mInput;
    private CharacterData mData;
    /// <summary>
    /// Default only: the constructor replaces it with the value from CharacterData, as it does for
    /// mMoveSpeed.
    /// </summary>
    private float mJumpForce = 2.6f;
    private float mMoveSpeed = 100f;
    /// <summary>
    /// Largest vertical gap between hero and box centres at which a collision counts as landing on
    /// that box.
    /// </summary>
    private float mDistanceToBoxCenter = 60f;
    /// <summary>
    /// Lane index 0..n-1, ordered left to right, mapped to the lane x; built in Initialize.
    /// </summary>
    private Dictionary<int, HorizontalPositionData> mCharacterPositions;
    /// <summary>
    /// True while a jump is allowed; a jump clears it and ActivateJump sets it again after a
    /// landing.
    /// </summary>
    private bool mIsJumpActive = true;
    private string mLevelPlatformName = "LevelPlatform";
    /// <summary>
    /// False while a horizontal move is in progress; Update advances a move only in that state.
    /// </summary>
    private bool mLastMoveIsFinished = true;
    private List<float> mXPositions;
    private int mCurrentCharacterPositionIndex;
    private EMoveDirection mCurrentDirection;
    private int mTargetPositionIndex;
    /// <summary>
    /// Target lane chosen when the move began; a reverse input during the move chooses between it
    /// and the start lane.
    /// </summary>
    private int mTargetPositionIndexWithNoMoveChange;
    private LevelGenerator mLevelGenerator;
    /// <summary>
    /// Tolerance in x within which Update treats the target lane as reached.
    /// </summary>
    private float mCharacterPosDelta = 3f;
    /// <summary>
    /// Search margins added in BoxesAreOkOnTheWay: the first for boxes at the hero's height, the
    /// second for boxes at other heights.
    /// </summary>
    private float mDeltaRHoriz = 20f;
    private float mDeltaRVert = 80f;
    private float mCorrectingDistance;
    private int mLifesAmountOnStart = 3;
    private int mLifesCount;
    /// <summary>
    /// False while BlinkCharacter runs; DecrementLife ignores hits during that time.
    /// </summary>
    private bool mIsBlinkFinished = true;
    private float mBlinkDuration = 2f;
    private float mBlinkFrequency = 2f;
    private tk2dTextMesh mLifesCounterMesh;
    private Action<EGameFailReasonType> mLevelFailed;
    /// <summary>
    /// Filled by BoxesAreOkOnTheWay and moved along in MoveHorizontally; null means nothing is
    /// pushed.
    /// </summary>
    private List<FallingBox> mBoxesToBeMovedWithCharacter;
    private float mJumpStartingDuration = 0.5f;
    private float mJumpIsActiveDuration = 0.2f;
    /// <summary>
    /// True while StartMove must refuse to start or reverse a move.
    /// </summary>
    private bool mJumping;
    /// <summary>
    /// Vertical tolerance for treating a box as being in the hero's row; it also narrows the
    /// head-hit window in OnTriggerEnter.
    /// </summary>
    private float mPosDelta = 20f;
    private Scores mScores;
    private Action mUpdateBoxesPositions;
    /// <summary>
    /// False during a stun; together with mDeactivationTime and mDeactivationDuration it makes
    /// Update ignore input.
    /// </summary>
    private bool mIsActive;
    private float mDeactivationTime;
    private float mDeactivationDuration = 3f;
    /// <summary>
    /// Largest weighted number of boxes one move may push.
    /// </summary>
    private int mPushBoxesAmount;
    private float mLongJumpMultiplier = 1.5f;
    private bool mLongJumpIsActive;
    private float mJumpActivationDelay = 0.1f;
    public Action<EMoveDirection> CharacterIsMovingDelegate;
    private bool mIsMovingFast;

    #endregion

    #region Constructor

    /// <summary>
    /// The hero starts with mLifesAmountOnStart lives. Speed, jump force and push limit come from
    /// the data. Only the Red hero gets the long jump multiplier, unless LongJumpIsActive is set
    /// later.
    /// </summary>
    public Character(CharacterData data, List<float> xPositions, LevelGenerator levelGenerator, tk2dTextMesh lifeCounterMesh, Action<EGameFailReasonType> levelFailed, Scores scoresData, Action updateBoxes)
    {
        mData = data;
        mInput = new CharacterInput();
		data.CharacterGO.SetActive(true);
        mXPositions = xPositions;
        mLevelGenerator = levelGenerator;
        mLifesCounterMesh = lifeCounterMesh;
        mLevelFailed = levelFailed;
        mLifesCount = mLifesAmountOnStart;
        mScores = scoresData;
        mUpdateBoxesPositions = updateBoxes;
        mPushBoxesAmount = data.PushBoxesAmount;
        mMoveSpeed = mData.MoveSpeed;
        mJumpForce = mData.JumpForce;
        if (data.HeroName == EHeroName.Red)
        {
            mLongJumpIsActive = true;
        }
        else
        {
            mLongJumpIsActive = false;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Must run before Update, which reads mCharacterPositions. Lane x values are deduplicated and
    /// sorted, so {160, 0, 80, 0} becomes lanes 0→0, 1→80, 2→160.
    /// </summary>
    public void Initialize()
    {
        mInput.Initilize(new CharacterInputInitData(MoveLeft, MoveRight, JumpShort, JumpLong));

        List<float> horizPositionsList = new List<float>();
        foreach (float item in mXPositions)
        {
            if (!horizPositionsList.Contains(item))
            {
                horizPositionsList.Add(item);
            }
        }
        horizPositionsList.Sort();

        int index = -1;
        mCharacterPositions = new Dictionary<int, HorizontalPositionData>();
        foreach (float item in horizPositionsList)
        {
            index++;
            mCharacterPositions.Add(index, new HorizontalPositionData(horizPositionsList[index])); 
        }
        
        int characterPositionIndex;
        // The hero begins in a random lane; its index becomes the current lane.
        SetRandomCharacterPosition(mCharacterPositions, mData.CharacterGO.transform, out characterPositionIndex);
        mCurrentCharacterPositionIndex = characterPositionIndex;
        UpdateLifesCounter(mLifesCount);
        mIsActive = true;
    }

    /// <summary>
    /// Passes deinitialization on to the input object created in the constructor.
    /// </summary>
    public void Deinitialize()
    {
        mInput.Deinitialize();
    }

    /// <summary>
    /// While stunned, input is ignored until mDeactivationDuration seconds have passed since
    /// mDeactivationTime. A stun at t = 10 gives control back just after t = 13, together with the
    /// idle clip.
    /// </summary>
    public void Update()
    {
        if (!mIsActive)
        {
            if (Time.time > mDeactivationTime + mDeactivationDuration)
            {
                mIsActive = true;
                mData.SpriteAnimator.Play(PlayerPrefs.GetString(Constants.cCurrentHeroName) + "_idle");
            }
            return;
        }
        if (mInput != null)
        {
            mInput.Update();
        }
        // An unfinished move advances each frame until x is within mCharacterPosDelta of the
        // target, offset by mCorrectingDistance in the move direction. Then StopHorizontalMove
        // snaps the hero into place.
        if (!mLastMoveIsFinished)
        {
            if (Mathf.Abs(mData.CharacterGO.transform.position.x - (mCharacterPositions[mTargetPositionIndex].XPos + mCorrectingDistance * GetCorrectingMultiplier(mCurrentDirection))) > mCharacterPosDelta)
            {
                MoveHorizontally(mCurrentDirection, mBoxesToBeMovedWithCharacter, mCharacterPositions[mTargetPositionIndex].XPos);
            }
            else
            {
                StopHorizontalMove();
            }
        }
    }

    /// <summary>
    /// Ends a move: the target lane becomes current, x snaps to the lane exactly, X is frozen again
    /// on the rigidbody, the box sound stops, and the owner's mUpdateBoxesPositions callback runs.
    /// </summary>
    private void StopHorizontalMove()
    {
        mLastMoveIsFinished = true;
        mCurrentCharacterPositionIndex = mTargetPositionIndex;
        SetCharacterPosition(mCharacterPositions[mTargetPositionIndex].XPos, mData.CharacterGO.transform);
        SetContraints(false);
        SoundsManager.Instance.PlayMovingBoxes(false);
        if (mUpdateBoxesPositions != null)
        {
            mUpdateBoxesPositions();
        }
        if (mData.SpriteAnimator != null)
        {
            mData.SpriteAnimator.Stop();
        }
    }

    /// <summary>
    /// Hits during a blink are ignored, which gives 2.5 seconds of protection after each lost life.
    /// With 3 starting lives the label goes x2, x1, x0, and only the hit after reaching zero
    /// reports NoLifes.
    /// </summary>
    public void DecrementLife()
    {
        if (mLifesCount > 0)
        {
            if (!mIsBlinkFinished)
            {
                return;
            }
            mLifesCount--;
            UpdateLifesCounter(mLifesCount);
            AppRoot.Instance.StartCoroutine(BlinkCharacter(mData.CharacterGO.transform));
            SoundsManager.Instance.PlaySound(SoundsManager.Instance.Auch[UnityEngine.Random.Range(0, SoundsManager.Instance.Auch.Length)]);
        }
        else
        {
            CallLevelFailed();
        }
    }

    /// <summary>
    /// Raises lives with no upper limit and refreshes the label.
    /// </summary>
    public void AddLife()
    {
        mLifesCount++;
        UpdateLifesCounter(mLifesCount);
    }

    private void CallLevelFailed()
    {
        if (mLevelFailed != null)
        {
            mLevelFailed(EGameFailReasonType.NoLifes);
        }
    }

    private void UpdateLifesCounter(int newLifesCount)
    {
        mLifesCounterMesh.text = cXText + newLifesCount.ToString();
    }

    /// <summary>
    /// Turns all child mesh renderers off and then on, each half lasting 0.5 / mBlinkFrequency =
    /// 0.25 s. duration drops by 0.5 per cycle and the loop runs while it is at least 0. It passes
    /// at 2, 1.5, 1, 0.5 and 0: five cycles, 2.5 s in all.
    /// </summary>
    private IEnumerator BlinkCharacter(Transform character)
    {
        // A start while a blink is running returns at once, so only one blink runs at a time.
        if (!mIsBlinkFinished)
        {
            yield break;
        }

        mIsBlinkFinished = false;
        float duration = mBlinkDuration;
        MeshRenderer[] renderers = character.gameObject.GetComponentsInChildren<MeshRenderer>();

        if (renderers == null)
        {
            mIsBlinkFinished = true;
            yield break;
        }

        while (duration >= 0)
        {
            if (renderers == null)
            {
                yield break;
            }
            foreach (MeshRenderer renderer in renderers)
            {
                if (renderer != null)
                {
                    renderer.enabled = false;
                }
            }
            yield return new WaitForSeconds(0.5f / mBlinkFrequency);

            if (renderers == null)
            {
                yield break;
            }
            foreach (MeshRenderer renderer in renderers)
            {
                if (renderer != null)
                {
                    renderer.enabled = true;
                }
            }
            yield return new WaitForSeconds(0.5f / mBlinkFrequency);
            duration -= 1 / mBlinkFrequency;
        }
        mIsBlinkFinished = true;
    }

    /// <summary>
    /// With onMove true, only rotation and Z are frozen. With false, X is also frozen, so physics
    /// cannot shift the hero sideways off its lane.
    /// </summary>
    private void SetContraints(bool onMove)
    {
        if (onMove)
        {
            mData.CharacterGO.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        }
        else
        {
            mData.CharacterGO.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        }
    }

    /// <summary>
    /// Sign applied to mCorrectingDistance: +1 for Right and for None, -1 for Left.
    /// </summary>
    private int GetCorrectingMultiplier(EMoveDirection moveDirection)
    {
        if (moveDirection == EMoveDirection.Right)
        {
            return 1;
        }
        if (moveDirection == EMoveDirection.Left)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// At or below y = -460 the hero counts as supported without any box check. Otherwise the probe
    /// point is 80 units above the hero, because the code subtracts a negative offset. A box counts
    /// if it lies within 1.7 × 80 = 136 of that point and within 80 / 3 ≈ 26.7 in x. Null boxes are
    /// skipped, and an empty list gives false.
    /// </summary>
    private bool IsThereBoxUnderTheCharacter(Transform character, List<FallingBox> boxes)
    {
        if (character.transform.position.y <= -460)
        {
            return true;
        }
        Vector3 heroPosition = character.transform.position - new Vector3(0, -Constants.cBoxSideLength, 0);
        bool result = false;
        foreach (FallingBox item in boxes)
        {
            if (item == null || item.gameObject == null)
            {
                continue;
            }
            float distance = (item.gameObject.transform.position - heroPosition).magnitude;
            if (distance < Constants.cBoxSideLength * 1.7f)
            {
                if (Mathf.Abs(heroPosition.x - item.transform.position.x) < Constants.cBoxSideLength / 3f)
                {
                    result = true;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// With no move running, a new move starts only if all of these hold: the hero is supported or
    /// jumping is not currently allowed, BoxesAreOkOnTheWay accepts the boxes ahead, the jump start
    /// window is not active, and a neighbouring lane exists.
    /// </summary>
    private void StartMove(EMoveDirection moveDirection)
    {
        if (mLastMoveIsFinished)
        {
            if (!IsThereBoxUnderTheCharacter(mData.CharacterGO.transform, mLevelGenerator.GeneratedBoxes) && mIsJumpActive)
            {
                return;
            }
            // The boxes to push are written straight into mBoxesToBeMovedWithCharacter, even when
            // the move is then refused because of mJumping or an edge lane.
            if (BoxesAreOkOnTheWay(moveDirection, mLevelGenerator, mData, out mBoxesToBeMovedWithCharacter, mCurrentCharacterPositionIndex, mCharacterPositions))
            {
                if (!mJumping)
                {
                    if (mBoxesToBeMovedWithCharacter != null && mBoxesToBeMovedWithCharacter.Count > 0)
                    {
                        SoundsManager.Instance.PlayMovingBoxes(true);
                    }
                    mCurrentDirection = moveDirection;
                    int targetPositionIndex = GetMoveTargetIndex(mCurrentDirection, mCurrentCharacterPositionIndex, mCharacterPositions);
                    if (targetPositionIndex >= 0)
                    {
                        mLastMoveIsFinished = false;
                        mTargetPositionIndex = targetPositionIndex;
                        mTargetPositionIndexWithNoMoveChange = targetPositionIndex;
                        SetContraints(false);
                        // Snaps to the exact x of the current lane before stepping, so each move
                        // starts from the lane centre.
                        SetCharacterPosition(mCharacterPositions[mCurrentCharacterPositionIndex].XPos, mData.CharacterGO.transform);
                    }
                }
            }
        }
        else if (!mJumping && mBoxesToBeMovedWithCharacter == null)
        {
            if (!IsThereBoxUnderTheCharacter(mData.CharacterGO.transform, mLevelGenerator.GeneratedBoxes))
            {
                return;
            }

            mCurrentDirection = moveDirection;
            if (moveDirection == EMoveDirection.Left)
            {
                mTargetPositionIndex = Mathf.Min(mCurrentCharacterPositionIndex, mTargetPositionIndexWithNoMoveChange);
            }
            else if (moveDirection == EMoveDirection.Right)
            {
                mTargetPositionIndex = Mathf.Max(mCurrentCharacterPositionIndex, mTargetPositionIndexWithNoMoveChange);
            }
        }
    }

    /// <summary>
    /// Decides whether a move may start and which boxes it pushes. The search centres on a point
    /// half a box above the hero and widens by one box side per pass, for index 1 to
    /// mPushBoxesAmount + 1. Only boxes higher than the hero and on the side of the move are
    /// counted, and Metal boxes count twice.
    /// </summary>
    private bool BoxesAreOkOnTheWay(EMoveDirection moveDirection, LevelGenerator levelGenerator, CharacterData characterData, out List<FallingBox> boxesToBeMoved, int currentPosIndex, Dictionary<int, HorizontalPositionData> characterPositions)
    {
        boxesToBeMoved = null;
        Vector3 heroPosition = characterData.CharacterGO.transform.position + new Vector3(0, Constants.cBoxSideLength / 2f, 0);
        bool isEnoughRoomForMove = false;
        int index;
        int lastOppositeBoxesAmount = 0;
        for (index = 1; index <= mPushBoxesAmount + 1; index++)
        {
            isEnoughRoomForMove = false;
            float distance;
            int oppositeBoxesAmount = 0;
            boxesToBeMoved = new List<FallingBox>();
            foreach (FallingBox item in levelGenerator.GeneratedBoxes)
            {
                if (item == null)
                {
                    continue;
                }
                // Boxes within mPosDelta (20) of the probe height get the tight margin: index 1
                // gives 80 + 20 = 100, index 2 gives 180. Other boxes get 80 + 80 = 160, then 240.
                if (Mathf.Abs(item.transform.position.y - heroPosition.y) < mPosDelta)
                {
                    distance = Constants.cBoxSideLength * index + mDeltaRHoriz;
                }
                else
                {
                    distance = Constants.cBoxSideLength * index + mDeltaRVert;
                }
                Vector3 distanceVector = heroPosition - item.transform.position;
                if (distanceVector.magnitude < distance)
                {
                    if (item.transform.position.y > characterData.CharacterGO.transform.position.y)
                    {
                        float deltaX = item.transform.position.x - characterData.CharacterGO.transform.position.x;
                        if (deltaX > 0 && moveDirection == EMoveDirection.Right || deltaX < 0 && moveDirection == EMoveDirection.Left)
                        {
                            oppositeBoxesAmount++;
                            BoxType boxType = item.GetComponent<BoxType>();
                            if (boxType != null && boxType.BoxTypeParameter == EBoxType.Metal)
                            {
                                oppositeBoxesAmount++;
                            }
                            boxesToBeMoved.Add(item);
                        }
                    }
                }
            }
            // No box ahead means a free move that pushes nothing. A weighted count above
            // mPushBoxesAmount refuses the move. A count equal to the previous pass ends the
            // search, since the wider radius found nothing new. With mPushBoxesAmount 1, a single
            // Metal box counts 2 and blocks.
            if (oppositeBoxesAmount == 0)
            {
                boxesToBeMoved = null;
                return true;
            }
            else if (oppositeBoxesAmount > mPushBoxesAmount)
            {
                boxesToBeMoved = null;
                return false;
            }
            else if (oppositeBoxesAmount == lastOppositeBoxesAmount)
			{
				break;
			}
            lastOppositeBoxesAmount = oppositeBoxesAmount;
        }
        // Boxes less than one box side above the probe point count as the pushed row. The hero's
        // lane plus that many boxes must stay short of the edge lane. With lanes 0..4, moving
        // right from lane 3 with one such box gives 3 + 1 >= 4 and fails; from lane 2 it gives 3
        // and passes.
        if (boxesToBeMoved != null && boxesToBeMoved.Count > 0)
        {
            int boxesSameAmount = 0;
            foreach (var item in boxesToBeMoved)
            {
                float dist = item.transform.position.y - heroPosition.y;
                if (dist < Constants.cBoxSideLength)
                {
                    boxesSameAmount++;
                }
            }

            if (moveDirection == EMoveDirection.Left)
            {
                if (currentPosIndex - boxesSameAmount <= 0)
                {
                    return false;
                }
            }
            else if (moveDirection == EMoveDirection.Right)
            {
                if (currentPosIndex + boxesSameAmount >= characterPositions.Count - 1)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the neighbouring lane index, or -1 for a missing table, a negative index, direction
    /// None, or a step past either edge.
    /// </summary>
    private int GetMoveTargetIndex(EMoveDirection moveDirection, int currentPosIndex, Dictionary<int, HorizontalPositionData> characterPositions)
    {
        if (characterPositions == null || characterPositions.Count == 0 || currentPosIndex < 0 || moveDirection == EMoveDirection.None)
        {
            return -1;
        }
        if (moveDirection == EMoveDirection.Left)
        {
            if (currentPosIndex == 0)
            {
                return -1;
            }
            return currentPosIndex - 1;
        }
        if (moveDirection == EMoveDirection.Right)
        {
            if (currentPosIndex == characterPositions.Count - 1)
            {
                return -1;
            }
            return currentPosIndex + 1;
        }
        return -1;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to Count -
    /// 1. An empty table or a null target yields index -1 and x 0.
    /// </summary>
    private float GetRandomCharacterPosition(Dictionary<int, HorizontalPositionData> characterPositions, Transform target, out int currentPositionIndex)
    {
        if (characterPositions == null || characterPositions.Count == 0 || target == null)
        {
            currentPositionIndex = -1;
            return 0;
        }

        currentPositionIndex = UnityEngine.Random.Range(0, mCharacterPositions.Count);
        float xPos = mCharacterPositions[currentPositionIndex].XPos;
        return xPos;
    }

    /// <summary>
    /// Moves the target only when a lane was found; y and z stay unchanged.
    /// </summary>
    private void SetRandomCharacterPosition(Dictionary<int, HorizontalPositionData> characterPositions, Transform target, out int currentPositionIndex)
    {
        float xPos = GetRandomCharacterPosition(characterPositions, target, out currentPositionIndex);
        if (currentPositionIndex >= 0)
        {
            SetCharacterPosition(xPos, target);
        }
    }

    private void SetCharacterPosition(float xPos, Transform target)
    {
        Vector3 newPosition = target.position;
        newPosition.x = xPos;
        target.position = newPosition;
    }

    /// <summary>
    /// Steps mMoveSpeed × deltaTime toward the target and moves every pushed box by the same
    /// amount. If the step would overshoot, the move ends instead. Example: speed 100 and deltaTime
    /// 0.02 give a 2-unit step, so at x = 98 with target 99 the hero is snapped to 99.
    /// </summary>
    private void MoveHorizontally(EMoveDirection moveDirection, List<FallingBox> boxesToBeMovedWithCharacter, float targetXPos)
    {
        Vector3 deltaPos = (moveDirection == EMoveDirection.Left) ? new Vector3(-mMoveSpeed, 0, 0) * Time.deltaTime : new Vector3(mMoveSpeed, 0, 0) * Time.deltaTime;
        float distance = -(mData.CharacterGO.transform.position.x + deltaPos.x) + targetXPos;
        if (((distance < 0) && (moveDirection == EMoveDirection.Right)) || ((distance > 0) && (moveDirection == EMoveDirection.Left)))
        {
            StopHorizontalMove();
            return;
        }
        mData.CharacterGO.transform.Translate(deltaPos);
        if (CharacterIsMovingDelegate != null)
        {
            CharacterIsMovingDelegate(moveDirection);
        }
        // The move clip starts only when the current clip is not playing, so it is not restarted
        // every frame.
        if (mData.SpriteAnimator != null && !mData.SpriteAnimator.IsPlaying(mData.SpriteAnimator.CurrentClip))
        {
            mData.SpriteAnimator.Play(PlayerPrefs.GetString(Constants.cCurrentHeroName) + "_move");
        }
        if (boxesToBeMovedWithCharacter != null)
        {
            foreach (FallingBox box in boxesToBeMovedWithCharacter)
            {
                if (box != null)
                {
                    box.transform.Translate(deltaPos);
                }
            }
        }
    }

    private void MoveLeft()
    {
        StartMove(EMoveDirection.Left);
    }

    private void MoveRight()
    {
        StartMove(EMoveDirection.Right);
    }

    /// <summary>
    /// Jumps only when a jump is allowed and the hero is supported. mIsJumpActive then stays false
    /// until a landing runs ActivateJump.
    /// </summary>
    private void JumpShort()
    {
        if (mIsJumpActive && IsThereBoxUnderTheCharacter(mData.CharacterGO.transform, mLevelGenerator.GeneratedBoxes))
        {
            mData.CharacterGO.rigidbody.AddForce(new Vector3(0, mJumpForce, 0), ForceMode.Impulse);
            // Started before mIsJumpActive is cleared. StartCoroutine runs the coroutine up to its
            // first yield at once, so its guard still sees a jump as allowed.
            AppRoot.Instance.StartCoroutine(DeactivateTurnWhileStartingJump());
            mIsJumpActive = false;
            mData.SpriteAnimator.Play(PlayerPrefs.GetString(Constants.cCurrentHeroName) + "_Hero_Jump");
        }
    }

    /// <summary>
    /// Like JumpShort, but when mLongJumpIsActive the impulse is scaled by mLongJumpMultiplier,
    /// e.g. 2.6 × 1.5 = 3.9. It also plays the long jump sound.
    /// </summary>
    private void JumpLong()
    {
        if (mIsJumpActive && IsThereBoxUnderTheCharacter(mData.CharacterGO.transform, mLevelGenerator.GeneratedBoxes))
        {
            if (mLongJumpIsActive)
            {
                mData.CharacterGO.rigidbody.AddForce(new Vector3(0, mJumpForce * mLongJumpMultiplier, 0), ForceMode.Impulse);
            }
            else
            {
                mData.CharacterGO.rigidbody.AddForce(new Vector3(0, mJumpForce, 0), ForceMode.Impulse);
            }
            AppRoot.Instance.StartCoroutine(DeactivateTurnWhileStartingJump());
            mIsJumpActive = false;
            mData.SpriteAnimator.Play(PlayerPrefs.GetString(Constants.cCurrentHeroName) + "_Hero_Jump");
            SoundsManager.Instance.PlaySound(SoundsManager.Instance.JumpLong);
        }
    }

    /// <summary>
    /// Sets mJumping for mJumpStartingDuration (0.5 s), which blocks StartMove. It then clears it
    /// for mJumpIsActiveDuration (0.2 s) and sets it again until ActivateJump clears it after
    /// landing.
    /// </summary>
    private IEnumerator DeactivateTurnWhileStartingJump()
    {
        if (!mIsJumpActive)
        {
            yield break;
        }
        mJumping = true;
        yield return new WaitForSeconds(mJumpStartingDuration);
        mJumping = false;
        yield return new WaitForSeconds(mJumpIsActiveDuration);
        mJumping = true;
    }

    #endregion

    #region Properties

    public CharacterData Data
    {
        get { return mData; }
    }

    public float MoveSpeed
    {
        get { return mMoveSpeed; }
    }

    public float JumpForce
    {
        get { return mJumpForce; }
    }

    /// <summary>
    /// Changes both the number of search passes and the push limit in BoxesAreOkOnTheWay.
    /// </summary>
    public int PushBoxesAmount
    {
        get { return mPushBoxesAmount; }
        set { mPushBoxesAmount = value; }
    }

    /// <summary>
    /// Overrides the hero-based choice made in the constructor.
    /// </summary>
    public bool LongJumpIsActive
    {
        get { return mLongJumpIsActive; }
        set { mLongJumpIsActive = value; }
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// A landing counts when the hero touches a box centred within 80 / 4 = 20 in x and
    /// mDistanceToBoxCenter (60) in y, or touches the object named LevelPlatform. On boxes the
    /// landing sound plays only if a jump had been used; on the platform it always plays.
    /// </summary>
    public void OnCollisionEnter(GameObject sender, GameObject hit)
    {
        if (hit == mData.CharacterGO)
        {
            FallingBox item = sender.GetComponent<FallingBox>();
            if (item != null)
            {
                if (Mathf.Abs(mData.CharacterGO.transform.position.x - sender.transform.position.x) < Constants.cBoxSideLength / 4f)
                {
                    if (Mathf.Abs(mData.CharacterGO.transform.position.y - sender.transform.position.y) < mDistanceToBoxCenter)
                    {
                        if (!mIsJumpActive)
                        {
                            SoundsManager.Instance.PlayLanding();
                        }
                        AppRoot.Instance.StartCoroutine(ActivateJump());
                    }
                }
            }
            else if (sender.name.Equals(mLevelPlatformName))
            {
                AppRoot.Instance.StartCoroutine(ActivateJump());
                SoundsManager.Instance.PlayLanding();
            }
        }        
    }

    /// <summary>
    /// 0.1 s after landing, both jumps and move starts are allowed again.
    /// </summary>
    private IEnumerator ActivateJump()
    {
        yield return new WaitForSeconds(mJumpActivationDelay);
        mIsJumpActive = true;
        mJumping = false;
    }

    /// <summary>
    /// Triggers on the head are hazards. An object whose name contains the lighting or stone marker
    /// stuns the hero and plays the matching shock clip. Any other object within 80 - 20 = 60 in x
    /// counts as a box hit. For other senders, a bonus component is looked up, applied and
    /// destroyed.
    /// </summary>
    public void OnTriggerEnter(GameObject sender, GameObject hit)
    {
        if (sender == mData.CharacterHead)
        {
            if (hit.name.Contains(Constants.cLightingName) || hit.name.Contains(Constants.cStoneName))
            {
                DeactivateCharacterOnLighting();
                if (hit.name.Contains(Constants.cStoneName))
                {
                    mData.SpriteAnimator.Play(PlayerPrefs.GetString(Constants.cCurrentHeroName) + "_Shock_Star");
                }
                if (hit.name.Contains(Constants.cLightingName))
                {
                    mData.SpriteAnimator.Play(PlayerPrefs.GetString(Constants.cCurrentHeroName) + "_Shock_Light");
                }
            }
            else if (Mathf.Abs(hit.transform.position.x - sender.transform.position.x) < Constants.cBoxSideLength - mPosDelta)
            {
                // While a game level runs with Shield as its current feature, a box hit only shows
                // dust and plays a sound.
                StateBase state = AppRoot.Instance.CurrentState;
                if (state.GetType() == typeof(GameLevelState))
                {
                    IGameFeature feature = ((GameLevelState)state).CurrentFeature;
                    if (feature != null && feature.GetType() == typeof(Shield))
                    {
                        FallingBox.RunDustEffect(hit);
                        SoundsManager.Instance.PlaySound(SoundsManager.Instance.BoxHitOnShield);
                        return;
                    }
                }

                // The hero is relocated even when DecrementLife ignores the hit during a blink.
                DecrementLife();
                SetCharacterToRandomLane();
            }
        }
        else
        {
            BonusType bonusType = sender.GetComponent<BonusType>();
            if (bonusType != null)
            {
                // A random bonus sound plays for every bonus kind; the reward depends on
                // BonusTypeParameter.
                SoundsManager.Instance.PlaySound(SoundsManager.Instance.BonusSounds[UnityEngine.Random.Range(0, SoundsManager.Instance.BonusSounds.Count)]);
                if (bonusType.BonusTypeParameter == EBonusType.ExtraLife)
                {
                    IncrementLife();
                }
                else if (bonusType.BonusTypeParameter == EBonusType.ScoresPlus100)
                {
                    mScores.IncrementScore(100);
                }
                else if (bonusType.BonusTypeParameter == EBonusType.ScoresPlus200)
                {
                    mScores.IncrementScore(200);
                }
                else if (bonusType.BonusTypeParameter == EBonusType.ScoresPlus500)
                {
                    mScores.IncrementScore(500);
                }
                else if (bonusType.BonusTypeParameter == EBonusType.StarsPlus250)
                {
                    Wallet.Instance.AddMoney(250);
                }

                UnityEngine.Object.Destroy(sender);
            }
        }
    }

    /// <summary>
    /// Only when no move is running, tries up to three random lanes, which may repeat. For each
    /// lane it takes the highest resting box within 40 in x, or the LevelPlatform if there is none,
    /// and puts the hero 250 above it. A try fails if any moving box is within 1.5 × 80 = 120 of
    /// that point.
    /// </summary>
    private void SetCharacterToRandomLane()
    {
        int newIndex;
        float currentCharacterPositionY = (mData.CharacterGO.transform.position + new Vector3(0, 250.0f, 0)).y;
        float correctXPosition = 0.0f;
        if (mLastMoveIsFinished)
        {
            for (int i = 0; i < 3; i++)
            {
                correctXPosition = GetRandomCharacterPosition(mCharacterPositions, mData.CharacterGO.transform, out newIndex);
                if (newIndex < 0)
                {
                    continue;
                }
                List<GameObject> boxesListRelatedToTheNewCharacterIndex = new List<GameObject>();
                foreach (FallingBox box in mLevelGenerator.GeneratedBoxes)
                {
                    if (box != null && Mathf.Abs(box.transform.position.x - correctXPosition) < Constants.cBoxSideLength/2.0f)
                    {
                        if (!box.MoveIsActive)
                        {
                            boxesListRelatedToTheNewCharacterIndex.Add(box.gameObject);
                        }
                    }
                }
                GameObject highestBox = null;
                foreach (var item in boxesListRelatedToTheNewCharacterIndex)
                {
                    if (highestBox == null)
                    {
                        highestBox = item;
                    }
                    else
                    {
                        if (item.transform.position.y > highestBox.transform.position.y)
                        {
                            highestBox = item;
                        }
                    }
                }
                if (highestBox != null)
                {
                    Debug.Log("highestBox name = " + highestBox.name + " pos = " + highestBox.transform.position);
                }
                else
                {
                    Debug.Log("highestBox = null");
                }
                GameObject platform = GameObject.Find(mLevelPlatformName);
                Vector3 newPosition = Vector3.zero;
                newPosition.y = highestBox == null ? platform.transform.position.y + 250.0f : highestBox.transform.position.y + 250.0f;
                newPosition.x = correctXPosition;
                List<FallingBox> boxWhichMovesNow = mLevelGenerator.GeneratedBoxes.FindAll(item => item != null && item.MoveIsActive);
                bool positionIsCorrect = true;
                foreach (FallingBox box in boxWhichMovesNow)
                {
                    if ((box.transform.position - newPosition).magnitude < 1.5 * Constants.cBoxSideLength)
                    {
                        positionIsCorrect = false;
                    }
                }
                if (positionIsCorrect)
                {
                    mData.CharacterGO.transform.position = newPosition;
                    // The lane index changes only on success, matching the new x.
                    mCurrentCharacterPositionIndex = newIndex;
                    return;
                }
            }
        }
        // When every try fails or a move is running, the hero is only raised 250 in place and
        // keeps its lane.
        mData.CharacterGO.transform.position += new Vector3(0, 250.0f, 0);
    }

    /// <summary>
    /// Replaces the speed used by later MoveHorizontally steps, including those of a move already
    /// running.
    /// </summary>
    public void ActivateFastMove(bool isMovingFast, float newSpeed)
    {
        mIsMovingFast = isMovingFast;
        mMoveSpeed = newSpeed;
    }

    /// <summary>
    /// Starts the stun that Update ends after mDeactivationDuration.
    /// </summary>
    private void DeactivateCharacterOnLighting()
    {
        mIsActive = false;
        mDeactivationTime = Time.time;
    }

    /// <summary>
    /// Used for the ExtraLife bonus; like AddLife, it has no upper limit.
    /// </summary>
    public void IncrementLife()
    {
        mLifesCount++;
        UpdateLifesCounter(mLifesCount);
    }
    #endregion
}
