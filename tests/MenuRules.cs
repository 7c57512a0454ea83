/*
 * Tests the refusals and fallbacks of the menu, the shop and the ads. Each test sets saved
 * preferences or wallet stars, taps named buttons, and checks shown objects, labels, preferences
 * and the log. No constructor enters a level, so a test calls EnterLevel itself where it needs
 * one.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The rules and error paths of the menu, the shop and the ads.
/// </summary>
public class MenuRules : GameTest
{
	[Theory]
	[InlineData("Red", EHeroName.Red)]
	[InlineData("Nobody", EHeroName.Brown)]
	public void TheSavedHeroIsKeptAndAnUnknownOneBecomesBrown(string saved, EHeroName played)
	{
		// An unknown saved name is played as Brown, but the saved string itself is left unchanged.
		PlayerPrefs.SetString(Constants.cCurrentHeroName, saved);
		Restart();
		Assert.Equal(saved, PlayerPrefs.GetString(Constants.cCurrentHeroName));
		Tap("Play");
		Tap("Level");
		Assert.Equal(played, Hero.Data.HeroName);
		Assert.True(Shown(played + "Hero"));
	}

	[Fact]
	public void SignedInButtonsStayHiddenBackInTheMenu()
	{
		// After both sign-in taps, going back to the menu from a paused level must keep those two
		// buttons hidden.
		Tap("GooglePlay");
		Tap("Facebook");
		EnterLevel();
		Tap("Pause");
		Tap("PauseMenu");
		Tap("MenuYes");
		Assert.True(Shown("Play"));
		Assert.False(Shown("GooglePlay") || Shown("Facebook"));
	}

	[Fact]
	public void AHeroCostingMoreThanTheStarsStaysLocked()
	{
		// 999 stars are too few for Red, so the wallet is untouched and the saved Red flag stays
		// 0.
		Wallet.Instance.AddMoney(999);
		Tap("Play");
		Tap("BuyRed");
		Assert.Equal(999, Stars);
		Assert.True(Shown("RedLock"));
		Assert.False(Shown("SelectRed"));
		Assert.Equal(0, PlayerPrefs.GetInt("Red"));
	}

	[Fact]
	public void UntickingDoNotShowShowsTheHeroTutorialAgain()
	{
		PlayerPrefs.SetInt("Red", 1);
		Tap("Play");
		Tap("SelectRed");
		Assert.True(Shown("RedTutorial"));
		// The box toggles: one tap saves 1 and a second tap saves 0, so skipping and then
		// selecting Red again reopens the tutorial.
		Tap("RedTutorialDoNotShow");
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.cShowMenuTutorialForRed));
		Tap("RedTutorialDoNotShow");
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.cShowMenuTutorialForRed));
		Tap("RedTutorialSkip");
		Assert.False(Shown("RedTutorial"));
		Tap("SelectRed");
		Assert.True(Shown("RedTutorial"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheShopSellsNothingForTooFewStarsNorForARowWithNoProduct(bool inLevel)
	{
		if (inLevel)
		{
			EnterLevel();
		}
		Wallet.Instance.AddMoney(99);
		Tap("Shop");
		Tap("BuySpeed2x");
		Assert.Equal(99, Stars);
		Assert.Equal("0", Text("Speed2xCount"));
		Wallet.Instance.AddMoney(1);
		// Renumbering the Jump item to 99 leaves no shop item with the Jump ID, so the tap buys
		// nothing even with 100 stars. The label is expected to still read 99.
		UnityAdsManager.Instance.ShopData.Items.Find(item => item.ID == (int)EProductType.Jump).ID = 99;
		Tap("BuyJump");
		Assert.Equal(100, Stars);
		Assert.Equal(0, InventoryManager.Instance.InventoryProducts["Jump"]);
		Assert.Equal("99", Text("Stars"));
	}

	[Fact]
	public void WithNoUnityAdReadyFlurryShowsTheAdsForNoStars()
	{
		// Clears the ads library's non-public static mInitialized field by reflection so that no
		// Unity ad counts as ready, then waits one frame.
		typeof(Advertisement).GetField("mInitialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		GamePlayer.Frames(1);
		Assert.Contains("Waiting...pictureZone", Engine.GUIButtons);
		Tap("Shop");
		Assert.Equal("25", Text("InterstitialReward"));
		Assert.Equal("150", Text("VideoReward"));
		Tap("WatchVideo");
		Tap("WatchInterstitial");
		Assert.Contains("Flurry: showing ad VideoAdSpace", Log);
		Assert.Contains("Flurry: showing ad FullScreenBanner", Log);
		Assert.Equal(0, Stars);
		Assert.Equal(UnityAdsManager.NotAvailable, Text("InterstitialReward"));
		Assert.Equal(UnityAdsManager.NotAvailable, Text("VideoReward"));
		Tap("WatchVideo");
		Assert.Contains("rewardedVideoZone is not available", Log);
	}

	[Fact]
	public void APressShrinksItsButtonAndSlidingOffCancelsIt()
	{
		GameObject quit = GamePlayer.Find("Quit");
		Engine.SetTouch(ScreenPoint("Quit"), TouchPhase.Began);
		GamePlayer.Frames(1);
		// Scale is compared to three decimals. Sliding onto another button undoes the 0.9 shrink,
		// and ending the touch back on Quit does not quit.
		Assert.Equal(0.9f, quit.transform.localScale.x, 3);
		Engine.SetTouch(ScreenPoint("Facebook"), TouchPhase.Moved);
		GamePlayer.Frames(1);
		Assert.Equal(1, quit.transform.localScale.x, 3);
		Engine.SetTouch(ScreenPoint("Quit"), TouchPhase.Ended);
		GamePlayer.Wait(0.2f);
		Assert.False(Engine.QuitRequested);
	}

	[Fact]
	public void SharingLoggedOutLogsInFirst()
	{
		EnterLevel();
		// The first Share tap is expected only to log in, with nothing posted; the second tap
		// posts once.
		Tap("Share");
		Assert.True(FB.IsLoggedIn);
		Assert.Empty(FB.Posts);
		Tap("Share");
		Assert.Single(FB.Posts);
	}

	[Fact]
	public void ALowerScoreKeepsTheHighScore()
	{
		PlayerPrefs.SetInt(Constants.cHighScoreName, 1000);
		EnterLevel();
		// A full row scores 250, which is below the stored 1000, so the label and the preference
		// keep 1000 and nothing is submitted.
		FullRow();
		Assert.Equal(250, Score.CurrentScores);
		Assert.Equal("1000", Text("HighScore"));
		Assert.Equal(1000, PlayerPrefs.GetInt(Constants.cHighScoreName));
		Assert.DoesNotContain("submitted", Log);
	}
}
