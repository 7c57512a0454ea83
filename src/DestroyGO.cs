/*
 * When started as a coroutine, SelfDestroy destroys its own game object after the given pause.
 */
using UnityEngine;
using System.Collections;

public class DestroyGO : MonoBehaviour
{
    public IEnumerator SelfDestroy(float pause)
    {
        yield return new WaitForSeconds(pause);
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

	void Start ()
	{

	}
	

	void Update ()
	{
	
	}
}
