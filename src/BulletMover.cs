/*
 * Moves a bullet in world space by Direction times Speed units per second and destroys it 15
 * seconds after Start. When it hits a FallingBox trigger, it starts that box's dust, destroys both
 * objects and adds points to the score.
 */
using UnityEngine;

public class BulletMover : MonoBehaviour
{
    public Vector3 Direction = Vector3.zero;
    public float Speed;
	private float mStartTime; 
	private float mLifeDuration = 15f;
	
	void Start()
	{
		mStartTime = Time.time;
	}
	
	void Update()
    {
        transform.Translate(Time.deltaTime * Direction * Speed, Space.World);
		if (Time.time > mStartTime + mLifeDuration)
		{
			Destroy(gameObject);
		}
    }

    private void OnTriggerEnter(Collider collider)
    {
        Debug.Log("Collided with " + collider.name);
		if (collider.GetComponent<FallingBox>() != null)
		{
			collider.GetComponent<FallingBox>().StartDust();
			Destroy(collider.gameObject);
			Destroy(gameObject);
			// Random.Range with int arguments excludes the upper bound, so each hit adds 10 to 49
			// points.
			Scores.Instance.CurrentScores += Random.Range(10, 50);
		}
    }
}
