/*
 * Handles every click in the level scene. OnUIAction compares the sender against each known button
 * in turn, covering the pause and fail modals, confirmations, the shop and its items, the
 * tutorials, the failure explanation, sound and sharing. It pauses and resumes the game by setting
 * Time.timeScale, stores "do not show again" choices in PlayerPrefs, and spends stars and
 * inventory through the wallet and inventory singletons. Using a shop item ends in the product
 * callback supplied by GameLevelState. An ad counter shared by the pause and fail modals shows an
 * ad on every second opening.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Advertisements;
using Facebook.MiniJSON;

public class GameLevelUIController : UIControllerBase {
	
	protected GameLevelUIElements mUIElements;
			
	/// <summary>
	/// Counts how many times the pause and fail modals have opened; used by
	/// IncrementModalShowCounter.
	/// </summary>
	private int mCounter;
	
	/// <summary>
	/// GameLevelState.ReadyToUseProduct, called after one inventory unit has been used.
	/// </summary>
	private System.Action<Product> mReadyToUseProductDelegate;
	/// <summary>
	/// Either the pause modal or the fail modal, whichever opened a confirmation. Pressing No
	/// reactivates it.
	/// </summary>
	private GameObject mWindowBeforeConfirmationScreen;
	
	public GameLevelUIController(GameLevelUIElements uIElements, System.Action<Product> readyToUseProductDelegate)
	{
		mUIElements = uIElements;
		mReadyToUseProductDelegate = readyToUseProductDelegate;
		
		UpdateSoundButtonState();
	}
	
	private void UpdateSoundButtonState()
	{
		if(mUIElements == null)
		{
			return;	
		}
		
		// The toggle is on when the saved sound value is 0.
		mUIElements.SoundOnOffButton.GetComponent<tk2dUIToggleButton>().IsOn = PlayerPrefs.GetInt(Constants.cSoundPrefName) == 0;
	}

	/// <summary>
	/// The checks are separate ifs, not else-ifs, so each check is evaluated on every click. Shop
	/// item checks search the Items list by the matching button.
	/// </summary>
	public override void OnUIAction(GameObject sender)
	{	
		if(mUIElements == null)
		{
			return;	
		}
		
		if(sender == mUIElements.PauseBtn) 
		{
			// Pausing freezes gameplay. Resume, or the Yes button of a confirmation, sets the
			// scale back to 1.
			Time.timeScale = 0;
			mUIElements.ModalPause.Parent.SetActive(true);
			
			IncrementModalShowCounter();
		}
		
		if(sender == mUIElements.ModalPause.Resume) 
		{
			Time.timeScale = 1;
			mUIElements.ModalPause.Parent.SetActive(false);		
			
			SoundsManager.Instance.PlayGamePLayBackground();
		}
			
		if(sender == mUIElements.ModalPause.Menu) 
		{
			mUIElements.ConfirmGoToMainMenu.ParentGO.SetActive(true);
			mUIElements.ModalPause.Parent.SetActive(false);
			
			mWindowBeforeConfirmationScreen = mUIElements.ModalPause.Parent;
		}		
		
		if(sender == mUIElements.ModalPause.Restart) 
		{
			mUIElements.ConfirmRestartGame.ParentGO.SetActive(true);
			mUIElements.ModalPause.Parent.SetActive(false);
			
			mWindowBeforeConfirmationScreen = mUIElements.ModalPause.Parent;
		}		
				
		if(sender == mUIElements.ModalFail.Restart) 
		{
			mUIElements.ConfirmRestartGame.ParentGO.SetActive(true);
			mUIElements.ModalFail.Parent.SetActive(false);
			
			mWindowBeforeConfirmationScreen = mUIElements.ModalFail.Parent;
		}
		
		if(sender == mUIElements.ModalFail.Menu) 
		{
			mUIElements.ConfirmGoToMainMenu.ParentGO.SetActive(true);
			mUIElements.ModalFail.Parent.SetActive(false);
			
			mWindowBeforeConfirmationScreen = mUIElements.ModalFail.Parent;
		}
				
		if(sender == mUIElements.ModalPause.WatchAd) 
		{
			FlurryAppManager.Instance.ShowAd(FlurryAppManager.FlurryData.VideoAdSpace);
		}
			
		if(sender == mUIElements.SoundOnOffButton) 
		{			
			SoundsManager.Instance.ChangeMute();
		}
		
		if(sender == mUIElements.FbShareButton)
		{
			if(FB.IsLoggedIn)
			{
				Debug.Log("About to share...");
				ShareHighScore();
			}
			else
			{
				// When not logged in, it only starts a login. Sharing is not retried after the
				// login.
				AppRoot.Instance.FBLogin(null);
				Debug.Log("Share is not poaaible - was not logged in");
			}
		}
		
		// Buying needs a StoreManager product with the same ID and enough stars. The shop UI is
		// refreshed even when the purchase is refused.
		if(mUIElements.ShopData.Items.Find(item => item.BuyForStars.gameObject == sender) != null)
		{
			ShopItemData itemData = mUIElements.ShopData.Items.Find(item => item.BuyForStars.gameObject == sender); 
			
			Product product = StoreManager.Instance.Products.Find(item => item.ID == itemData.ID);
			
			if(product == null)
			{
				return;
			}
				
			if(Wallet.Instance.StarsBalance >= product.PriceInStars)
			{
				Wallet.Instance.SpendMoney(product.PriceInStars);				
				InventoryManager.Instance.AddItem(product);
			}
			
			InventoryManager.Instance.UpdateUI(mUIElements.ShopData);
		}
		
		if(mUIElements.ShopData.Items.Find(item => item.Use.gameObject == sender) != null)
		{
			CheckToUseFeature(mUIElements.ShopData.Items.Find(item => item.Use.gameObject == sender));
		}
		
		if(sender == mUIElements.ShopData.OpenShop) 
		{
			// The shop pauses the game while open, and BackButton or a used item resumes it.
			Time.timeScale = 0;
			
			mUIElements.ShopData.Parent.SetActive(true);	
			
			InventoryManager.Instance.UpdateUI(mUIElements.ShopData);
			
			FlurryAppManager.Instance.FetchAds();
		}
		
		if(sender == mUIElements.ShopData.BackButton) 
		{
			mUIElements.ShopData.Parent.SetActive(false);	
			
			Time.timeScale = 1;
			
			SoundsManager.Instance.PlayGamePLayBackground();
		}
		
		if(sender == mUIElements.ShopData.WatchAdItem.WatchInterstitial.gameObject)
		{
			UnityAdsManager.Instance.ShowInterstitial();
		}
		
		if(sender == mUIElements.ShopData.WatchAdItem.WatchVideo.gameObject)
		{
			UnityAdsManager.Instance.ShowVideo();
		}
		
		// CONFIRMATION 
		if(sender == mUIElements.ConfirmGoToMainMenu.Yes)
		{
			Debug.Log("000");
			FlurryAppManager.Instance.RemoveAds();
		    FlurryAppManager.Instance.FetchAds();
			// Resets the time scale before leaving, because the pause or fail screen left it at 0.
			Time.timeScale = 1;
			AppRoot.Instance.SetState(EGameState.MainMenu);
		}
		if(sender == mUIElements.ConfirmGoToMainMenu.No)
		{
            Debug.Log("111");
			mUIElements.ConfirmGoToMainMenu.ParentGO.SetActive(false);
			FlurryAppManager.Instance.RemoveAds();
		    FlurryAppManager.Instance.FetchAds();
			mWindowBeforeConfirmationScreen.SetActive(true);	
		}
		
		if(sender == mUIElements.ConfirmRestartGame.Yes)
		{
            Debug.Log("222");
			FlurryAppManager.Instance.RemoveAds();
		    FlurryAppManager.Instance.FetchAds();
			Time.timeScale = 1;
			// A restart re-enters the GameLevel state, which loads the scene again and builds a
			// new run.
			AppRoot.Instance.SetState(EGameState.GameLevel);
		}
		if(sender == mUIElements.ConfirmRestartGame.No)
		{
            Debug.Log("333");
			mUIElements.ConfirmRestartGame.ParentGO.SetActive(false);
			FlurryAppManager.Instance.RemoveAds();
		    FlurryAppManager.Instance.FetchAds();
			mWindowBeforeConfirmationScreen.SetActive(true);	
		}		
		
		// Hides the pause modal and opens tutorial page 1. Time stays paused until the tutorial's
		// Skip is pressed.
		if(sender == mUIElements.ModalPause.Info) 
		{
			mUIElements.ModalPause.Parent.SetActive(false);
			
			SetTutorialPage(mUIElements.TutorialInGameData.Page1);
			Debug.Log("HEre");
		}
		
		if(sender == mUIElements.TutorialInGameData.Skip) 
		{
			Time.timeScale = 1;
			
			mUIElements.TutorialInGameData.Parent.SetActive(false);			
		}
		
		if(sender == mUIElements.TutorialInGameData.DoNotShowAgain) 
		{
			// The choice is read from whether the toggle's first child object is active at the
			// time of the click.
			if(mUIElements.TutorialInGameData.DoNotShowAgain.transform.GetChild(0).gameObject.activeSelf) // Do Not Show again
			{
				PlayerPrefs.SetInt(Constants.cShowGameLevelTutorial, 0);
				Debug.Log("Show next time");
			}
			else // Show next time
			{
				PlayerPrefs.SetInt(Constants.cShowGameLevelTutorial, 1);
				Debug.Log(" Do not Show next time");
			}
		}
		
		if(sender == mUIElements.TutorialInGameData.Page1Next) 
		{
			SetTutorialPage(mUIElements.TutorialInGameData.Page2);
		}
		
		if(sender == mUIElements.TutorialInGameData.Page2Next) 
		{
			SetTutorialPage(mUIElements.TutorialInGameData.Page3);
		}	
		
		if(sender == mUIElements.TutorialInGameData.Page2Prev) 
		{
			SetTutorialPage(mUIElements.TutorialInGameData.Page1);
		}
		
		if(sender == mUIElements.TutorialInGameData.Page3Prev) 
		{
			SetTutorialPage(mUIElements.TutorialInGameData.Page2);
		}
				
		if(mUIElements.ShopData.Items.Find(item => item.TutorialWindow.Skip == sender) != null)
		{
			mUIElements.ShopData.Items.Find(item => item.TutorialWindow.Skip == sender).TutorialWindow.Parent.SetActive(false);
			
			Time.timeScale = 1;
		}
		
		if(mUIElements.ShopData.Items.Find(item => item.TutorialWindow.DoNotShowAgain == sender) != null)
		{
			ShopItemData sid =  mUIElements.ShopData.Items.Find(item => item.TutorialWindow.DoNotShowAgain == sender);
			
			if(sid.TutorialWindow.DoNotShowAgain.transform.GetChild(0).gameObject.activeSelf) // Do Not Show again
			{
				// The per-item key is the constant followed by the item ID; for item 3 it ends in
				// "3". CheckToUseFeature reads the same key.
				PlayerPrefs.SetInt(Constants.cStoreProdShowTutorialItemId + sid.ID.ToString(), 0);
				Debug.Log("Show next time");
			}
			else // Show next time
			{
				PlayerPrefs.SetInt(Constants.cStoreProdShowTutorialItemId + sid.ID.ToString(), 1);
				Debug.Log(" Do not Show next time");
			}
		}
		
		if(sender == mUIElements.WhyTheGameIsOver.Skip) 
		{
			mUIElements.WhyTheGameIsOver.Parent.SetActive(false);
			
			// Closing the failure explanation continues to the normal fail modal.
			ShowFailModalScreen();
		}
		
		if(sender == mUIElements.WhyTheGameIsOver.DoNotShowAgain) 
		{
			if(mUIElements.WhyTheGameIsOver.DoNotShowAgain.transform.GetChild(0).gameObject.activeSelf) // Do Not Show again
			{
				PlayerPrefs.SetInt(Constants.cShowWhyTheGameIsOver, 0);
				Debug.Log("Show WhyTheGameIsOver next time");
			}
			else // Show next time
			{
				PlayerPrefs.SetInt(Constants.cShowWhyTheGameIsOver, 1);
				Debug.Log(" Do WhyTheGameIsOver not Show next time");
			}
		}
	}
	
	/// <summary>
	/// Fills the fail modal with the current score and high score, then pays stars. The stars are
	/// the score times cStarsRemunerationPercentage, cast to int, which truncates toward zero for a
	/// positive score. Opening this modal also counts toward the shared ad counter and gives
	/// UnityAdsManager a chance to show a video.
	/// </summary>
	public void ShowFailModalScreen()
	{		
		mUIElements.ModalFail.Parent.SetActive(true);
		
		mUIElements.ModalFail.ScoreLabelLevelFailed.text = mUIElements.ScoresComponent.CurrentScores.ToString();
		mUIElements.ModalFail.HighScoreLabelLevelFailed.text = mUIElements.ScoresComponent.HighScore.ToString();
		
		int starsWon= (int)(Constants.cStarsRemunerationPercentage * mUIElements.ScoresComponent.CurrentScores);
		mUIElements.ModalFail.EarnedStarsLabel.text = starsWon.ToString();
		
		Wallet.Instance.AddMoney(starsWon);
		
		IncrementModalShowCounter();

		UnityAdsManager.Instance.CheckToShowVideoOnLevelFail();
	}
	
	/// <summary>
	/// Opens the tutorial and activates only the page equal to sender, hiding the other two.
	/// </summary>
	private void SetTutorialPage(GameObject sender)
	{
		mUIElements.TutorialInGameData.Parent.SetActive(true);
		
		mUIElements.TutorialInGameData.Page1.SetActive(mUIElements.TutorialInGameData.Page1 == sender);
		mUIElements.TutorialInGameData.Page2.SetActive(mUIElements.TutorialInGameData.Page2 == sender);
		mUIElements.TutorialInGameData.Page3.SetActive(mUIElements.TutorialInGameData.Page3 == sender);		
	}
	
	/// <summary>
	/// Uses one unit of the clicked item. It needs a matching StoreManager product and a stored
	/// count above 0 under the product's name. A return before that point leaves the shop open and
	/// time paused. On success it decrements the count, refreshes the UI, saves the inventory,
	/// closes the shop and invokes the product callback.
	/// </summary>
	private void CheckToUseFeature(ShopItemData item)
	{
		Product product = StoreManager.Instance.Products.Find(prod => prod.ID == item.ID);
		if(product == null)
			return;
		
		if(!InventoryManager.Instance.InventoryProducts.ContainsKey(product.Name))
		{
			return;
		}
		
		if(InventoryManager.Instance.InventoryProducts[product.Name] > 0) {			
			
			InventoryManager.Instance.InventoryProducts[product.Name]--;
			InventoryManager.Instance.UpdateUI(mUIElements.ShopData);
			InventoryManager.Instance.SaveInventory();
		}
		else {
			return;			
		}
		
		mUIElements.ShopData.Parent.SetActive(false);
		mReadyToUseProductDelegate.Invoke(product);
		
		if(item.TutorialWindow.Parent != null)
		{
			// A saved value of 0, which is also the value of a key that was never set, shows the
			// item tutorial. Time then stays paused until its Skip is pressed.
			if(PlayerPrefs.GetInt(Constants.cStoreProdShowTutorialItemId + item.ID.ToString()) == 0)
			{
				// Show tutorial
				item.TutorialWindow.Parent.SetActive(true);
			}
			else
			{
				// Do not show tutorial
				Time.timeScale = 1;
			}
		}
		else
		{
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// Shows an ad on every even count, so for example the 2nd and 4th modal openings try to show
	/// one. When the ad is not ready, that turn is skipped.
	/// </summary>
	public void IncrementModalShowCounter()
	{
		mCounter++;
		
		if(mCounter % 2 == 0)
		{
			Debug.Log("Showing ad!");
			if (Advertisement.isReady(null))
			{
				Advertisement.Show(null, null);	
			}
			else
			{
				Debug.Log("UNITY AD IS NOT READY");
			}
		}
	}
	
	// FACEBOOK
	private void ShareHighScore()
    {
		string toId = string.Empty;
        string link = "https://play.google.com/store/apps/details?id=com.example.worldofboxes";
        string linkName = "World Of Boxes";
        string linkCaption = "A new game by a growing mobile developer";
        string linkDescription = "This is a fun game about moving boxes! Several game modes, heroes and more!!!";
        string picture = "https://images.example/fbpostimage.png";
        string mediaSource = string.Empty;
        string actionName = string.Empty;
        string actionLink = string.Empty;
        string reference = string.Empty;
        Dictionary<string, string[]> properties = null;
		
		FB.Feed(toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference, properties, ResCallback);
    }

    private void ResCallback(FBResult result)
    {
        Debug.LogWarning("FBResult = " + result.ToString());
        Debug.LogWarning("FBResult text = " + result.Text);
        Debug.LogWarning("FBResult error = " + result.Error);
    }
}
