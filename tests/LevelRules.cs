/*
 * Tests the level's rules by placing the hero and boxes on lanes, letting game time pass, and then
 * checking positions, lives, score and spawned objects. Every test starts inside a level, and the
 * edge cases show that the lanes run from 0 to 9.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of rows, moves, jumps, hits and special boxes.
/// </summary>
public class LevelRules : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test enters a fresh level.
	/// </summary>
	public LevelRules()
	{
		EnterLevel();
	}

	[Fact]
	public void ARowOfNineStays()
	{
		// Nine boxes leave one of the ten lanes empty, so nothing is cleared and no score is
		// given.
		FullRow(9);
		GamePlayer.Wait(1);
		Assert.Equal(9, Generator.GeneratedBoxes.Count);
		Assert.Equal(0, Score.CurrentScores);
	}

	[Theory]
	[InlineData(EBoxType.TNT)]
	[InlineData(EBoxType.Metal)]
	public void APushPastThePushAmountIsRefusedAndAMetalBoxCountsTwice(EBoxType first)
	{
		// The pushed load is three either way: three TNT boxes, or a metal box that counts as two
		// plus one TNT. Both pushes are refused, so the hero and the first box keep their lanes.
		PlaceHero(4);
		FallingBox box = Box(first, 5);
		Box(EBoxType.TNT, 6);
		if (first == EBoxType.TNT)
		{
			Box(EBoxType.TNT, 7);
		}
		GamePlayer.Wait(0.2f);
		Tap("Right");
		GamePlayer.Wait(0.5f);
		Assert.Equal(Lane(4), HeroGO.transform.position.x);
		Assert.Equal(Lane(5), box.transform.position.x);
	}

	[Theory]
	[InlineData(9, 8, "Right")]
	[InlineData(0, 1, "Left")]
	public void NoMoveNorPushPastTheEdge(int edge, int inner, string button)
	{
		PlaceHero(edge);
		Tap(button);
		GamePlayer.Wait(0.5f);
		Assert.Equal(Lane(edge), HeroGO.transform.position.x);
		PlaceHero(inner);
		FallingBox box = Box(EBoxType.TNT, edge);
		GamePlayer.Wait(0.2f);
		Tap(button);
		GamePlayer.Wait(0.5f);
		Assert.Equal(Lane(inner), HeroGO.transform.position.x);
		Assert.Equal(Lane(edge), box.transform.position.x);
	}

	[Fact]
	public void AHitDuringTheBlinkCostsNothing()
	{
		PlaceHero(4);
		HitHead();
		GamePlayer.Wait(0.8f);
		HitHead();
		// Splitting on "highestBox" gives three parts, so two hits were logged, yet lives fall
		// only once, from x3 to x2.
		Assert.Equal(3, Log.Split("highestBox").Length);
		Assert.Equal("x2", Text("Lifes"));
	}

	[Fact]
	public void TntBlastNearTheHeroCostsALife()
	{
		PlaceHero(4);
		Box(EBoxType.TNT, 5);
		GamePlayer.Wait(0.2f);
		// Dropping a metal box onto the TNT sets off the blast, and the hero one lane away loses a
		// life.
		Box(EBoxType.Metal, 5, -300);
		GamePlayer.Wait(1);
		Assert.Empty(Generator.GeneratedBoxes);
		Assert.Equal("x2", Text("Lifes"));
	}

	[Fact]
	public void AQuestionBoxFarFromTheHeroDropsNoBonus()
	{
		PlaceHero(0);
		FallingBox question = Box(EBoxType.PaperWithQuestion, 5);
		GamePlayer.Wait(0.2f);
		Box(EBoxType.Metal, 5, -300);
		GamePlayer.Wait(1);
		// A destroyed Unity object compares equal to null, so this checks that the question box is
		// gone.
		Assert.True(question == null);
		Assert.DoesNotContain(Engine.Objects, go => go.name.StartsWith("Bonus"));
	}

	[Fact]
	public void PaperCrumblesWhenABoxLandsOnIt()
	{
		PlaceHero(0);
		FallingBox metal = Box(EBoxType.Metal, 5);
		GamePlayer.Wait(0.2f);
		FallingBox paper = Box(EBoxType.Paper, 5, -300);
		GamePlayer.Wait(1);
		Assert.True(paper != null);
		// Paper that lands on metal survives. Only a box landing on the paper crumbles it, which
		// leaves the metal below and one dust effect.
		Box(EBoxType.Metal, 5, -150);
		GamePlayer.Wait(1);
		Assert.True(paper == null);
		Assert.True(metal != null);
		Assert.Equal(1, Count("PaperDust(Clone)"));
	}

	[Theory]
	[InlineData(EBonusType.ExtraLife, "x4", 0, 0)]
	[InlineData(EBonusType.ScoresPlus100, "x3", 100, 0)]
	[InlineData(EBonusType.ScoresPlus200, "x3", 200, 0)]
	[InlineData(EBonusType.ScoresPlus500, "x3", 500, 0)]
	[InlineData(EBonusType.StarsPlus250, "x3", 0, 250)]
	public void ABonusTouchedGivesItsReward(EBonusType type, string lives, int score, int stars)
	{
		// Takes the question-box bonus prefab of the tested type and drops it 40 units above the
		// hero. Starting from x3, only ExtraLife changes the lives shown.
		GameObject prefab = GamePlayConfigData.Instance.GameBonuses.QuestionBoxBonuses.Find(go => go.GetComponent<BonusType>().BonusTypeParameter == type);
		GameObject bonus = (GameObject)Object.Instantiate(prefab);
		bonus.transform.position = HeroGO.transform.position + new Vector3(0, 40, 0);
		GamePlayer.Wait(0.1f);
		Assert.True(bonus == null);
		Assert.Equal(lives, Text("Lifes"));
		Assert.Equal(score, Score.CurrentScores);
		Assert.Equal(stars, Stars);
	}
}
