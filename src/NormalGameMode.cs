/*
 * Untimed mode that shows its background and the scene object named Doors when activated and hides
 * both when deactivated; Duration only reports 30 seconds.
 */
using UnityEngine;

public class NormalGameMode : IGameMode
{
	private bool mIsActivated;
	private GameModeSceneData mGameModeData;
	private GameObject Doors;
	private float mDuration = 30f;

	public NormalGameMode(GameModeSceneData gameModeData)
	{
		mGameModeData = gameModeData;
    	// Find returns only active objects, so Doors must be active when this is built; later
    	// toggles use the cached reference.
    	Doors = GameObject.Find("Doors");
	}
	
	public void Initialize()
	{
		
	}
	
	public void Update()
	{
		
	}
	
	public void Activate()
	{
		mIsActivated = true;
		mGameModeData.Background.SetActive(true);
    	Doors.SetActive(true);
	}
	
	public void Deactivate()
	{
		mIsActivated = false;
		mGameModeData.Background.SetActive(false);
    	Doors.SetActive(false);
		Debug.Log("Called deactivation in nirmal mode");
	}
	
	public float Duration { get { return mDuration; } }
	public bool IsActivated { get { return mIsActivated; } }
	public EGameMode GameMode { get { return EGameMode.Normal; } }
}
