/*
 * Holds one shop item: the constructor stores id, star price, real-money price, name and type, and
 * read-only accessors return them unchanged.
 */
using UnityEngine;

public class Product {

	//fields
	private int mID;
	private int mPriceInStars;
	private float mPriceInRealMoney;
	private string mName;
	private EProductType mProductType;

	/// <summary>
	/// Arguments are stored without checks, so negative prices or a null name pass through.
	/// </summary>
	public Product(int id, int priceInStars, float priceInRealMoney, string name, EProductType productType) {

		mID = id;
		mPriceInStars = priceInStars;
		mPriceInRealMoney = priceInRealMoney;
		mName = name;
		mProductType = productType;
	}

	//accessors
	public int ID { get { return mID; } }
	public int PriceInStars { get { return mPriceInStars; } }
	public float PriceInRealMoney { get { return mPriceInRealMoney; } }
	public string Name { get { return mName; } }
	public EProductType ProductType { get { return mProductType; } }
}
