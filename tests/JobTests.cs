/*
 * Plays each of the game's jobs from a fresh start. The jobs are the main menu and its services,
 * pausing and quitting the app, choosing and buying heroes, the shop and ad rewards, the level
 * tutorial, falling boxes, moving and jumping, lives, special boxes, the hazard mode, failing,
 * pausing, power-ups, debug keys, sounds and small effects. Tests read engine state, the captured
 * log and private fields through GameTest's reflection helpers. Restart keeps the prefs file, so
 * several tests use it to check that a choice persists.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// One test for each job the game offers, played from its start.
/// </summary>
public class JobTests : GameTest
{
	/// <summary>
	/// The audio source on AppRoot, which the tests treat as the music player.
	/// </summary>
	static AudioSource Music { get { return GameObject.Find("AppRoot").audio; } }

	static bool Playing(string animator)
	{
		tk2dSpriteAnimator sprite = GamePlayer.Find(animator).GetComponent<tk2dSpriteAnimator>();
		// The result is true only while the animator plays its current clip. A stopped animator,
		// or one with no clip yet, reads false.
		return sprite.IsPlaying(sprite.CurrentClip);
	}

	[Fact]
	public void Job01_StartsToTheMainMenu()
	{
		Assert.IsType<MenuState>(AppRoot.Instance.CurrentState);
		Assert.True(Shown("Play") && Shown("GooglePlay") && Shown("Facebook"));
		// On a fresh start with no prefs, Brown is written as the current hero.
		Assert.Equal("Brown", PlayerPrefs.GetString(Constants.cCurrentHeroName));
		Assert.True(Music.isPlaying);
		Assert.Contains(Music.clip, SoundsManager.Instance.MenuSounds);
		Assert.True(Advertisement.isReady("pictureZone"));
		Assert.Contains("FB initialized", Log);
		Assert.Contains("Game Center: initialized", Log);
		Assert.Contains("Flurry: ads fetched", Log);
		// The log lines show that each service was set up while the app started.
		Assert.NotNull(UnityAdsManager.Instance.ShopData);
	}

	[Fact]
	public void Job02_PauseResumeAndQuitSave()
	{
		// TextWriter.Null throws away the command's own output. The game's messages still reach
		// the captured log.
		GamePlayer.Execute("pause", TextWriter.Null);
		Assert.Contains("Saving data", Log);
		Assert.Contains("Flurry: app paused or quit", Log);
		GamePlayer.Execute("resume", TextWriter.Null);
		Assert.Contains("Flurry: app resumed", Log);
		GamePlayer.Execute("quit", TextWriter.Null);
		Assert.True(Engine.QuitRequested);
		// Quitting logs the pause-or-quit line again, so it is expected twice. Splitting on a
		// string that appears twice gives three parts.
		Assert.Equal(2, Log.Split("Flurry: app paused or quit").Length - 1);
	}

	[Fact]
	public void Job03_PlayOpensHeroSelectionAndBackReturns()
	{
		Tap("Play");
		Assert.True(Shown("SelectHeroMenu") && Shown("Level"));
		Assert.False(Shown("PlayMenu"));
		Assert.Equal("500", Text("GreenPrice"));
		Assert.Equal("1000", Text("RedPrice"));
		// Only the hero currently chosen, Brown by default, animates on the selection screen.
		Assert.True(Playing("BrownAnim"));
		Assert.False(Playing("GreenAnim"));
		GamePlayer.Wait(1);
		Tap("Back");
		Assert.True(Shown("PlayMenu") && Shown("Shop"));
		Assert.False(Shown("SelectHeroMenu"));
		// Hero selection is a screen of the menu, with no state of its own.
		AppRoot.Instance.SetState(EGameState.SelectHero);
		// Asking for the SelectHero state leaves the app in MenuState.
		Assert.IsType<MenuState>(AppRoot.Instance.CurrentState);
		Tap("Play");
		Assert.True(Shown("SelectHeroMenu"));
		// The level can start while the menu's transitions still run.
		Tap("Back");
		Tap("Play");
		Tap("Level");
		Tap("TutorialSkip");
		GamePlayer.Wait(1);
	}

	[Fact]
	public void Job04_BuyingAHeroUnlocksItForGood()
	{
		Wallet.Instance.AddMoney(600);
		Tap("Play");
		Assert.False(Shown("SelectGreen"));
		Tap("BuyGreen");
		// Green costs 500, so 600 stars leave 100.
		Assert.Equal(100, Stars);
		Assert.False(Shown("GreenLock"));
		Assert.True(Shown("SelectGreen"));
		// After a restart, Green is still unlocked and the stars are not refunded.
		Restart();
		Tap("Play");
		Assert.True(Shown("SelectGreen"));
		Assert.False(Shown("BuyGreen"));
		Assert.Equal(100, Stars);
	}

	[Fact]
	public void Job05_ChoosingAHeroSavesItAndShowsItsTutorialUntilTicked()
	{
		// Setting the Green pref to 1 is enough for SelectGreen to be shown without buying Green.
		PlayerPrefs.SetInt("Green", 1);
		Tap("Play");
		Tap("SelectGreen");
		Assert.Equal("Green", PlayerPrefs.GetString(Constants.cCurrentHeroName));
		Assert.True(Playing("GreenAnim"));
		Assert.False(Playing("BrownAnim"));
		Assert.True(Shown("GreenHeroSetting"));
		Assert.False(Shown("BrownHeroSetting"));
		Assert.True(GamePlayer.Find("GreenWalk").animation.IsPlaying("Green_walk"));
		Assert.True(Shown("GreenTutorial"));
		Tap("GreenTutorialDoNotShow");
		Tap("GreenTutorialSkip");
		Assert.False(Shown("GreenTutorial"));
		Tap("SelectBrown");
		Assert.Equal("Brown", PlayerPrefs.GetString(Constants.cCurrentHeroName));
		Assert.True(Shown("BrownHeroSetting"));
		Tap("SelectGreen");
		// The do-not-show tick was saved, so choosing Green again opens no tutorial.
		Assert.False(Shown("GreenTutorial"));
	}

	[Fact]
	public void Job06_ShopSellsForStarsInTheMenuAndTheLevel()
	{
		Wallet.Instance.AddMoney(250);
		Tap("Shop");
		Assert.Equal("250", Text("Stars"));
		Assert.Equal("0", Text("Speed2xCount"));
		// Speed2x costs 100 stars, so the 250 stars go to 150 and then to 50 over two purchases.
		Assert.Equal("100", Text("Speed2xStars"));
		Assert.Equal("0.99", Text("Speed2xRealPrice"));
		Tap("BuySpeed2x");
		Assert.Equal("1", Text("Speed2xCount"));
		Assert.Equal("1", Text("TotalItems"));
		Assert.Equal("150", Text("Stars"));
		Tap("ShopBack");
		Assert.False(Shown("ShopWindow"));
		EnterLevel();
		Tap("Shop");
		// The shop in the level stops time, and closing it restarts time.
		Assert.Equal(0, Time.timeScale);
		Tap("BuySpeed2x");
		Assert.Equal("2", Text("Speed2xCount"));
		Assert.Equal("50", Text("Stars"));
		Tap("ShopBack");
		Assert.False(Shown("ShopWindow"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job07_AdsPayStars()
	{
		Tap("Shop");
		Assert.Equal("25", Text("InterstitialReward"));
		Assert.Equal("150", Text("VideoReward"));
		Tap("WatchInterstitial");
		// An interstitial pays 25 and a rewarded video pays 150, so the balance reads 25 and then
		// 175.
		Assert.Equal(25, Stars);
		Assert.Equal("25", Text("Stars"));
		Tap("WatchVideo");
		Assert.Equal(175, Stars);
		Assert.Equal("175", Text("Stars"));
		Advertisement.SkipVideos = true;
		Tap("WatchVideo");
		// A skipped video pays nothing.
		Assert.Equal(175, Stars);
	}

	[Fact]
	public void Job08_ExitAsksToConfirm()
	{
		Tap("ExitGame");
		Assert.True(Shown("ConfirmQuit"));
		// The confirmation is shown along with a bottom banner. No hides both and does not quit.
		Assert.Contains("Flurry: showing bottom banner", Log);
		Tap("QuitNo");
		Assert.False(Shown("ConfirmQuit"));
		Assert.Contains("Flurry: bottom banner removed", Log);
		Assert.False(Engine.QuitRequested);
		Tap("ExitGame");
		Tap("QuitYes");
		Assert.True(Engine.QuitRequested);
		Restart();
		// After a restart, the Quit button asks for quit directly, with no confirmation.
		Tap("Quit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Job09_SignInsAndScores()
	{
		Tap("Rating");
		Assert.Contains("Game Center: leaderboard HighScore", Log);
		Tap("GooglePlay");
		Assert.True(PlayGameServices.isSignedIn());
		Tap("Facebook");
		Assert.True(FB.IsLoggedIn);
		// Once logged in, the Facebook button is hidden.
		Assert.False(Shown("Facebook"));
		EnterLevel();
		FullRow();
		Assert.Equal(250, PlayerPrefs.GetInt(Constants.cHighScoreName));
		Assert.Equal("250", Text("HighScore"));
		// A 250 score becomes the high score. It is saved to prefs, shown, and submitted to the
		// leaderboard.
		Assert.Contains("Game Center: 250 submitted to HighScore", Log);
		Tap("Share");
		// Share is expected to post exactly once.
		Assert.Single(FB.Posts);
	}

	[Fact]
	public void Job10_MenuLayoutAndTransitions()
	{
		Assert.Equal(new Vector3(-400, -512, 0), GamePlayer.Find("parentCloseButton").transform.position);
		Assert.Equal(new Vector3(400, -512, 0), GamePlayer.Find("parentOptionButton").transform.position);
		// The scale checks compare to three decimal places. The position checks are exact.
		Assert.Equal(800f / 573, GamePlayer.Find("background").transform.localScale.x, 3);
		Assert.Equal(800f / 580, GamePlayer.Find("menuBox").transform.localScale.x, 3);
		Assert.Equal(-200, GamePlayer.Find("menInHat").transform.localPosition.x);
		Assert.Equal(200, GamePlayer.Find("menInRed").transform.localPosition.x);
		Assert.Equal(Vector3.zero, GamePlayer.Find("Sphere").transform.position);
		Tap("Play");
		Assert.True(GamePlayer.Find("closeButton").animation.IsPlaying("Close"));
		GamePlayer.Wait(1);
		Assert.Equal(new Vector3(0, 250, -5), GamePlayer.Find("people").transform.position);
		// After Play, the menu transition moves the play panel to x -1000. Back is expected to
		// return it to the origin at z -5 and run its PlayOpen animation.
		Assert.Equal(-1000, GamePlayer.Find("play").transform.position.x);
		Assert.Equal(new Vector3(-400, -512, -10), GamePlayer.Find("ParentPreviousButton").transform.position);
		Tap("Back");
		GamePlayer.Wait(1);
		Assert.Equal(new Vector3(0, 0, -5), GamePlayer.Find("play").transform.position);
		Assert.True(GamePlayer.Find("play").animation.IsPlaying("PlayOpen"));
	}

	[Fact]
	public void Job11_AdsDebugPanelShowsEachZone()
	{
		// The ad debug panel draws a GUI button for each zone. GamePlayer.Tap is called directly
		// here, so a missing button fails only through the log checks.
		Assert.Contains("Show Ad pictureZone", Engine.GUIButtons);
		GamePlayer.Tap("Show Ad pictureZone");
		Assert.Contains("Unity Ads: showing picture ad of zone pictureZone", Log);
		Assert.Contains("OnShow", Log);
		GamePlayer.Tap("Show Ad rewardedVideoZone");
		Assert.Contains("WATCHED VIDEO: reward ited = rewardedVideoZone", Log);
		GamePlayer.Tap("Show Ad defaultVideoAndPictureZone");
		Assert.Contains("showing video ad of zone defaultVideoAndPictureZone", Log);
		GamePlayer.Tap("Show Ad");
		// The joined lines check the order of events: the default-zone picture ad, then OnShow,
		// then Finished.
		Assert.Contains("Unity Ads: showing picture ad of zone (default)\nOnShow\nFinished", Log);
	}

	[Fact]
	public void Job12_EnteringTheLevelShowsTheTutorialOnce()
	{
		PlayerPrefs.SetInt(Constants.cHighScoreName, 700);
		Tap("Play");
		Tap("Level");
		Assert.IsType<GameLevelState>(AppRoot.Instance.CurrentState);
		Assert.Contains(HeroGO.transform.position.x, LevelData.XPositions);
		Assert.Equal("x3", Text("Lifes"));
		Assert.Equal("0", Text("Score"));
		// The high score shown in the level comes from the 700 placed in the prefs beforehand.
		Assert.Equal("700", Text("HighScore"));
		// The tutorial holds the level with time stopped until it is skipped.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("TutorialPage1"));
		Tap("Page1Next");
		Assert.True(Shown("TutorialPage2") && !Shown("TutorialPage1"));
		Tap("Page2Next");
		Assert.True(Shown("TutorialPage3") && !Shown("TutorialPage2"));
		// Prev on pages 3 and 2 walks back to page 1.
		Tap("Page3Prev");
		Tap("Page2Prev");
		Assert.True(Shown("TutorialPage1") && !Shown("TutorialPage2"));
		Tap("TutorialDoNotShow");
		Tap("TutorialSkip");
		Assert.False(Shown("Tutorial"));
		Assert.Equal(1, Time.timeScale);
		Restart();
		Tap("Play");
		Tap("Level");
		// Once do-not-show is saved, the level starts running straight after a restart.
		Assert.False(Shown("Tutorial"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job13_BoxesFallStackAndFullRowsScore()
	{
		EnterLevel();
		GamePlayer.Wait(20);
		// After 20 s of play, the multiplier is expected at 1.1.
		Assert.Equal(1.1f, Score.Multiplier, 3);
		FullRow();
		Assert.Empty(Generator.GeneratedBoxes);
		// The same full row that scores 250 in Job09 scores 275 here, which is 250 times 1.1.
		// Every box of the cleared row leaves GeneratedBoxes.
		Assert.Equal(275, Score.CurrentScores);
		Assert.Equal("275", Text("Score"));
		Set(LevelData, "mTimeIntervalToNextBox", 1.5f);
		GamePlayer.Wait(6);
		// With a box every 1.5 s, six seconds allow for 4 or 5 spawns.
		Assert.InRange(Generator.GeneratedBoxes.Count, 4, 5);
		foreach (FallingBox box in Generator.GeneratedBoxes)
		{
			Assert.Contains(box.transform.position.x, LevelData.XPositions);
			Assert.Equal("GeneratedBoxes", box.transform.parent.name);
			Assert.Equal(330, Get<float>(box, "mGravity"), 3);
		}
		// At least one spawned box has stopped low, below -340.
		Assert.Contains(Generator.GeneratedBoxes, box => !box.MoveIsActive && box.transform.position.y < -340);
	}

	[Fact]
	public void Job14_HeroMovesAndPushes()
	{
		// A frame rate whose steps don't add up to a lane.
		Engine.FrameTime = 0.017f;
		EnterLevel();
		PlaceHero(4);
		FallingBox first = Box(EBoxType.TNT, 5), second = Box(EBoxType.TNT, 6);
		GamePlayer.Wait(0.2f);
		Tap("Right");
		GamePlayer.Wait(0.5f);
		// Despite the 0.017 s frames, the hero is expected to end exactly on lane 5. The pushed
		// boxes end exactly one lane further on.
		Assert.Equal(Lane(5), HeroGO.transform.position.x);
		Assert.Equal(Lane(6), first.transform.position.x);
		Assert.Equal(Lane(7), second.transform.position.x);
		Tap("Left");
		GamePlayer.Wait(0.5f);
		Assert.Equal(Lane(4), HeroGO.transform.position.x);
		// Moving back left does not pull the boxes: the first one stays in lane 6.
		Assert.Equal(Lane(6), first.transform.position.x);
	}

	[Fact]
	public void Job15_HeroJumpsFromTheGroundOrABoxOnly()
	{
		EnterLevel();
		float first = JumpHeight();
		Assert.InRange(first, 80, 120);
		// A second tap in the air and a 0.5 s hold both reach the same height as a single tap for
		// Brown.
		Assert.Equal(first, JumpHeight(0, 2), 0);
		Assert.Equal(first, JumpHeight(0.5f), 0);
		PlaceHero(4, -380);
		Box(EBoxType.Metal, 4);
		GamePlayer.Wait(0.5f);
		// The hero, placed above a box in lane 4, comes to rest on top of it at -385. A jump from
		// there reaches the same height as one from the floor.
		Assert.Equal(-385, HeroGO.transform.position.y, 0);
		Assert.Equal(first, JumpHeight(), 0);
		// A box met in the air, the shield on, allows no jump before landing.
		UseItem(EProductType.Shield);
		PlaceHero(2);
		GamePlayer.Wait(0.5f);
		Box(EBoxType.Metal, 2, -260);
		Tap("Jump");
		GamePlayer.Wait(0.2f);
		Assert.True(HeroGO.transform.position.y > -460);
		// After the tap, the hero is off the floor, yet mIsJumpActive is false.
		Assert.False(Get<bool>(Hero, "mIsJumpActive"));
	}

	[Fact]
	public void Job16_AHitCostsALife()
	{
		EnterLevel();
		// A destroyed box stays listed until the next cleanup.
		Set(Generator, "mBoxesUpdateInterval", 1e6f);
		// The box in lane 8 is destroyed but left in the list. The hit and the life loss must
		// still work with it there.
		UnityEngine.Object.Destroy(Box(EBoxType.Metal, 8).gameObject);
		PlaceHero(4);
		HitHead();
		Assert.Equal("x2", Text("Lifes"));
		Assert.False(HeroGO.GetComponent<MeshRenderer>().enabled);
		// A hit hides the renderer and lifts the hero above -400 while keeping it on a lane. Three
		// seconds later it is visible again.
		Assert.True(HeroGO.transform.position.y > -400);
		Assert.True(HeroLane >= 0);
		GamePlayer.Wait(3);
		Assert.True(HeroGO.GetComponent<MeshRenderer>().enabled);
		HitHead();
		Assert.Equal("x1", Text("Lifes"));
	}

	[Fact]
	public void Job17_SpecialBoxes()
	{
		EnterLevel();
		PlaceHero(0);
		Box(EBoxType.TNT, 5);
		Box(EBoxType.TNT, 6);
		Box(EBoxType.TNT, 7);
		GamePlayer.Wait(0.2f);
		Box(EBoxType.Metal, 6, -300);
		GamePlayer.Wait(1);
		// The metal box dropped onto the middle TNT clears all three boxes. The hero in lane 0
		// keeps its three lives.
		Assert.Empty(Generator.GeneratedBoxes);
		Assert.Equal("x3", Text("Lifes"));
		FallingBox paper = Box(EBoxType.Paper, 8, -300);
		GamePlayer.Wait(1);
		// A paper box falling onto the empty lane 8 is gone within a second.
		Assert.True(paper == null);
		FallingBox question = Box(EBoxType.PaperWithQuestion, 1);
		GamePlayer.Wait(0.2f);
		Box(EBoxType.Paper, 1, -300);
		GamePlayer.Wait(1);
		Assert.True(question == null);
		// Breaking the question box with a paper box leaves exactly one Bonus object in lane 1.
		Assert.Equal(1, Engine.Objects.Count(go => go.name.StartsWith("Bonus")));
		Tap("Right");
		GamePlayer.Wait(0.5f);
		Assert.Equal(0, Engine.Objects.Count(go => go.name.StartsWith("Bonus")));
		// Stepping right from lane 0 onto the bonus collects it. Any one of three rewards passes:
		// a fourth life, points, or 250 stars.
		Assert.True(Text("Lifes") == "x4" || Score.CurrentScores > 0 || Stars == 250);
	}

	[Fact]
	public void Job18_AHazardModeRunsFor60sPastEach4000Points()
	{
		EnterLevel();
		Score.CurrentScores = 3900;
		Assert.True(Shown("NormalBackground"));
		// 3900 plus the row's 250 passes 4000, which starts the hazard mode.
		FullRow();
		Assert.False(Shown("NormalBackground"));
		Assert.True(Shown("TimerPanel"));
		// Exactly one active object whose name ends in Name is expected. It slides down and is
		// hidden within nine seconds.
		GameObject name = Engine.Objects.Single(go => go.name.EndsWith("Name") && go.activeInHierarchy);
		float top = name.transform.position.y;
		GamePlayer.Wait(1);
		Assert.True(name.transform.position.y < top);
		Assert.Equal("00:59", Text("Timer"));
		GamePlayer.Wait(8);
		Assert.False(name.activeSelf);
		// One plus eight plus 52 seconds passes the 60 s mode, so the normal background returns.
		GamePlayer.Wait(52);
		Assert.True(Shown("NormalBackground"));
		Assert.False(Shown("TimerPanel"));
	}

	[Fact]
	public void Job19_FailingShowsWhyThenTheScoreAndPaysStars()
	{
		EnterLevel();
		FullRow();
		for (int i = 0; i < 3; i++)
		{
			HitHead();
			GamePlayer.Wait(3);
		}
		Assert.Equal("x0", Text("Lifes"));
		// Three hits bring the lives text to x0 without failing the level. The fourth hit fails
		// it.
		Assert.False(Shown("WhyGameOver"));
		HitHead();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("WhyGameOver"));
		Assert.False(Shown("FailWindow"));
		Tap("WhySkip");
		Assert.True(Shown("FailWindow"));
		Assert.Equal("250", Text("FailScore"));
		Assert.Equal("250", Text("FailHighScore"));
		// The why-screen comes before the fail window. A 250 score pays 2 stars.
		Assert.Equal("2", Text("FailStars"));
		Assert.Equal(2, Stars);
	}

	[Fact]
	public void Job20_PauseWindowAndItsConfirmations()
	{
		EnterLevel();
		Tap("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PauseWindow"));
		Tap("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PauseWindow"));
		Tap("Pause");
		Tap("PauseMenu");
		Assert.True(Shown("ConfirmMenu") && !Shown("PauseWindow"));
		Tap("MenuNo");
		Assert.True(Shown("PauseWindow") && !Shown("ConfirmMenu"));
		Tap("PauseRestart");
		Assert.True(Shown("ConfirmRestart"));
		Tap("RestartNo");
		Assert.True(Shown("PauseWindow"));
		PlaceHero(4);
		// The hit is made while the pause window is open. The restarted level is then expected
		// back at x3.
		HitHead();
		Tap("PauseRestart");
		Tap("RestartYes");
		Assert.IsType<GameLevelState>(AppRoot.Instance.CurrentState);
		Assert.Equal("x3", Text("Lifes"));
		Tap("TutorialSkip");
		Tap("Pause");
		Tap("PauseMenu");
		Tap("MenuYes");
		Assert.IsType<MenuState>(AppRoot.Instance.CurrentState);
		Assert.True(Shown("Play"));
		// Returning to the menu from the pause window also sets time running again.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job21_APowerUpRunsForItsTime()
	{
		EnterLevel();
		Wallet.Instance.AddMoney(200);
		Tap("Shop");
		Tap("BuySpeed2x");
		Tap("BuySpeed2x");
		Tap("UseSpeed2x");
		// Two purchases and one use leave one Speed2x in the inventory.
		Assert.Equal(1, InventoryManager.Instance.InventoryProducts["Speed2x"]);
		Assert.False(Shown("ShopWindow"));
		Assert.True(Shown("Speed2xTutorial"));
		Assert.Equal(0, Time.timeScale);
		Tap("Speed2xTutorialDoNotShow");
		Tap("Speed2xTutorialSkip");
		Assert.Equal(1, Time.timeScale);
		// Speed2x doubles the move speed from 250 to 500. While the feature runs, the shop button
		// is hidden and a 30 s countdown is shown.
		Assert.Equal(500, Hero.MoveSpeed);
		Assert.False(Shown("Shop"));
		Assert.Equal("30s", Text("TimeLeft"));
		GamePlayer.Wait(30);
		Assert.Equal(250, Hero.MoveSpeed);
		Assert.False(Shown("TimeLeft"));
		Tap("Shop");
		Tap("UseSpeed2x");
		// The saved tick means a later use starts at once, with no tutorial and time running.
		Assert.False(Shown("Speed2xTutorial"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(500, Hero.MoveSpeed);
	}

	[Fact]
	public void Job22_DebugKeys()
	{
		Key(KeyCode.Z);
		// Z logs the prefs, among them the current hero.
		Assert.Contains("CurrentHeroName = Brown", Log);
		EnterLevel();
		Key(KeyCode.Q);
		// Q in the level leaves the balance at 1000 stars.
		Assert.Equal(1000, Stars);
	}

	[Fact]
	public void Job23_Sounds()
	{
		EnterLevel();
		Assert.Contains(Music.clip, SoundsManager.Instance.GamePlaySounds);
		Tap("Jump", 0.3f);
		Assert.Equal(1, Count("jumpLong"));
		GamePlayer.Wait(1.5f);
		// The held jump's jumpLong sound object is gone within 1.5 s.
		Assert.Equal(0, Count("jumpLong"));
		PlaceHero(4);
		Box(EBoxType.TNT, 5);
		GamePlayer.Wait(0.5f);
		Tap("Right");
		// Pushing a box creates a moveBoxes sound object, and it is removed within half a second.
		Assert.Equal(1, Count("moveBoxes"));
		GamePlayer.Wait(0.5f);
		Assert.Equal(0, Count("moveBoxes"));
		AudioClip track = Music.clip;
		GamePlayer.Wait(track.length);
		Assert.Contains("Audio is not still playing", Log);
		// Once the track's length has passed, the log reports it stopped, and gameplay music is
		// playing again.
		Assert.True(Music.isPlaying);
		Assert.Contains(Music.clip, SoundsManager.Instance.GamePlaySounds);
	}

	[Fact]
	public void Job24_SmallComponents()
	{
		EnterLevel();
		FullRow();
		GameObject dust = GamePlayer.Find("MetalDust(Clone)");
		// Metal dust from the cleared row plays at speed 10 and is gone within a second.
		Assert.Equal(10, dust.particleSystem.playbackSpeed);
		GamePlayer.Wait(1);
		Assert.True(dust == null);
		PlaceHero(0);
		UseItem(EProductType.Gun);
		GamePlayer.Wait(1.1f);
		GameObject bullet = GamePlayer.Find("Bullet(Clone)");
		float x = bullet.transform.position.x;
		GamePlayer.Wait(14);
		// A bullet fired from lane 0 travels left more than 5000 units in 14 s, and it is
		// destroyed within another second.
		Assert.True(bullet != null && bullet.transform.position.x < x - 5000);
		GamePlayer.Wait(1);
		Assert.True(bullet == null);
		// This brings the time since the gun was used to 31.1 s, past the 30 s after which
		// FeatureRules expects the cannon to be gone.
		GamePlayer.Wait(15);
		Key(KeyCode.Alpha2);
		GamePlayer.Frames(1);
		GameObject stone = GamePlayer.Find("Stone(Clone)");
		int lane = LevelData.XPositions.IndexOf(stone.transform.position.x);
		// Alpha2 drops a stone into some lane. The hero is moved to the far side of the level,
		// away from that lane.
		PlaceHero(lane < 5 ? 9 : 0);
		GameObject frame = stone.transform.GetChild(0).gameObject;
		Assert.True(frame.activeSelf);
		GamePlayer.Wait(0.3f);
		// The stone's first child is shown as it appears and is hidden after 0.3 s.
		Assert.False(frame.activeSelf);
		FallingBox box = Box(EBoxType.Metal, lane);
		GamePlayer.Wait(2.8f);
		Assert.True(stone != null && stone.transform.position.y < -385);
		GamePlayer.Wait(0.3f);
		// The stone falls onto the metal box dropped into its lane and sinks below -385. Shortly
		// afterwards the stone is gone and the box remains.
		Assert.True(stone == null && box != null);
	}
}
