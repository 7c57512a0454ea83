/*
 * Holds the menu scene's UI references, set in the Unity inspector. MenuState reads them from the
 * data object, and MenuUIController compares them with pressed objects. Private serialized fields
 * are exposed through read-only properties. Nested serializable classes group one hero slot, the
 * quit dialog and a tutorial window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuUIElements : UIElementsBase
{
	[SerializeField]
    GameObject mLoadLevelButton;
    [SerializeField]
    GameObject mExitGame;
    [SerializeField]
    GameObject mBrownHero;
    [SerializeField]
    GameObject mRedHero;
    [SerializeField]
    GameObject mGreenHero;
	[SerializeField]
	GameObject mNextBtn;
	[SerializeField]
	GameObject mShowRating;
	
	
	#region Fields
	
    /// <summary>
    /// Each entry pairs a hero with its lock overlay, buy and select buttons, price and animator.
    /// MenuUIController searches this list by button.
    /// </summary>
    public List<LockHeroData> LockedHeros;
    public GameObject GreenHero{get { return mGreenHero; }}
    public GameObject FacebookBtn;
    public GameObject GooglePlayBtn;
    public GameObject PlayButton;
    public GameObject ExitGame { get { return mExitGame; } }
    public GameObject LoadLevelButton { get { return mLoadLevelButton; } }
    public GameObject BrownHero { get { return mBrownHero; } }
    public GameObject RedHero { get { return mRedHero; } }
	public GameObject NextBtn { get { return mNextBtn; } }
    public ShopData ShopData;
    public GameObject ShowRating { get { return mShowRating; } }
    public ConfirmWindow ConfirmQuitGame;   
    public TutorialWindow GreenCharacterTutorial;
    public TutorialWindow RedCharacterTutorial;
    public GameObject MainMenuParent;
    public GameObject SelectLevelParent;
	
	#endregion
}

[Serializable]
public class LockHeroData
{
    public GameObject LockParent;
    public GameObject BuyButton;
    public tk2dTextMesh PriceLabel;
    /// <summary>
    /// The hero's name as a string is both the PlayerPrefs key for its unlock flag and the value
    /// saved as the current hero.
    /// </summary>
    public EHeroName HeroName;
    public int StarsPrice;
    public GameObject SelectedGO;
    public GameObject SelectButton;
    public tk2dSpriteAnimator HeroSpriteAnimator;
}

[Serializable]
public class ConfirmWindow
{
    public GameObject ParentGO;
    public GameObject Yes;
    public GameObject No;
}
[Serializable]
public class TutorialWindow
{
    public GameObject Parent;
    public GameObject DoNotShowAgain;
    public GameObject Skip;
}
