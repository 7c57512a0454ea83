using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's catalogue: one product for each EProductType, its ID the type's number and its name
/// the type's name.
/// </summary>
public class StoreManager
{
	private static StoreManager mInstance;

	private List<Product> mProducts;

	private StoreManager()
	{
		mProducts = new List<Product>();
		AddProduct(EProductType.Speed2x, 100, 0.99f);
		AddProduct(EProductType.Power2x, 150, 0.99f);
		AddProduct(EProductType.Jump, 100, 0.99f);
		AddProduct(EProductType.Shield, 200, 1.99f);
		AddProduct(EProductType.Gun, 300, 2.99f);
		AddProduct(EProductType.Points2x, 250, 1.99f);
		AddProduct(EProductType.ExtraLife, 500, 2.99f);
	}

	private void AddProduct(EProductType productType, int priceInStars, float priceInRealMoney)
	{
		mProducts.Add(new Product((int)productType, priceInStars, priceInRealMoney, productType.ToString(), productType));
	}

	public static StoreManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new StoreManager();
			}
			return mInstance;
		}
	}

	public List<Product> Products { get { return mProducts; } }
}
