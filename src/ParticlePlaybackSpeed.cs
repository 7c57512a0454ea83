using UnityEngine;

public class ParticlePlaybackSpeed : MonoBehaviour 
{
    private float mPlayBackSpeed = 10;	
	void Start () 
    {
        if(particleSystem != null)
        {
            // Runs this object's particles at ten times normal speed.
            particleSystem.playbackSpeed = mPlayBackSpeed;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
