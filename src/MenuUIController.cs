/*
 * Handles button presses in the main menu. OnUIAction compares the pressed object with the
 * elements in MenuUIElements and runs the matching action: scene change, quit dialog, leaderboard,
 * social logins, hero unlock and selection, the shop and the character tutorials. Hero unlock
 * flags, the current hero and tutorial choices are kept in PlayerPrefs. The private helpers read
 * them back to refresh the lock overlays, hero animations and tutorial windows.
 */
using Facebook;
using System.Collections.Generic;
using UnityEngine;

public class MenuUIController : UIControllerBase
{
    #region Fields

    protected MenuUIElements mUIElements;

	
	#endregion
	
	
	#region Ctor

	public MenuUIController(MenuUIElements uIElements)
	{
        mUIElements = uIElements;
	}

	#endregion
	
	
	#region Public methods

    /// <summary>
    /// The checks are separate ifs, not else-ifs, so every check up to an early return runs on each
    /// call. A sender that matches no element does nothing.
    /// </summary>
    public override void OnUIAction(GameObject sender)
	{
        if(mUIElements == null)
        {
            return;
        }

        //menu
        if (sender == mUIElements.LoadLevelButton)
        {
            AppRoot.Instance.SetState(EGameState.GameLevel);
        }
        if (sender == mUIElements.ExitGame)
        {            
            mUIElements.ConfirmQuitGame.ParentGO.SetActive(true);
            FlurryAppManager.Instance.ShowBottomAd();
        }
        if (sender == mUIElements.ShowRating)
        {
            GameCenterManager.Instance.ShowLeaderBoard(GameCenterManager.Instance.HighScoreRatingId);
        }
        if (sender == mUIElements.FacebookBtn)
        {
            AppRoot.Instance.FBLogin(FbLoginCallback);
        }
        if (sender == mUIElements.GooglePlayBtn)
        {
            PlayGameServices.authenticate();
        }
        if (sender == mUIElements.PlayButton)
        {
            MenuManager.SetState(MenuManager.GameScreen.SelectHeroMenu);
            this.UpdateLockedHerosUI(mUIElements.LockedHeros);
            this.UpdateSelectedHero(mUIElements.LockedHeros);
            InventoryManager.Instance.UpdateUI(mUIElements.ShopData);
        } 
        
        // A hero's buy button unlocks the hero only when the star balance covers the price; for
        // example, a balance of 100 and a price of 100 passes. The flag 1, stored under the hero's
        // name, is what UpdateLockedHerosUI later reads as unlocked.
        if (mUIElements.LockedHeros.Find((LockHeroData button) => { return button.BuyButton == sender; }) != null)
        {
            LockHeroData data = mUIElements.LockedHeros.Find((LockHeroData button) => { return button.BuyButton == sender; });

            if (Wallet.Instance.StarsBalance >= data.StarsPrice)
            {
                PlayerPrefs.SetInt(data.HeroName.ToString(), 1);
                Wallet.Instance.SpendMoney(data.StarsPrice);
                UpdateLockedHerosUI(mUIElements.LockedHeros);
            }
            
        }

        // Selecting a hero saves its name as the current hero, plays only that hero's animation
        // and may open its tutorial.
        if (mUIElements.LockedHeros.Find((LockHeroData item) => { return item.SelectButton == sender; }) != null)
        {
            LockHeroData data = mUIElements.LockedHeros.Find((LockHeroData button) => { return button.SelectButton == sender; });
            SetCharacter(data.HeroName.ToString());
            UpdateSelectedHero(mUIElements.LockedHeros);
            ShowTutorialOnSelectCharacter(data.HeroName);
        }

        //shop
        if (sender == mUIElements.ShopData.OpenShop)
        {
            mUIElements.ShopData.Parent.SetActive(true);
            InventoryManager.Instance.UpdateUI(mUIElements.ShopData);
        }
        if (sender == mUIElements.ShopData.BackButton)
        {
            CloseShop();
        }
        if (sender == mUIElements.ShopData.WatchAdItem.WatchInterstitial.gameObject)
        {
            UnityAdsManager.Instance.ShowInterstitial();
        }
        if (sender == mUIElements.ShopData.WatchAdItem.WatchVideo.gameObject)
        {
            UnityAdsManager.Instance.ShowVideo();
        }

        // A shop item's buy button is matched to a store Product by ID. If no product matches, the
        // method returns here and skips every check below.
        if (mUIElements.ShopData.Items.Find((ShopItemData item) => { return item.BuyForStars.gameObject == sender; }) != null) //buy by stars
        {
            ShopItemData itemData = mUIElements.ShopData.Items.Find((ShopItemData item) => { return item.BuyForStars.gameObject == sender; });
            Product product = StoreManager.Instance.Products.Find((Product item) => { return item.ID == itemData.ID; });
            if (product == null)
            {
                return;
            }

            if (Wallet.Instance.StarsBalance >= product.PriceInStars)
            {
                Wallet.Instance.SpendMoney(product.PriceInStars);                
                InventoryManager.Instance.AddItem(product);
            }
            // The shop is refreshed even when the balance was too low, so it shows the current
            // inventory after every buy attempt.
            InventoryManager.Instance.UpdateUI(mUIElements.ShopData);
        }        

        //quit
        if (sender == mUIElements.ConfirmQuitGame.Yes)
        {
            Application.Quit();
        }
        // Cancelling quit hides the dialog, then calls RemoveAds before FetchAds on the manager
        // whose ShowBottomAd ran when the dialog opened.
        if (sender == mUIElements.ConfirmQuitGame.No)
        {
            mUIElements.ConfirmQuitGame.ParentGO.SetActive(false);
            FlurryAppManager.Instance.RemoveAds();
            FlurryAppManager.Instance.FetchAds();
        }
        if(sender == mUIElements.GreenCharacterTutorial.Skip)
        {
            mUIElements.GreenCharacterTutorial.Parent.SetActive(false);
        }
        if (sender == mUIElements.RedCharacterTutorial.Skip)
        {
            mUIElements.RedCharacterTutorial.Parent.SetActive(false);
        }
        // If the toggle's first child is active, 0 is stored ("show next time"); otherwise 1 is
        // stored. ShowTutorialOnSelectCharacter opens the tutorial only when the stored value is
        // 0.
        if(sender == mUIElements.GreenCharacterTutorial.DoNotShowAgain)
        {
            if(sender.transform.GetChild(0).gameObject.activeSelf)
            {
                PlayerPrefs.SetInt(Constants.cShowMenuTutorialForGreen, 0);
                Debug.Log("Show next time");
            }
            else
            {
                PlayerPrefs.SetInt(Constants.cShowMenuTutorialForGreen, 1);
                Debug.Log(" Do not Show next time");
            }
        }
        if (sender == mUIElements.RedCharacterTutorial.DoNotShowAgain)
        {
            if (sender.transform.GetChild(0).gameObject.activeSelf)
            {
                PlayerPrefs.SetInt(Constants.cShowMenuTutorialForRed, 0);
                Debug.Log("Show next time");
            }
            else
            {
                PlayerPrefs.SetInt(Constants.cShowMenuTutorialForRed, 1);
                Debug.Log(" Do not Show next time");
            }
        }
	}	

	
	#endregion
	
	
	#region Private methods

