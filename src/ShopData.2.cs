/*
 * Serializable groups of inspector references for the shop and the tutorial windows; they have no
 * behavior of their own.
 */
using UnityEngine;
using System;

[Serializable]
public class ShopItemData
{
	/// <summary>
	/// Matched against Product.ID to find the store product that a star purchase of this item buys.
	/// </summary>
	public int ID;
    public tk2dTextMesh CounterLabel;
    public tk2dTextMesh RealPriceLabel;
    public tk2dTextMesh StarsPriceLabel;
    /// <summary>
    /// The menu controller compares this item's gameObject, not the tk2dUIItem itself, with the
    /// pressed object.
    /// </summary>
    public tk2dUIItem BuyForStars;
	public tk2dUIItem Use;
    public GameObject AboutItemButton;
	public TutorialWindow TutorialWindow;
    
}
[Serializable]
public class WatchAdShopItemData
{
    public tk2dTextMesh InterstitialRewardLabel;
    public tk2dTextMesh VideoRewardLabel;
    public tk2dUIItem WatchInterstitial;
    public tk2dUIItem WatchVideo;
}
[Serializable]
public class TutorialInGameData
{
    public GameObject Parent;
    public GameObject Page1;
    public GameObject Page2;
    public GameObject Page3;
	
	public GameObject Page1Next;
    public GameObject Page2Next;
    public GameObject Page2Prev;
    public GameObject Page3Prev;

    public GameObject Skip;
    public GameObject DoNotShowAgain;
}
[Serializable]
public class WhyTheGameIsOver
{
    public GameObject Parent;
	public GameObject BlackOut;
	public GameObject Skip;
	public GameObject DoNotShowAgain;
}
