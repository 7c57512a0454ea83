/*
 * Serialized references for the in-level shop: item entries, panel, open and back buttons,
 * balance, counters and the feature countdown label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShopData
{
	public List<ShopItemData> Items;
	
	public tk2dTextMesh StarsBalanceLabel;
	public GameObject BackButton;
	public GameObject Parent;
	public GameObject OpenShop;
	
	public tk2dTextMesh TotalFeaturesCounterLabel;
	
	public WatchAdShopItemData WatchAdItem;
	
	public tk2dTextMesh TimeLeftLabel;
}
