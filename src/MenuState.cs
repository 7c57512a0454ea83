/*
 * Runs the main menu as one game state. Activation first loads the menu scene. A second step then
 * wires the scene's UI to a MenuUIController, sets which buttons show, starts the menu music and
 * picks a default hero. UI events go to the controller, and the ads manager is updated each frame
 * only while the shop panel is open.
 */
using UnityEngine;
using Facebook;

public class MenuState : StateBase
{
    #region Fields

    MenuUIElements mUIElements;

    #endregion
	
	
	#region Public methods

    public override void OnActivateStarted()
	{
        // Application.LoadLevel completes the load at the end of the frame, so the scene objects
        // are looked up later, in OnActivateEnded.
        Application.LoadLevel(Constants.cMainMenuSceneName);
    }
    public override void OnActivateEnded()
    {
        mDataGO = GameObject.Find(Constants.cDataName);
        mUIElements = mDataGO.GetComponent<MenuUIElements>();
        mUIController = new MenuUIController(mUIElements);
        CheckButtons();
        UnityAdsManager.Instance.ShopData = mUIElements.ShopData;
        mUIElements.MainMenuParent.SetActive(true);
        mUIElements.SelectLevelParent.SetActive(false);
        SoundsManager.Instance.PlayMenuBackground();
        // GetString returns an empty string for a missing key, so on a first run Brown becomes the
        // current hero.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(Constants.cCurrentHeroName)))
        {
            (mUIController as MenuUIController).SetCharacter(EHeroName.Brown.ToString());
        }
    }

    public override void Disactivate()
    {
    }

    public override void Update()
    {
        if (mUIElements != null && mUIElements.ShopData != null && mUIElements.ShopData.Parent != null && mUIElements.ShopData.Parent.activeSelf)
        {
            UnityAdsManager.Instance.Update();
        }
    }

    public override void OnUIAction(GameObject sender)
    {
        if (mUIController != null)
        {
			mUIController.OnUIAction(sender);
        }
    }
    public override void OnTriggerEnter(GameObject sender, GameObject hit)
    {
    }
    public override void OnCollisionEnter(GameObject sender, GameObject hit)
    {
    }
    void CheckButtons()
    {
        mUIElements.GooglePlayBtn.SetActive(!PlayGameServices.isSignedIn());
        if (FB.IsLoggedIn)
        {
            mUIElements.FacebookBtn.SetActive(false);
        }
    }
	
	#endregion
}
