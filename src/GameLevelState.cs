/*
 * Runs one play session of the level scene. Activation loads the scene, then builds a level
 * generator and a character from saved preferences and config, and wires their failure and score
 * callbacks back into this state. Each frame it advances the generator, the character and any
 * active power-up, and switches the shop button and the countdown label to match. Collisions,
 * triggers and UI clicks are passed on to the character, the generator and the UI controller. A
 * single failure pauses time and shows the failure screens.
 */
using UnityEngine;

public class GameLevelState : StateBase {
    
	/// <summary>
	/// Built before the character because the character's constructor takes it. It is given the
	/// character afterwards through SetCharacter.
	/// </summary>
	private LevelGenerator mLevelGenerator;
	private CharactersData mCharactersData;
	private Character mCharacter;
	private GameLevelUIElements mUIElements;
	/// <summary>
	/// The score at which a random game mode was last chosen. It is reset to 0 on each activation.
	/// </summary>
	private int mLastScore;
	/// <summary>
	/// The running power-up. It is null when none is active, and Update clears it once IsFinished
	/// is true.
	/// </summary>
	private IGameFeature mCurrentFeature;
	/// <summary>
	/// Makes LevelFailed run once per activation, even if the generator and the character both
	/// report a failure.
	/// </summary>
	private bool mLevelFailCalled;
	/// <summary>
	/// The score gain needed before another random mode is picked; see CheckForSettingRandomMode.
	/// </summary>
	private int mScoreInterval = 4000;
		
	public override void OnActivateStarted ()
	{
		// Only starts the scene load. Lookups of scene objects wait for OnActivateEnded, which
		// needs the loaded scene's data object to exist.
		Application.LoadLevel(Constants.cGameLevelSceneName);
	}
	
	public override void OnActivateEnded ()
	{
		mDataGO = GameObject.Find(Constants.cDataName);	
		mUIElements = mDataGO.GetComponent<GameLevelUIElements>();
		
		// The controller gets ReadyToUseProduct as its callback, so buying and using an item in
		// the shop ends up starting a feature here.
		mUIController = new GameLevelUIController(mUIElements, ReadyToUseProduct);
		
		if(mDataGO != null) {
			mCharactersData = mDataGO.GetComponent<CharactersData>();
			// The hero name comes from PlayerPrefs; GetCurrentCharactername falls back to Brown.
			CharacterData charData = mCharactersData.GetCharacter(GetCurrentCharactername());
			
			// Only the first entry of LevelsData is used. LevelFailed is handed in so that the
			// generator can end the run.
			mLevelGenerator = new LevelGenerator(GamePlayConfigData.Instance.LevelsData[0], mUIElements.ScoresComponent, GamePlayConfigData.Instance.GameBonuses, mUIElements, LevelFailed);
			mLevelGenerator.Initialize();
			
			if(mCharactersData != null) {
				mCharacter = new Character(charData,
				                            GamePlayConfigData.Instance.LevelsData[0].XPositions,
				                            mLevelGenerator,
				                            mUIElements.LifesCounter,
				                            LevelFailed,
				                            mUIElements.ScoresComponent,
				                            mLevelGenerator.UpdateBoxesPositions);
				mCharacter.Initialize();
			}
			
				mLevelGenerator.SetCharacter(mCharacter);
		
				mLastScore = 0;
				// Scores reports each new score to CheckForSettingRandomMode, which switches modes
				// at intervals.
				mUIElements.ScoresComponent.SetGameModeDelegate(CheckForSettingRandomMode);
				
				InventoryManager.Instance.UpdateUI(mUIElements.ShopData);
				UnityAdsManager.Instance.ShopData = mUIElements.ShopData;
		}
			
		ShowTutorialOnLevelStart();
		
		UpdateStoreItemsUseButtons();
		
		SoundsManager.Instance.PlayGamePLayBackground();
		// Shows the toggle as on when the saved flag is 1, matching the check in LevelFailed that
		// skips the explanation panel.
		mUIElements.WhyTheGameIsOver.DoNotShowAgain.GetComponent<tk2dUIToggleButton>().IsOn = PlayerPrefs.GetInt(Constants.cShowWhyTheGameIsOver) == 1;
		// Re-arms the single-failure guard for the new run.
		mLevelFailCalled = false;
	}
	
