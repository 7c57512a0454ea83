/*
 * Checks the shop's power-ups and each hero's own abilities. Most tests go through UseItem, which
 * adds exactly the item's price in stars, taps Shop, Buy and Use, and closes the item's tutorial
 * if one opens. Each test then measures the effect. That can be jump height through the Peak
 * tracker in JumpHeight, the lives text, the score, the hero's lane, or shown objects. Timed items
 * are checked again after the test waits out their time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The power-ups and what each hero may use, and the heroes' jumps.
/// </summary>
public class FeatureRules : GameTest
{
	/// <summary>
	/// Each hero's Use buttons are hidden for abilities it already has. The test matches product
	/// names by substring, so an empty string hides nothing and "Speed2x Jump" hides both products.
	/// </summary>
	[Theory]
	[InlineData("Brown", "")]
	[InlineData("Red", "Speed2x Jump")]
	[InlineData("Green", "Power2x")]
	public void UseIsHiddenForWhatTheHeroAlreadyHas(string hero, string hidden)
	{
		EnterLevel(hero);
		Tap("Shop");
		foreach (EProductType type in StoreManager.Instance.Products.ConvertAll(item => item.ProductType))
		{
			Assert.Equal(!hidden.Contains(type.ToString()), Shown("Use" + type));
		}
	}

	[Fact]
	public void UseWithNoneOwnedLeavesTheShopOpen()
	{
		EnterLevel();
		Tap("Shop");
		// Using an item that was never bought keeps the shop open and time stopped, and starts no
		// feature.
		Tap("UseShield");
		Assert.True(Shown("ShopWindow"));
		Assert.Equal(0, Time.timeScale);
		Assert.Null(Level.CurrentFeature);
	}

	[Fact]
	public void RedJumpsHigherWhenHeld()
	{
		EnterLevel("Red");
		float shortJump = JumpHeight();
		// For Red, holding Jump for 0.5 s is expected to reach 2 to 2.5 times the height of a
		// plain tap.
		Assert.InRange(JumpHeight(0.5f), shortJump * 2, shortJump * 2.5f);
	}

	[Fact]
	public void TheJumpFeatureRaisesTheLongJumpForItsTime()
	{
		EnterLevel();
		float shortJump = JumpHeight();
		UseItem(EProductType.Jump);
		Assert.InRange(JumpHeight(0.5f), shortJump * 2, shortJump * 2.5f);
		GamePlayer.Wait(30);
		// After 30 s, a held jump falls back to the tap height. A precision of 0 compares the two
		// rounded to whole units.
		Assert.Equal(shortJump, JumpHeight(0.5f), 0);
	}

	[Fact]
	public void AHitWithTheShieldOnCostsNothing()
	{
		EnterLevel();
		UseItem(EProductType.Shield);
		Assert.True(Shown("Shield"));
		HitHead();
		// The head hit takes no life: the count stays at the starting x3.
		Assert.Equal("x3", Text("Lifes"));
		GamePlayer.Wait(30);
		Assert.False(Shown("Shield"));
	}

	[Fact]
	public void TheGunTurnsWithTheHeroAndItsBulletsBreakBoxesForPoints()
	{
		EnterLevel();
		PlaceHero(4);
		// The hero stands in lane 4 and the box lands in lane 1 to its left, so the cannon is
		// expected to face left.
		FallingBox box = Box(EBoxType.Metal, 1);
		UseItem(EProductType.Gun);
		Assert.True(Shown("CannonLeft") && !Shown("CannonRight"));
		GamePlayer.Wait(4);
		// This comparison with null is true once the box has been destroyed, as with Unity
		// objects.
		Assert.True(box == null);
		// The asserted range is for a single box broken by bullets: at least 10 points but less
		// than 50.
		Assert.InRange(Score.CurrentScores, 10, 49);
		Tap("Right");
		Assert.True(Shown("CannonRight") && !Shown("CannonLeft"));
		// Turning right flips the cannon and leaves the wheel rotated.
		Assert.NotEqual(0, GamePlayer.Find("Wheel").transform.localEulerAngles.z);
		GamePlayer.Wait(30);
		Assert.False(Shown("Cannon"));
	}

	[Fact]
	public void Power2xPushesTwiceAsMany()
	{
		EnterLevel();
		PlaceHero(2);
		for (int lane = 3; lane < 7; lane++)
		{
			// Four TNT boxes fill lanes 3 to 6 right next to the hero.
			Box(EBoxType.TNT, lane);
		}
		UseItem(EProductType.Power2x);
		Tap("Right");
		GamePlayer.Wait(0.5f);
		// The hero reaching lane 3 means the step right pushed that line of boxes.
		Assert.Equal(3, HeroLane);
		GamePlayer.Wait(60);
		// A minute later, PushBoxesAmount is checked at 2.
		Assert.Equal(2, Hero.PushBoxesAmount);
	}

	[Fact]
	public void Points2xDoublesARow()
	{
		EnterLevel();
		UseItem(EProductType.Points2x);
		FullRow();
		// A full row scores 250 in Job09, and with Points2x running it scores 500.
		Assert.Equal(500, Score.CurrentScores);
	}

	[Fact]
	public void ExtraLifeAddsALifeAndLeavesARunningFeatureAsItIs()
	{
		EnterLevel();
		UseItem(EProductType.ExtraLife);
		Assert.Equal("x4", Text("Lifes"));
		Assert.True(Shown("Shop"));
		// ExtraLife has no tutorial to hold time: time keeps running and the shop button stays
		// available.
		Assert.Equal(1, Time.timeScale);
		// While Points2x's tutorial holds the game, the shop button is still there.
		Wallet.Instance.AddMoney(StoreManager.Instance.Products.Find(item => item.ProductType == EProductType.Points2x).PriceInStars);
		Tap("Shop");
		Tap("BuyPoints2x");
		Tap("UsePoints2x");
		// The second ExtraLife is used while the Points2x tutorial is still open. After it closes,
		// 500 for the row shows that Points2x is still running.
		UseItem(EProductType.ExtraLife);
		Tap("Points2xTutorialSkip");
		Assert.Equal("x5", Text("Lifes"));
		FullRow();
		Assert.Equal(500, Score.CurrentScores);
	}
}
