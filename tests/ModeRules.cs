/*
 * Tests the hazard modes by pressing number keys inside a level, which the constructor enters for
 * every test. The checks cover backgrounds, box types, spawned hazards, and the hero's animation
 * and lane.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The hazard modes, switched by keys 1 to 4.
/// </summary>
public class ModeRules : GameTest
{
	public ModeRules()
	{
		EnterLevel();
	}

	[Fact]
	public void MetalCenturyTurnsRestingBoxesMetalUntilNormalReturns()
	{
		PlaceHero(0);
		FallingBox resting = Box(EBoxType.TNT, 3);
		GamePlayer.Wait(0.2f);
		FallingBox falling = Box(EBoxType.Paper, 6, 300);
		// The sprite is read before the switch, so the same component shows the metal sprite and
		// then TNT again after key 1. The box that is still falling keeps its paper type.
		tk2dSprite sprite = resting.GetComponent<tk2dSprite>();
		Key(KeyCode.Alpha4);
		Assert.True(Shown("MetalBackground") && Shown("MetalName"));
		Assert.Equal(EBoxType.Metal, resting.GetComponent<BoxType>().BoxTypeParameter);
		Assert.Equal("86", sprite.Collection.spriteNames[sprite.spriteId]);
		Assert.Equal(EBoxType.Paper, falling.GetComponent<BoxType>().BoxTypeParameter);
		Key(KeyCode.Alpha1);
		Assert.True(Shown("NormalBackground"));
		Assert.False(Shown("MetalBackground"));
		Assert.Equal(EBoxType.TNT, resting.GetComponent<BoxType>().BoxTypeParameter);
		Assert.Equal("TNT", sprite.Collection.spriteNames[sprite.spriteId]);
	}

	[Fact]
	public void AStoneOnTheHeadStunsFor3s()
	{
		Key(KeyCode.Alpha2);
		Assert.True(Shown("MeteorRainBackground"));
		// The expected height scale is 1024 / 640 * 1.2, about 1.92, compared to three decimals.
		Assert.Equal(1024f / 640 * 1.2f, GamePlayer.Find("MeteorRainBackground").GetComponent<tk2dSprite>().scale.y, 3);
		GamePlayer.Frames(1);
		GameObject stone = GamePlayer.Find("Stone(Clone)");
		int lane = LevelData.XPositions.IndexOf(stone.transform.position.x);
		// The escape direction is Right except on lane 9, the right edge.
		string away = lane < 9 ? "Right" : "Left";
		PlaceHero(lane);
		GamePlayer.Wait(3);
		Assert.True(stone == null);
		Assert.Equal("Brown_Shock_Star", Clip(HeroGO));
		// The stone stuns without costing a life: lives stay at x3, and taps during the stun leave
		// the hero in its lane.
		Assert.Equal("x3", Text("Lifes"));
		Tap(away);
		GamePlayer.Wait(0.5f);
		Assert.Equal(lane, HeroLane);
		GamePlayer.Wait(2.5f);
		Assert.Equal(lane, HeroLane);
		Tap(away);
		GamePlayer.Wait(0.5f);
		Assert.NotEqual(lane, HeroLane);
	}

	[Fact]
	public void LightningMarksALaneThenStrikesItAndStuns()
	{
		Key(KeyCode.Alpha3);
		Assert.True(Shown("StormBackground"));
		GamePlayer.Wait(7.1f);
		GameObject marker = GamePlayer.Find("LightingSourcePoint(Clone)");
		float x = marker.transform.position.x;
		// The hero is put under the marked lane, and two seconds later the bolt strikes that same
		// x.
		PlaceHero(LevelData.XPositions.IndexOf(x));
		GamePlayer.Wait(2);
		GameObject bolt = GamePlayer.Find("Lighting(Clone)");
		Assert.Equal(x, bolt.transform.position.x);
		Assert.True(marker == null);
		Assert.Equal("Brown_Shock_Light", Clip(HeroGO));
		GamePlayer.Wait(1.6f);
		Assert.True(bolt == null);
	}

	[Fact]
	public void NoNewHazardStartsWhileOneRuns()
	{
		Key(KeyCode.Alpha2);
		// With meteor rain running, raising the score to 4001 must not show the metal or storm
		// background.
		Score.CurrentScores = 4001;
		Assert.True(Shown("MeteorRainBackground"));
		Assert.False(Shown("MetalBackground") || Shown("StormBackground"));
	}
}
