using UnityEngine;

/// <summary>
/// Added to each spawned box. It falls pulled by its own gravity, stops counting as moving once it
/// lands on something below, and hands its collisions to AppRoot as (this box, the other object).
/// </summary>
public class FallingBox : MonoBehaviour
{
	#region Fields

	/// <summary>
	/// Dust prefab copied at the box by StartDust.
	/// </summary>
	public GameObject ParticleDust;

	private string mLevelPlatformName = "LevelPlatform";
	private float mGravity;
	private bool mMoveIsActive;
	private float mDustLifeTime = 1f;

	#endregion

	#region Methods

	public void Initialize(IFallingBoxData data)
	{
		transform.position = data.StartPosition;
		mGravity = data.Gravity;
		mMoveIsActive = true;

		// Engine gravity is off, the box pulls itself down in Update. X stays frozen so only the
		// hero's push, which moves the transform, takes a box out of its lane.
		Rigidbody body = gameObject.rigidbody;
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		body.velocity = Vector3.down * data.StartSpeed;
	}

	void Update()
	{
		// The pull goes on after landing, so the box drops again when what held it is cleared.
		gameObject.rigidbody.velocity += Vector3.down * mGravity * Time.deltaTime;
	}

	/// <summary>
	/// The platform, or anything more than half a side lower within half a side horizontally.
	/// </summary>
	private bool IsBelow(GameObject other)
	{
		if (other.name.Equals(mLevelPlatformName))
		{
			return true;
		}
		Vector3 delta = transform.position - other.transform.position;
		return delta.y > Constants.cBoxSideLength / 2f && Mathf.Abs(delta.x) < Constants.cBoxSideLength / 2f;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (mMoveIsActive && IsBelow(collision.gameObject))
		{
			mMoveIsActive = false;
			BoxType boxType = GetComponent<BoxType>();
			if (boxType != null && boxType.BoxTypeParameter == EBoxType.Metal)
			{
				SoundsManager.Instance.PlaySound(SoundsManager.Instance.MetalBoxFall);
			}
			else
			{
				SoundsManager.Instance.PlaySound(SoundsManager.Instance.CartonBoxFall);
			}
		}

		// Handed on last: the level may destroy this box while handling it.
		AppRoot.Instance.OnCollisionEnterMain(gameObject, collision.gameObject);
	}

	/// <summary>
	/// Puts a copy of ParticleDust at the box; the copy removes itself after mDustLifeTime seconds.
	/// </summary>
	public void StartDust()
	{
		if (ParticleDust == null)
		{
			return;
		}
		GameObject dust = (GameObject)Instantiate(ParticleDust);
		dust.transform.position = transform.position;
		// Run on the copy itself, so it outlives this box, which is usually destroyed right after.
		DestroyGO destroyer = dust.AddComponent<DestroyGO>();
		destroyer.StartCoroutine(destroyer.SelfDestroy(mDustLifeTime));
	}

	/// <summary>
	/// StartDust for any object; objects without a FallingBox get no dust.
	/// </summary>
	public static void RunDustEffect(GameObject box)
	{
		FallingBox fallingBox = box.GetComponent<FallingBox>();
		if (fallingBox != null)
		{
			fallingBox.StartDust();
		}
	}

	#endregion

	#region Properties

	/// <summary>
	/// True from Initialize until the box first lands on something below it.
	/// </summary>
	public bool MoveIsActive
	{
		get { return mMoveIsActive; }
	}

	#endregion
}
