using UnityEngine;

/// <summary>
/// Hands this object's collisions and triggers to AppRoot as (this object, the other one). It sits
/// on the hero's head, the level platform and the bonus prefabs; falling boxes send their own.
/// </summary>
public class CollisionEventsSender : MonoBehaviour
{
	void OnCollisionEnter(Collision collision)
	{
		AppRoot.Instance.OnCollisionEnterMain(gameObject, collision.gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		AppRoot.Instance.OnTriggerEnterMain(gameObject, other.gameObject);
	}
}