	/// <summary>
	/// Enables every shop Use button and then hides the ones that do not apply to the current hero.
	/// Red loses items 1 and 3, Green loses item 2, and Brown keeps all of them.
	/// </summary>
	private void UpdateStoreItemsUseButtons()
	{
		foreach (ShopItemData item in mUIElements.ShopData.Items) 
		{
			item.Use.gameObject.SetActive(true);
		}
		
		if(PlayerPrefs.GetString(Constants.cCurrentHeroName) == EHeroName.Red.ToString())
		{
			if(mUIElements.ShopData.Items.Find(item => item.ID == 1) != null)
			{ 
				mUIElements.ShopData.Items.Find(item => item.ID == 1).Use.gameObject.SetActive(false);
			}
			
			if(mUIElements.ShopData.Items.Find(item => item.ID == 3) != null)
			{ 
				mUIElements.ShopData.Items.Find(item => item.ID == 3).Use.gameObject.SetActive(false);
			}
		}
		
		if(PlayerPrefs.GetString(Constants.cCurrentHeroName) == EHeroName.Green.ToString())
		{
			if(mUIElements.ShopData.Items.Find(item => item.ID == 2) != null)
			{ 
				mUIElements.ShopData.Items.Find(item => item.ID == 2).Use.gameObject.SetActive(false);
			}
		}
	}
	
	private void ShowTutorialOnLevelStart()
	{
		// A saved value of 0 means the tutorial is shown. Keys that were never set read as 0, so
		// the tutorial shows on the first run.
		bool showTutorial = PlayerPrefs.GetInt(Constants.cShowGameLevelTutorial) == 0;
		
		if(showTutorial) {
			// Freezes gameplay while page 1 is open. The tutorial's Skip button in the controller
			// sets the time scale back to 1.
			Time.timeScale = 0;		
			
			mUIElements.TutorialInGameData.Parent.SetActive(true);
			mUIElements.TutorialInGameData.Page1.SetActive(true);
		}
		else {
			mUIElements.TutorialInGameData.Parent.SetActive(false);
		}
		
		mUIElements.TutorialInGameData.DoNotShowAgain.GetComponent<tk2dUIToggleButton>().IsOn = !showTutorial;		
	}
	
	/// <summary>
	/// Called by the UI controller after one unit of the product has been taken from the inventory.
	/// Every case except ExtraLife replaces mCurrentFeature with a new feature and starts it.
	/// ExtraLife only adds a life and returns, so no timer is shown for it.
	/// </summary>
	private void ReadyToUseProduct(Product product)
	{
		if(product == null)
		{
			return;
		}

		switch(product.ProductType)
		{
			case EProductType.Gun:
				mCurrentFeature = new Cannon(mCharacter.Data.CannonData, 30f, mCharacter);
				break;
			
			case EProductType.Jump:
				mCurrentFeature = new JumpIncrease(mCharacter, 30f);
				break;
			
			case EProductType.Points2x:
				mCurrentFeature = new PointsIncrease(mUIElements.ScoresComponent, 120f);
				break;
			
			case EProductType.Power2x:
				mCurrentFeature = new PowerIncrease(mCharacter, 60f);
				break;
			
			case EProductType.Shield:
				mCurrentFeature = new Shield(mCharacter.Data.Shield, 30f);
				break;
			
			case EProductType.Speed2x:
				mCurrentFeature = new SpeedIncrease(mCharacter, 30f);
				break;
			
			case EProductType.ExtraLife:
				mCharacter.AddLife();
				return;
			
			// Unknown product types return before Start, and the current feature is left
			// unchanged.
			default:
				return;			
		}
		
		if(mCurrentFeature != null)
		{
			mCurrentFeature.Start();
		}
	}
	
	private void Clicked()
	{
		
	}
	
	/// <summary>
	/// Shuts down the generator and the character so they stop before the next state takes over.
	/// </summary>
	public override void Disactivate ()
	{
		if(mLevelGenerator != null) {
			mLevelGenerator.Deinitialize();
		}
		
		if(mCharacter != null) {
			mCharacter.Deinitialize();
		}
	}
	
