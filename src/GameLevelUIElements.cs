/*
 * Holds the scene's UI references for the level, found as a component on the data object and read
 * by GameLevelState and GameLevelUIController. Private serialized fields are exposed through
 * read-only properties, and the other references are public fields.
 */
using UnityEngine;

public class GameLevelUIElements : UIElementsBase {
	
	[SerializeField]
	private ModalPause mModalPause;
	[SerializeField]
	private ModalFail mModalFail;
	[SerializeField]
	private ModalWin mModalWin;
	
	[SerializeField]
	private GameObject mPauseBtn;
	
	[SerializeField]
	private Scores mScoresComponent;
	
	[SerializeField]
	private tk2dTextMesh mLifesCounter;
	
	public tk2dTextMesh Timer;
	
	public GameObject LightingClouds;
	public GameObject LightingSourcePoint;
	public GameObject Lighting;
	public GameObject Stone;
	
	/// <summary>
	/// One set of scene objects for each game mode.
	/// </summary>
	public GameModeSceneData MetalAgeData;
	public GameModeSceneData MeteorRainData;
	public GameModeSceneData StormData;
	public GameModeSceneData BaseGameModeData;
	
	public GameObject SoundOnOffButton;
	public GameObject FbShareButton;
	
	/// <summary>
	/// Also handed to InventoryManager and UnityAdsManager when the level activates.
	/// </summary>
	public ShopData ShopData;
	
	/// <summary>
	/// Both confirmations restore the modal that opened them when No is pressed.
	/// </summary>
	public ConfirmWindow ConfirmRestartGame;
	public ConfirmWindow ConfirmGoToMainMenu;
	
	public GameObject Roof;
	
	public TutorialInGameData TutorialInGameData;
	
    public WhyTheGameIsOver WhyTheGameIsOver;	
	
    public GameObject PauseBtn{ get { return mPauseBtn; } }
    public ModalPause ModalPause { get { return mModalPause; } }
	public ModalWin ModalWin { get { return mModalWin; } }
	public ModalFail ModalFail { get { return mModalFail; } }
    public Scores ScoresComponent { get { return mScoresComponent; } }
    public tk2dTextMesh LifesCounter { get { return mLifesCounter; } }
	
}
