/*
 * Checks how a level ends and what the level's windows do once it stops. Each test enters the
 * level through EnterLevel, so the only boxes that fall are the ones the test drops. A test then
 * either stacks boxes past the roof or takes away lives. It reads what is shown, Time.timeScale,
 * the star balance and the captured log. The prefs file survives the restart within a test, so
 * choices such as the why-screen tick and muting can be checked after one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// How a level fails, its windows, and the pause window's own buttons.
/// </summary>
public class FailRules : GameTest
{
	/// <summary>
	/// A roof failure is expected to stop time and go straight to the fail window, with no
	/// why-screen. Job19 shows the why-screen appearing after lives run out.
	/// </summary>
	[Fact]
	public void AStackPastTheRoofFailsWithoutTheWhyScreen()
	{
		EnterLevel();
		StackPastRoof();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("FailWindow"));
		Assert.False(Shown("WhyGameOver"));
	}

	/// <summary>
	/// Ticking do-not-show on the why-screen must persist across a level restart.
	/// </summary>
	[Fact]
	public void WhyTheGameIsOverSwitchedOffIsRemembered()
	{
		EnterLevel();
		LoseAllLives();
		Tap("WhyDoNotShow");
		Tap("WhySkip");
		Tap("FailRestart");
		Tap("RestartYes");
		SkipTutorialWithNoSpawns();
		// Last takes the most recently listed WhyDoNotShow, which is the one built for the
		// restarted level.
		Assert.True(Engine.Objects.Last(go => go.name == "WhyDoNotShow").GetComponent<tk2dUIToggleButton>().IsOn);
		// With the tick kept, the next loss of all lives is expected to open the fail window
		// directly.
		LoseAllLives();
		Assert.False(Shown("WhyGameOver"));
		Assert.True(Shown("FailWindow"));
	}

	[Fact]
	public void TheSecondOfTwoFailuresIsIgnored()
	{
		// FullRow scores 250, which Job19 shows pays 2 stars on failure.
		PlayerPrefs.SetInt(Constants.cShowWhyTheGameIsOver, 1);
		EnterLevel();
		FullRow();
		PlaceHero(4);
		Box(EBoxType.TNT, 3);
		Box(EBoxType.TNT, 5);
		// The two TNT boxes start just above the floor, and 0.2 s lets them land on either side of
		// the hero in lane 4.
		GamePlayer.Wait(0.2f);
		// No lives left: both blasts near the hero fail the level in the same step.
		Set(Hero, "mLifesCount", 0);
		// Both metal boxes fall onto the two TNT boxes together, so both blasts hit the hero in
		// one step. A balance of exactly 2 means the second failure paid nothing more.
		Box(EBoxType.Metal, 3, -300);
		Box(EBoxType.Metal, 5, -300);
		GamePlayer.Wait(1);
		Assert.True(Shown("FailWindow"));
		Assert.Equal(2, Stars);
	}

	[Fact]
	public void EverySecondWindowShowsAnAd()
	{
		EnterLevel();
		Tap("Pause");
		// The pause window is the first window of the level and logs no ad.
		Assert.DoesNotContain("Showing ad!", Log);
		Tap("Resume");
		StackPastRoof();
		// The fail window is the second window, and it logs a picture ad of the default zone.
		Assert.Contains("Showing ad!\nUnity Ads: showing picture ad of zone (default)", Log);
	}

	[Fact]
	public void EverySecondFailureOffersAVideo()
	{
		EnterLevel();
		StackPastRoof();
		// The first failure offers no video.
		Assert.DoesNotContain("showing video after fail", Log);
		Tap("FailRestart");
		Tap("RestartYes");
		SkipTutorialWithNoSpawns();
		StackPastRoof();
		// After a restart, the second failure offers a video.
		Assert.Contains("this time showing video after fail", Log);
		// 150 is the video reward shown in Job07, and both failures scored nothing. So the whole
		// balance comes from the video.
		Assert.Equal(150, Stars);
	}

	[Fact]
	public void NoInAConfirmationReturnsToTheWindowBefore()
	{
		EnterLevel();
		Tap("Pause");
		Tap("PauseMenu");
		Tap("MenuNo");
		Tap("Resume");
		StackPastRoof();
		Tap("FailRestart");
		Assert.True(Shown("ConfirmRestart") && !Shown("FailWindow"));
		Tap("RestartNo");
		// No on the restart confirmation brings back the fail window. The pause window opened
		// earlier in the level does not come back.
		Assert.True(Shown("FailWindow") && !Shown("PauseWindow"));
		Tap("FailMenu");
		Assert.True(Shown("ConfirmMenu") && !Shown("FailWindow"));
		Tap("MenuNo");
		Assert.True(Shown("FailWindow") && !Shown("PauseWindow"));
	}

	[Fact]
	public void PauseWatchAdAndInfo()
	{
		EnterLevel();
		Tap("Pause");
		Tap("WatchAd");
		Assert.Contains("Flurry: showing ad VideoAdSpace", Log);
		Tap("Info");
		Assert.False(Shown("PauseWindow"));
		// Info replaces the pause window with the first tutorial page, and skipping the tutorial
		// resumes time.
		Assert.True(Shown("TutorialPage1"));
		Tap("TutorialSkip");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MutingIsRemembered()
	{
		EnterLevel();
		Tap("Sound");
		Assert.False(SoundsManager.Instance.SoundEnabled);
		// The menu music on AppRoot is silenced at once.
		Assert.Equal(0, GameObject.Find("AppRoot").audio.volume);
		// Restart reloads the app with the saved prefs, so the mute must come back from them.
		Restart();
		Assert.False(SoundsManager.Instance.SoundEnabled);
		Assert.Equal(0, GameObject.Find("AppRoot").audio.volume);
		EnterLevel();
		Assert.Equal(0, GameObject.Find("AppRoot").audio.volume);
		Tap("Jump", 0.3f);
		// A held jump creates a jumpLong sound object, as in Job23. It is expected to be created
		// already silent.
		Assert.Equal(0, GameObject.Find("jumpLong").audio.volume);
		Tap("Sound");
		Assert.True(SoundsManager.Instance.SoundEnabled);
		Assert.Equal(1, GameObject.Find("AppRoot").audio.volume);
	}
}
