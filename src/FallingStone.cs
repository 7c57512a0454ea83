using UnityEngine;

public class FallingStone : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// The stone is destroyed on touching anything without a BoxType, so it passes through boxes.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.GetComponent<BoxType> () == null) 
		{
			GameObject.Destroy(this.gameObject);	
		}
	}
}
