using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How many of each product the player owns, by product name. Loaded from PlayerPrefs when first
/// reached and written back by SaveInventory.
/// </summary>
public class InventoryManager
{
	private const string cInventoryKeyPrefix = "Inventory_";

	private static InventoryManager mInstance;

	private Dictionary<string, int> mInventoryProducts;

	private InventoryManager()
	{
		mInventoryProducts = new Dictionary<string, int>();
		foreach (Product product in StoreManager.Instance.Products)
		{
			mInventoryProducts[product.Name] = PlayerPrefs.GetInt(cInventoryKeyPrefix + product.Name);
		}
	}

	public static InventoryManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new InventoryManager();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Callers may change the counts directly, then call SaveInventory.
	/// </summary>
	public Dictionary<string, int> InventoryProducts { get { return mInventoryProducts; } }

	public void AddItem(Product product)
	{
		int count;
		mInventoryProducts.TryGetValue(product.Name, out count);
		mInventoryProducts[product.Name] = count + 1;
		SaveInventory();
	}

	public void SaveInventory()
	{
		foreach (KeyValuePair<string, int> item in mInventoryProducts)
		{
			PlayerPrefs.SetInt(cInventoryKeyPrefix + item.Key, item.Value);
		}
	}

	/// <summary>
	/// Fills each shop row's count and prices, the stars balance and the total count owned. Rows
	/// with no matching product are left as they are.
	/// </summary>
	public void UpdateUI(ShopData shopData)
	{
		int total = 0;
		foreach (int count in mInventoryProducts.Values)
		{
			total += count;
		}

		foreach (ShopItemData item in shopData.Items)
		{
			Product product = StoreManager.Instance.Products.Find(prod => prod.ID == item.ID);
			if (product == null)
			{
				continue;
			}
			item.CounterLabel.text = mInventoryProducts[product.Name].ToString();
			item.StarsPriceLabel.text = product.PriceInStars.ToString();
			item.RealPriceLabel.text = product.PriceInRealMoney.ToString();
		}

		shopData.StarsBalanceLabel.text = Wallet.Instance.StarsBalance.ToString();
		shopData.TotalFeaturesCounterLabel.text = total.ToString();
	}
}