	/// <summary>
	/// The order matters here. The generator, the character and the feature update first, and then
	/// the shop UI reflects whether a feature is still running.
	/// </summary>
	public override void Update () {
		base.Update();
		
		if (mLevelGenerator != null) {
			mLevelGenerator.Update();
		}
		
		if(mCharacter != null) {
			mCharacter.Update();
		}
		
		if(mCurrentFeature != null)
		{
			mCurrentFeature.Update();
		}
		
		if(Input.GetKeyDown(KeyCode.Q)) {
			Wallet.Instance.AddMoney(1000);
		}
		
		// With no feature active, the shop can be opened and the countdown is hidden.
		if(mCurrentFeature == null)
		{
			if(mUIElements != null && mUIElements.ShopData != null)
			{
				mUIElements.ShopData.OpenShop.SetActive(true);
				mUIElements.ShopData.TimeLeftLabel.gameObject.SetActive(false);
			}
		}
		else
		{
			if(mUIElements != null)
			{
				mUIElements.ShopData.OpenShop.SetActive(false);
				
				mUIElements.ShopData.TimeLeftLabel.gameObject.SetActive(true);
				// Shows the remaining time rounded to whole seconds, for example 12.6 is shown as
				// "13s".
				mUIElements.ShopData.TimeLeftLabel.text = string.Format("{0:0}s", mCurrentFeature.GetLeftTime());
				
				if(mCurrentFeature.IsFinished)
				{
					// Clearing the reference here makes the next frame bring back the OpenShop
					// button.
					mCurrentFeature = null;
				}
			}
		}
		
		
		// Ad manager updates run only while the shop panel is visible.
		if(mUIElements != null && mUIElements.ShopData != null && mUIElements.ShopData.Parent.activeSelf)
		{
			UnityAdsManager.Instance.Update();
		}
	}	
			
	/// <summary>
	/// Picks a new random mode only when the score rises by more than mScoreInterval. For example,
	/// starting from 0, a score of 4000 does nothing and 4001 triggers a switch. The next switch
	/// then needs more than 8001.
	/// </summary>
	private void CheckForSettingRandomMode(int currentScore)
	{
		if(currentScore > mLastScore + mScoreInterval)
		{
			mLastScore = currentScore;
			mLevelGenerator.SetRandomGameMode();
		}
	}
	
	public override void OnUIAction(GameObject sender)
	{
		if(mUIController != null)
		{
			((GameLevelUIController)mUIController).OnUIAction(sender);
		}			
	}
	
	/// <summary>
	/// Triggers go only to the character, while collisions in OnCollisionEnter go to both the
	/// character and the generator.
	/// </summary>
	public override void OnTriggerEnter(GameObject sender, GameObject hit)
	{
		if(mCharacter != null) {
			mCharacter.OnTriggerEnter(sender, hit);
		}
	}
	
	public override void OnCollisionEnter(GameObject sender, GameObject hit)
	{
		if(mCharacter != null) {
			mCharacter.OnCollisionEnter(sender, hit);
		}
		
		if(mLevelGenerator != null) {
			mLevelGenerator.OnCollisionEnter(sender, hit);
		}		
	}
	
	private void UpdatePauseModalSoundButton()
	{
		tk2dUIToggleButton soundToggleButton = mUIElements.SoundOnOffButton.GetComponent<tk2dUIToggleButton>();
		
		soundToggleButton.IsOn = SoundsManager.Instance.SoundEnabled;
		
		Debug.Log("SoundsManager.Instance.SoundEnabled = " + SoundsManager.Instance.SoundEnabled);
	}
	
	/// <summary>
	/// Passed as the failure callback to both the generator and the character. It pauses time,
	/// switches to menu music and stops AppRoot's coroutines.
	/// </summary>
	private void LevelFailed(EGameFailReasonType reasonType)
	{
		if(mLevelFailCalled)
		{
			return;
		}
		
		Time.timeScale = 0;
		
		SoundsManager.Instance.PlayMenuBackground();
		
		AppRoot.Instance.StopAllCoroutines();	
		
		// A saved flag of 1, or a HighBox failure, goes straight to the fail modal. Otherwise the
		// explanation panel opens first, and its Skip button opens the fail modal.
		if(PlayerPrefs.GetInt(Constants.cShowWhyTheGameIsOver) == 1 || reasonType == EGameFailReasonType.HighBox)
		{
			((GameLevelUIController)mUIController).ShowFailModalScreen();
		}
		else
		{
			mUIElements.WhyTheGameIsOver.Parent.SetActive(true);
		}
		
		// Set last, so a second report during this run returns at the guard.
		mLevelFailCalled = true;
	}
		
	/// <summary>
	/// Matches the saved string exactly against the enum names. An empty or unknown value logs a
	/// message and gives Brown.
	/// </summary>
	private EHeroName GetCurrentCharactername()
	{
		string heroName = PlayerPrefs.GetString(Constants.cCurrentHeroName);
		
		if(heroName.Equals(EHeroName.Brown.ToString())) {
			return EHeroName.Brown;
		}
		if(heroName.Equals(EHeroName.Green.ToString())) {
			return EHeroName.Green;
		}
		if(heroName.Equals(EHeroName.Red.ToString())) {
			return EHeroName.Red;
		}
		Debug.Log("Not found cCurrentHeroName in PlayerPrefs - loading Brown Hero");
		
		return EHeroName.Brown;				
	}
	
    public Character Character { get { return mCharacter; } }
    public IGameFeature CurrentFeature { get { return mCurrentFeature; } }
}
