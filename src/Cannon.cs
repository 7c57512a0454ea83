/*
 * Runs a timed cannon power-up. Start shows the cannon and hooks MoveCannon to the character's
 * movement delegate, so the shown side and the spinning wheel follow the character's direction.
 * Until the feature finishes, Update starts a shot every three seconds in a coroutine on AppRoot;
 * the shot flashes the active side for one second and then spawns a bullet driven by BulletMover.
 * Finish hides the cannon and unhooks the delegate.
 */
using UnityEngine;
using System.Collections;


public class Cannon : FeatureBase, IGameFeature
{
    private CannonUIData mUIData;
    private float mRotationSpeed = 140f;
    private float mShootingInterval = 3f;
    private Character mCharacter;

    private float mBulletSpeed = 400f;
    
    public Cannon(CannonUIData uiData, float duration, Character character)
    {
        mUIData = uiData;
        mDuration = duration;
        mCharacter = character;
    }

    public override void Start()
    {
        base.Start();

        mUIData.CannonParent.SetActive(true);
        mUIData.LeftSide.SideParent.SetActive(true);
        mUIData.RightSide.SideParent.SetActive(false);
        mUIData.LeftSide.Fire.SetActive(false);
        mUIData.RightSide.Fire.SetActive(false);
        mCharacter.CharacterIsMovingDelegate += MoveCannon;
    }

    private void MoveCannon(EMoveDirection moveDirection)
    {
        if (moveDirection == EMoveDirection.Left)
        {
            mUIData.LeftSide.SideParent.SetActive(true);
            mUIData.RightSide.SideParent.SetActive(false);
            RotateWheel(mRotationSpeed, mUIData.CannonWheel);
        }
        else if (moveDirection == EMoveDirection.Right)
        {
            mUIData.LeftSide.SideParent.SetActive(false);
            mUIData.RightSide.SideParent.SetActive(true);
            RotateWheel(-mRotationSpeed, mUIData.CannonWheel);
        }
    }

    /// <summary>
    /// Adds speed degrees per second, scaled by frame time, to the local z angle. At 140 and a 0.02
    /// second frame the wheel turns 2.8 degrees: positive when moving left, negative when moving
    /// right.
    /// </summary>
    private void RotateWheel(float speed, GameObject wheel)
    {
        var rotation = wheel.transform.localEulerAngles;
        rotation.z += Time.deltaTime * speed;
        wheel.transform.localEulerAngles = rotation;
    }

    /// <summary>
    /// The left side wins whenever its parent is itself active; otherwise the right side is
    /// returned, even if both are hidden.
    /// </summary>
    private CannonSideData GetActiveSide()
    {
        if (mUIData.LeftSide.SideParent.activeSelf)
        {
            return mUIData.LeftSide;
        }
        return mUIData.RightSide;
    }

    /// <summary>
    /// Starts at zero, so the first shot fires on the first Update once Time.time passes three
    /// seconds, which may be at once.
    /// </summary>
    float mLastShhotingTime = 0f;
    public override void Update()
    {
        // Checked before base.Update so that nothing runs after Finish; base.Update may itself
        // call Finish, and that frame can still start one shot.
        if (mFinished)
        {
            return;
        }
        base.Update();

        if (Time.time > mLastShhotingTime + mShootingInterval)
        {
            // Runs on AppRoot because this plain class cannot host coroutines; the timestamp marks
            // when the flash starts, not when the bullet leaves.
            AppRoot.Instance.StartCoroutine(Shoot());
            mLastShhotingTime = Time.time;
        }
    }

    private IEnumerator Shoot()
    {
        var currendData = GetActiveSide();
        currendData.Fire.SetActive(true);
        yield return new WaitForSeconds(1f);
        // The flash goes off on the side that showed it. No bullet leaves once the cannon has
        // finished; otherwise the side is read again after the one-second flash, so the bullet
        // leaves from the direction the cannon faces at that moment.
        currendData.Fire.SetActive(false);
        if (mFinished)
        {
            yield break;
        }
        currendData = GetActiveSide();
        var bulletInstance = (GameObject)Object.Instantiate(mUIData.BulletUnit);
        var mover = bulletInstance.AddComponent<BulletMover>();
        // Left-side bullets fly along negative x at 400 units per second, right-side bullets along
        // positive x.
        mover.Direction = (currendData == mUIData.LeftSide)? Vector3.left : Vector3.right;
        mover.Speed = mBulletSpeed;
        
        bulletInstance.transform.position = currendData.FirePoint.position;
    }
	
	public override void Finish()
    {
		base.Finish();
		mUIData.CannonParent.SetActive(false);
        mCharacter.CharacterIsMovingDelegate -= MoveCannon;
    }

    float IGameFeature.GetLeftTime()
    {
        return GetLeftTime();
    }

    bool IGameFeature.IsFinished
    {
        get { return IsFinished; }
    }
}

[System.Serializable]
public class CannonUIData
{
    public GameObject CannonParent;
    public GameObject CannonWheel;
    public CannonSideData LeftSide;
    public CannonSideData RightSide;
    public GameObject BulletUnit;
}

[System.Serializable]
public class CannonSideData
{
    public GameObject SideParent;
    public GameObject Fire;
    public Transform FirePoint;
}
