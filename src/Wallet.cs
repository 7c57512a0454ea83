using UnityEngine;

/// <summary>
/// The player's stars, kept in PlayerPrefs.
/// </summary>
public class Wallet
{
	private const string cStarsBalanceKey = "StarsBalance";

	private static Wallet mInstance;

	public static Wallet Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new Wallet();
			}
			return mInstance;
		}
	}

	public int StarsBalance
	{
		get { return PlayerPrefs.GetInt(cStarsBalanceKey); }
	}

	public void AddMoney(int amount)
	{
		PlayerPrefs.SetInt(cStarsBalanceKey, StarsBalance + amount);
	}

	/// <summary>
	/// Returns false, spending nothing, when the balance is short.
	/// </summary>
	public bool SpendMoney(int amount)
	{
		if (StarsBalance < amount)
		{
			return false;
		}
		PlayerPrefs.SetInt(cStarsBalanceKey, StarsBalance - amount);
		return true;
	}
}
