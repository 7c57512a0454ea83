using UnityEngine;
using UnityEngine.Advertisements;
using Facebook;
using System.Collections.Generic;
using System.Linq;

public class AppRoot : MonoBehaviour
{
	
	//the appRoot is a singleton
	private static AppRoot mInstance;

	private StateBase mCurrentState;

	//each state should be loaded once during the session, otherwise the flow will be very confusing.

	private readonly Dictionary<EGameState, StateBase> mStates = new  Dictionary<EGameState, StateBase> {
		{EGameState.MainMenu, new MenuState()},
		{EGameState.SelectHero, null},
		{EGameState.GameLevel, new GameLevelState()}
	};
	
	private string mUnityAdsGameID = "YOUR_UNITY_ADS_GAME_ID";
	
	void Start ()
	{
		//we need to assign a link to the instance to the singleton variable
		mInstance = this;
		// The states, SoundsManager and UnityAdsManager live on this object, so it outlives scene loads.
		DontDestroyOnLoad (gameObject);
		
		//we need to set the start state. There also is an exit state, but there is no reason to keep it anywhere;
		//My guess would be, that this state should be called when we are ending the game session. Should probably let the user to save and then quit the game
		//or return to the menu.
		SetState (EGameState.MainMenu);
		
		//load ads before user activity, so they will be available once started
		FlurryAppManager.Instance.Initialize ();
		FlurryAppManager.Instance.FetchAds ();
		GameCenterManager.Instance.Initialize ();
		
		// -1 is SleepTimeout.NeverSleep, which stops the screen from dimming during play.
		Screen.sleepTimeout = -1;
		
		//initialize facebook
		FB.Init (FbInitCallback, null, null);
		
		Advertisement.Initialize (mUnityAdsGameID, false);
	}
	
	private void FbInitCallback()
	{
		Debug.Log ("FB initialized ");
	}
	
	void Update ()
	{
		// While the game is paused with timeScale 0, the current state gets no updates. UI and
		// physics callbacks are still forwarded.
		if (Time.timeScale == 0) {
			return;
		}
		
		if (mCurrentState != null) {
			mCurrentState.Update ();
		}
		
		//Use for debug
		if (Input.GetKeyDown (KeyCode.Z)) {
			Debug.Log ("CurrentHeroName = " + PlayerPrefs.GetString (Constants.cCurrentHeroName));

		}
	}

	public void FBLogin (FacebookDelegate callback)
	{   
		FB.Login("email", callback);
	}
	
	public void OnUIAction (GameObject sender)
	{
		//We also transfer ui events to the state manager. Probably not the smartest decision, as there alrerady is a system of handling ui events
		//But hope that we could later add UI events from inside the game process, which would not otherwise be seen by our script if handled by WidgetHandler
		if (mCurrentState != null) {
			mCurrentState.OnUIAction (sender);
		}
	}
	

	public void SetState (EGameState newState)
	{
		//we always try to disactivate whatever state we used to have
		if (mCurrentState != null) {
			// The old state is deactivated first. For None, an unknown state or one with no
			// class, mCurrentState still points to the deactivated state.
			mCurrentState.Disactivate ();
		}

		if (newState == EGameState.None) {
			//there is no new State. This should be the end of the game
			return;
		}
		
		//we always check that a valid game state was called;
		if ( !mStates.ContainsKey(newState) || mStates[newState] == null ) 
		{
			return;
		}
		
		//then we assign the new state and call the activator
		mCurrentState = mStates [newState];
		// The new state is made current before its activation starts, so callbacks during
		// activation reach it.
		mCurrentState.OnActivateStarted ();
	}

	//UNITY OVERRIDES
	public void OnTriggerEnterMain(GameObject sender, GameObject hit)
	{
		if (mCurrentState != null) {
			mCurrentState.OnTriggerEnter(sender, hit);
		}
	}

	public void OnCollisionEnterMain(GameObject sender, GameObject hit)
	{
		if (mCurrentState != null) {
			mCurrentState.OnCollisionEnter(sender, hit);
		}
	}
	
	
	//APPLICATION STATE HANDLING
	
	/// <summary>
	/// Unity's application pause message. Save everything here.
	/// Unity has improper procedures to handle these cases. We have to handle state saving manually
	/// </summary>
	private void OnApplicationPause (bool isPaused)
	{	
		Debug.Log ("app is paused, isPaused = " + isPaused);
		if (isPaused) {
			SaveData ();
		} else {
			//application was resumed
			FlurryAppManager.Instance.OnAppResume  ();
		}
	}
	
	private void OnApplicationQuit ()
	{
		SaveData ();
	}
	
	private void SaveData ()
	{
		
		Debug.Log ("Saving data");
		// Saving currently consists only of notifying Flurry; both pause and quit take this path.
		FlurryAppManager.Instance.OnAppPausedOrQuit ();
		Debug.Log ("Data saved");
	}
	
	
	//Referentials
	public static AppRoot Instance {
		get {
			return mInstance;
		}
	}
	
	public StateBase CurrentState {
		get {
			return mCurrentState;
		}
	}
	
	
}