    /// <summary>
    /// Compares each hero's name with the saved current-hero name, plays the animator of the one
    /// that matches and stops all the others.
    /// </summary>
    void UpdateSelectedHero(List<LockHeroData> heros)
    {
        foreach (var item in heros)
        {
            
            if (item.HeroName.ToString() == PlayerPrefs.GetString(Constants.cCurrentHeroName))
            {
                item.HeroSpriteAnimator.Play();
            }
            else
            {
                item.HeroSpriteAnimator.Stop();
            }
        }
    }
    void CloseShop()
    {
        // Sets Time.timeScale back to 1 on close, so any slowdown or pause applied while the shop
        // was open ends when it closes.
        Time.timeScale = 1.0f;
        mUIElements.ShopData.Parent.SetActive(false);
    }

	void UpdateLockedHerosUI(List<LockHeroData> herosData)
	{
        foreach (var item in herosData)
		{
			// GetInt returns 0 for a hero that was never bought, so only a stored value above 0
			// counts as unlocked.
			int isLocked = PlayerPrefs.GetInt(item.HeroName.ToString());
			
			UpdateLockHero(item, isLocked > 0);
		}
	}
	
	void UpdateLockHero(LockHeroData heroData, bool isUnlocked)
	{
        // Entries with no data or no lock overlay are skipped.
        if (heroData == null || heroData.LockParent == null)
        {
            return;
        }
        // Unlocked heroes show the select button and hide the lock overlay. Locked heroes show the
        // overlay and have their star price written to the label.
        heroData.LockParent.SetActive(!isUnlocked);
        heroData.SelectButton.SetActive(isUnlocked);
        if (!isUnlocked)
        {
            heroData.PriceLabel.text = heroData.StarsPrice.ToString();
        }

	}

    void FbLoginCallback(FBResult callbackRes)
    {
        Debug.Log("FB callback res = " + callbackRes.ToString());
        // Hides the Facebook button only if the player ended up logged in; a failed or cancelled
        // login leaves the button visible.
        if (FB.IsLoggedIn)
        {
            mUIElements.FacebookBtn.SetActive(false);
        }

    }
    /// <summary>
    /// Public so that MenuState can set a default hero. UpdateSelectedHero compares this stored
    /// name with each hero's name.
    /// </summary>
    public void SetCharacter(string input)
    {      
        Debug.Log("Setting character: " + input);
        PlayerPrefs.SetString(Constants.cCurrentHeroName, input);
    }
    void ShowTutorialOnSelectCharacter(EHeroName heroName)
    {
        string prefKey = string.Empty;
        GameObject tutorialGo;
        // Only the Green and Red heroes have a menu tutorial; any other hero returns without
        // touching either window.
        if (heroName == EHeroName.Green)
        {
            prefKey = Constants.cShowMenuTutorialForGreen;
            tutorialGo = mUIElements.GreenCharacterTutorial.Parent;
        }
        else if (heroName == EHeroName.Red)
        {
            prefKey = Constants.cShowMenuTutorialForRed;
            tutorialGo = mUIElements.RedCharacterTutorial.Parent;
        }
        else
            return;
        // A missing key reads as 0, so the tutorial keeps showing until the DoNotShowAgain toggle
        // stores 1.
        if (PlayerPrefs.GetInt(prefKey) == 0)
        {
            tutorialGo.SetActive(true);
        }
        else
            tutorialGo.SetActive(false);
    }
	#endregion
}
