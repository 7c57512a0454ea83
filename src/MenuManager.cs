/*
 * Static screen switcher for the menu scene. Start looks up GameObjectLinks by name and shows the
 * play menu. SetState hides the current screen's object before it activates the new one.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	private static GameObjectLinks linksManager;
	private static GameScreen mCurrentState;
	private static string mGameObjectLinksObjName = "GameObjectLinks";

	public static GameObjectLinks LinksManager {get {return linksManager;}}

	// Use this for initialization
	void Start () {
		Initialize();
	}
	
	// Update is called once per frame
	void Update () { 
	}

	public enum GameScreen
	{
		None,
		PlayMenu,
		SelectHeroMenu
	}

	void Initialize()
	{
		// Find returns only active objects, so the object named GameObjectLinks must be active at
		// Start; SetState needs this lookup to have run first.
		linksManager = GameObject.Find(mGameObjectLinksObjName).GetComponent<GameObjectLinks>();
		mCurrentState = GameScreen.None;
		SetState(GameScreen.PlayMenu);
	}
	
	public static void SetState(GameScreen newState)
	{
		// Unloading runs first, so switching to the current state again still ends with it active;
		// None shows and hides nothing.
		UnloadOldState(mCurrentState);
		switch (newState)
		{
		case GameScreen.PlayMenu:
			LinksManager.PlayMenu.SetActive(true);
			break;
		case GameScreen.SelectHeroMenu :
			LinksManager.SelectHeroMenu.SetActive(true);
			break;
		default :
			break;
		}
		mCurrentState = newState;
	}
	
	private static void UnloadOldState(GameScreen oldState)
	{
		switch (oldState)
		{
		case GameScreen.PlayMenu:
			LinksManager.PlayMenu.SetActive(false);
			break;
		case GameScreen.SelectHeroMenu:
			LinksManager.SelectHeroMenu.SetActive(false);
			break;
		default:
			break;
		}
	}
}
