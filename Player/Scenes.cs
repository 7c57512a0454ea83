using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using static SceneKit;

/// <summary>
/// The scenes of the game, built in code with the objects their scripts look up or bind. Art and
/// sound are blank placeholders: a clip is a name and a length.
/// </summary>
public static class Scenes
{
	static readonly string[] cHeroes = { "Brown", "Green", "Red" };

	/// <summary>
	/// What Unity's project settings hold: the screen, gravity, the layers that ignore each other,
	/// the ads' video zones.
	/// </summary>
	public static void ApplyProjectSettings()
	{
		Engine.Platform = RuntimePlatform.Android;
		Engine.SetScreen(800, 1024);
		Physics.gravity = new Vector3(0, -1000f, 0);
		foreach (int layer in new[] { 0, BoxLayer, HeroLayer, HeadLayer, BonusLayer, HazardLayer, BulletLayer })
		{
			Physics.IgnoreLayerCollision(UiLayer, layer, true);
		}
		foreach (int layer in new[] { 0, BoxLayer, HeadLayer, HazardLayer, BulletLayer, BonusLayer })
		{
			Physics.IgnoreLayerCollision(BonusLayer, layer, true);
		}
		foreach (int layer in new[] { HeroLayer, HeadLayer, HazardLayer, BulletLayer })
		{
			Physics.IgnoreLayerCollision(BulletLayer, layer, true);
		}
		Advertisement.VideoZones.Add("rewardedVideoZone");
		Advertisement.VideoZones.Add("defaultVideoAndPictureZone");
		Engine.RegisterScene(Constants.cMainMenuSceneName, MainMenu);
		Engine.RegisterScene(Constants.cGameLevelSceneName, GameLevel);
	}

	/// <summary>
	/// The first scene: the object that lives through every scene load.
	/// </summary>
	public static void First()
	{
		GameObject root = Obj("AppRoot");
		root.AddComponent<AudioSource>();
		SoundsManager sounds = root.AddComponent<SoundsManager>();
		sounds.Auch = new[] { Clip("auch1", 0.5f), Clip("auch2", 0.5f) };
		sounds.JumpLong = Clip("jumpLong", 0.5f);
		sounds.BoxHitOnShield = Clip("boxHitOnShield", 0.5f);
		sounds.MoveBoxSound = Clip("moveBoxes", 1f);
		sounds.Landing = Clip("landing", 0.3f);
		sounds.BoxLineDestroy = Clip("boxLineDestroy", 1f);
		sounds.MetalBoxFall = Clip("metalBoxFall", 0.5f);
		sounds.CartonBoxFall = Clip("cartonBoxFall", 0.5f);
		sounds.Explode = Clip("explode", 1f);
		sounds.Lightning = Clip("lightning", 1f);
		sounds.MenuSounds = new List<AudioClip> { Clip("menuTheme1", 90f), Clip("menuTheme2", 80f) };
		sounds.GamePlaySounds = new List<AudioClip> { Clip("levelTheme1", 120f), Clip("levelTheme2", 100f) };
		sounds.BonusSounds = new List<AudioClip> { Clip("bonus1", 0.5f), Clip("bonus2", 0.5f) };
		root.AddComponent<UnityAdsManager>();
		root.AddComponent<AppRoot>();
	}

	static AudioClip Clip(string name, float length)
	{
		return new AudioClip(name, length);
	}

	#region Main menu

	public static void MainMenu()
	{
		ResetLayout();
		MainCamera();
		GameObject data = Obj(Constants.cDataName);
		MenuUIElements ui = data.AddComponent<MenuUIElements>();

		// The objects that the menu's layout and transitions move by name.
		Obj("background");
		Animated(Obj("menuBox", null, 0, -180, -5), "PlayOpen");
		ButtonAt("ExitGame", Animated(Obj("closeButton", Obj("parentCloseButton")), "Open").gameObject, 60, 40, typeof(ScaleButtonOnPress));
		ButtonAt("Rating", Animated(Obj("optionButton", Obj("parentOptionButton")), "Open").gameObject, -60, 40, typeof(ScaleButtonOnPress));
		ButtonAt("Play", Animated(Obj("play", null, 0, 0, -5), "PlayOpen").gameObject, 0, 0, typeof(PressPlay), typeof(ScaleButtonOnPress));
		GameObject people = Obj("people", null, 0, 1000, -5);
		Animated(people, "PlayOpen");
		Obj("menInHat", people);
		Obj("menInRed", people);
		Obj("ScreenInterfaceManager").AddComponent<ScreenInterfaceManager>();
		Obj("Sphere", null, 120, 300);
		Obj("ScreenInterfaceManagerTest").AddComponent<ScreenInterfaceManagerTest>();
		Obj("TestUnityAds").AddComponent<TestUnityAds>();

		GameObject mainMenu = Obj("MainMenu");
		Obj("SelectLevel");
		GameObject playMenu = Obj("PlayMenu", mainMenu);
		GameObject heroMenu = Obj("SelectHeroMenu", mainMenu);
		ui.FacebookBtn = Button("Facebook", playMenu);
		ui.GooglePlayBtn = Button("GooglePlay", playMenu);
		Plain("Quit", playMenu, typeof(Exit), typeof(ScaleButtonOnPress));
		ui.PlayButton = GameObject.Find("Play");
		ui.MainMenuParent = mainMenu;
		ui.SelectLevelParent = GameObject.Find("SelectLevel");

		ButtonAt("Back", Animated(Obj("ParentPreviousButton", heroMenu), "PlayOpen").gameObject, 60, 40, typeof(PressBack));
		GameObjectLinks links = Obj("GameObjectLinks").AddComponent<GameObjectLinks>();
		links.PlayMenu = playMenu;
		links.SelectHeroMenu = heroMenu;
		ui.LockedHeros = new List<LockHeroData>();
		Type[] pressHero = { typeof(PressBrownHero), typeof(PressGreenHero), typeof(PressRedHero) };
		for (int i = 0; i < cHeroes.Length; i++)
		{
			string hero = cHeroes[i];
			LockHeroData lockData = new LockHeroData();
			lockData.HeroName = (EHeroName)Enum.Parse(typeof(EHeroName), hero);
			if (hero != "Brown")
			{
				lockData.LockParent = Obj(hero + "Lock", heroMenu);
				lockData.BuyButton = Button("Buy" + hero, lockData.LockParent);
				lockData.PriceLabel = Label(hero + "Price", lockData.LockParent);
				lockData.StarsPrice = hero == "Green" ? 500 : 1000;
			}
			lockData.SelectButton = Button("Select" + hero, heroMenu, pressHero[i]);
			lockData.SelectedGO = Obj(hero + "Selected", heroMenu);
			lockData.HeroSpriteAnimator = Animator(Obj(hero + "Anim", heroMenu), hero + "_idle");
			ui.LockedHeros.Add(lockData);

			GameObject setting = Obj(hero + "HeroSetting", heroMenu);
			Label(hero + "Settings", setting, hero + ": push " + PushAmount(hero) + ", long jump " + (hero == "Red" ? "higher" : "same"));
			setting.SetActive(false);
			GameObject figure = Obj(hero + "Hero", heroMenu);
			Animated(Obj(hero + "Walk", figure), hero + "_walk");
			Set(links, hero + "HeroSetting", setting);
			Set(links, hero + "Hero", figure);
		}
		Set(ui, "mBrownHero", links.BrownHero);
		Set(ui, "mGreenHero", links.GreenHero);
		Set(ui, "mRedHero", links.RedHero);
		Set(ui, "mLoadLevelButton", Button("Level", heroMenu));
		Set(ui, "mNextBtn", Button("Next", heroMenu));
		Set(ui, "mExitGame", GameObject.Find("ExitGame"));
		Set(ui, "mShowRating", GameObject.Find("Rating"));
		ui.GreenCharacterTutorial = Tutorial("GreenTutorial", heroMenu);
		ui.RedCharacterTutorial = Tutorial("RedTutorial", heroMenu);
		ui.ConfirmQuitGame = Confirm("ConfirmQuit", "Quit", mainMenu);
		ui.ShopData = Shop(playMenu, mainMenu);
		heroMenu.SetActive(false);

		Obj("MenuManager").AddComponent<MenuManager>();
		data.AddComponent<SceneLoadFinisher>();
	}

	static int PushAmount(string hero)
	{
		return hero == "Green" ? 4 : 2;
	}

	static TutorialWindow Tutorial(string name, GameObject parent)
	{
		TutorialWindow window = new TutorialWindow();
		window.Parent = Obj(name, parent);
		Label(name + "Title", window.Parent, name);
		window.DoNotShowAgain = Toggle(name + "DoNotShow", window.Parent);
		window.Skip = Button(name + "Skip", window.Parent);
		window.Parent.SetActive(false);
		return window;
	}

	static ConfirmWindow Confirm(string name, string prefix, GameObject parent)
	{
		ConfirmWindow window = new ConfirmWindow();
		window.ParentGO = Obj(name, parent);
		Label(name + "Title", window.ParentGO, "Are you sure?");
		window.Yes = Button(prefix + "Yes", window.ParentGO);
		window.No = Button(prefix + "No", window.ParentGO);
		window.ParentGO.SetActive(false);
		return window;
	}

	/// <summary>
	/// The shop: its opening button, then a row for each product, named after the product type.
	/// </summary>
	static ShopData Shop(GameObject openParent, GameObject parent)
	{
		ShopData shop = new ShopData();
		shop.OpenShop = Button("Shop", openParent);
		shop.TimeLeftLabel = Label("TimeLeft", openParent);
		shop.TimeLeftLabel.gameObject.SetActive(false);
		shop.Parent = Obj("ShopWindow", parent);
		shop.BackButton = Button("ShopBack", shop.Parent);
		shop.StarsBalanceLabel = Label("Stars", shop.Parent);
		shop.TotalFeaturesCounterLabel = Label("TotalItems", shop.Parent);
		shop.WatchAdItem = new WatchAdShopItemData();
		shop.WatchAdItem.InterstitialRewardLabel = Label("InterstitialReward", shop.Parent);
		shop.WatchAdItem.VideoRewardLabel = Label("VideoReward", shop.Parent);
		shop.WatchAdItem.WatchInterstitial = Item(Button("WatchInterstitial", shop.Parent));
		shop.WatchAdItem.WatchVideo = Item(Button("WatchVideo", shop.Parent));
		shop.Items = new List<ShopItemData>();
		foreach (EProductType type in Enum.GetValues(typeof(EProductType)))
		{
			if (type == EProductType.None)
			{
				continue;
			}
			string name = type.ToString();
			ShopItemData item = new ShopItemData();
			item.ID = (int)type;
			item.CounterLabel = Label(name + "Count", shop.Parent);
			item.RealPriceLabel = Label(name + "RealPrice", shop.Parent);
			item.StarsPriceLabel = Label(name + "Stars", shop.Parent);
			item.BuyForStars = Item(Button("Buy" + name, shop.Parent));
			item.Use = Item(Button("Use" + name, shop.Parent));
			item.AboutItemButton = Button("About" + name, shop.Parent);
			item.TutorialWindow = Tutorial(name + "Tutorial", parent);
			shop.Items.Add(item);
		}
		shop.Parent.SetActive(false);
		return shop;
	}

	#endregion

	#region Level

	public static void GameLevel()
	{
		ResetLayout();
		Camera camera = MainCamera();
		tk2dCamera tk2d = camera.gameObject.AddComponent<tk2dCamera>();
		tk2d.nativeResolutionHeight = 640;
		GameObject data = Obj(Constants.cDataName);
		GameLevelUIElements ui = data.AddComponent<GameLevelUIElements>();

		// The floor, the roof and the backgrounds of the game modes.
		GameObject platform = Obj("LevelPlatform", null, 0, -485);
		Collider(platform, 1000, 40);
		platform.AddComponent<CollisionEventsSender>();
		ui.Roof = Obj("Roof", null, 0, 300);
		Obj("Doors");
		ui.BaseGameModeData = Mode("Normal", null);
		ui.MetalAgeData = Mode("Metal", "Metal century");
		ui.MeteorRainData = Mode("MeteorRain", "Meteor rain");
		ui.StormData = Mode("Storm", "Lightning");
		ui.Timer = Label("Timer", Obj("TimerPanel"));
		ui.Timer.transform.parent.gameObject.SetActive(false);

		GameObject scoresGO = Obj("Scores");
		Scores scores = scoresGO.AddComponent<Scores>();
		Set(scores, "mScoresMesh", Label("Score", scoresGO));
		Set(scores, "mHighScoreMesh", Label("HighScore", scoresGO));
		Set(ui, "mScoresComponent", scores);
		Set(ui, "mLifesCounter", Label("Lifes", null));
		Set(ui, "mPauseBtn", Button("Pause", null));
		ui.SoundOnOffButton = Toggle("Sound", null);
		ui.FbShareButton = Button("Share", null);

		GameObject windows = Obj("Windows");
		ModalPause pause = New<ModalPause>();
		Modal(pause, "Pause", windows);
		Set(pause, "mResume", Button("Resume", pause.Parent));
		Set(pause, "mWatchAd", Button("WatchAd", pause.Parent));
		pause.Info = Button("Info", pause.Parent);
		Set(ui, "mModalPause", pause);
		ModalFail fail = New<ModalFail>();
		Modal(fail, "Fail", windows);
		fail.ScoreLabelLevelFailed = Label("FailScore", fail.Parent);
		fail.HighScoreLabelLevelFailed = Label("FailHighScore", fail.Parent);
		fail.EarnedStarsLabel = Label("FailStars", fail.Parent);
		Set(ui, "mModalFail", fail);
		ModalWin win = New<ModalWin>();
		Modal(win, "Win", windows);
		Set(win, "mNext", Button("WinNext", win.Parent));
		Set(ui, "mModalWin", win);
		ui.ConfirmRestartGame = Confirm("ConfirmRestart", "Restart", windows);
		ui.ConfirmGoToMainMenu = Confirm("ConfirmMenu", "Menu", windows);
		ui.ShopData = Shop(Obj("ShopButtons"), windows);

		TutorialInGameData tutorial = new TutorialInGameData();
		tutorial.Parent = Obj("Tutorial", windows);
		tutorial.Page1 = Label("TutorialPage1", tutorial.Parent, "Tutorial page 1").gameObject;
		tutorial.Page2 = Label("TutorialPage2", tutorial.Parent, "Tutorial page 2").gameObject;
		tutorial.Page3 = Label("TutorialPage3", tutorial.Parent, "Tutorial page 3").gameObject;
		tutorial.Page1Next = Button("Page1Next", tutorial.Page1);
		tutorial.Page2Next = Button("Page2Next", tutorial.Page2);
		tutorial.Page2Prev = Button("Page2Prev", tutorial.Page2);
		tutorial.Page3Prev = Button("Page3Prev", tutorial.Page3);
		tutorial.Skip = Button("TutorialSkip", tutorial.Parent);
		tutorial.DoNotShowAgain = Toggle("TutorialDoNotShow", tutorial.Parent);
		tutorial.Page2.SetActive(false);
		tutorial.Page3.SetActive(false);
		tutorial.Parent.SetActive(false);
		ui.TutorialInGameData = tutorial;
		WhyTheGameIsOver why = new WhyTheGameIsOver();
		why.Parent = Label("WhyGameOver", windows, "Why the game is over").gameObject;
		why.BlackOut = Obj("WhyBlackOut", why.Parent);
		why.Skip = Button("WhySkip", why.Parent);
		why.DoNotShowAgain = Toggle("WhyDoNotShow", why.Parent);
		why.Parent.SetActive(false);
		ui.WhyTheGameIsOver = why;

		Hazards(ui);
		CharactersData characters = data.AddComponent<CharactersData>();
		characters.Characters = new List<CharacterData>();
		foreach (string hero in cHeroes)
		{
			characters.Characters.Add(Hero(hero));
		}
		GamePlayConfigData config = Obj("GamePlayConfig").AddComponent<GamePlayConfigData>();
		Set(config, "mLevelsData", new List<LevelConfigData> { Level() });
		Set(config, "mGamePlayControl", Controls());
		config.GameBonuses = new CGameBonuses();
		config.GameBonuses.QuestionBoxBonuses = new List<GameObject>();
		foreach (EBonusType type in Enum.GetValues(typeof(EBonusType)))
		{
			if (type == EBonusType.None)
			{
				continue;
			}
			GameObject bonus = Prefab("Bonus" + type);
			bonus.layer = BonusLayer;
			Collider(bonus, 60, 60, 0, true);
			bonus.AddComponent<BonusType>().BonusTypeParameter = type;
			bonus.AddComponent<CollisionEventsSender>();
			config.GameBonuses.QuestionBoxBonuses.Add(bonus);
		}
		data.AddComponent<SceneLoadFinisher>();
	}

	static void Modal(ModalBase modal, string name, GameObject parent)
	{
		GameObject window = Obj(name + "Window", parent);
		Label(name + "Title", window, name);
		Set(modal, "mParent", window);
		Set(modal, "mRestart", Button(name + "Restart", window));
		Set(modal, "mMenu", Button(name + "Menu", window));
		window.SetActive(false);
	}

	static GameModeSceneData Mode(string name, string title)
	{
		GameModeSceneData mode = new GameModeSceneData();
		mode.Background = Obj(name + "Background");
		mode.Background.AddComponent<tk2dSprite>();
		mode.TopLabelPoint = Obj(name + "LabelTop", null, 0, 420);
		mode.BottomLabelPoint = Obj(name + "LabelBottom", null, 0, 220);
		mode.NameLabel = Label(name + "Name", null, title).gameObject;
		mode.NameLabel.SetActive(false);
		if (title != null)
		{
			mode.Background.SetActive(false);
		}
		return mode;
	}

	static void Hazards(GameLevelUIElements ui)
	{
		ui.Stone = Prefab(Constants.cStoneName);
		ui.Stone.layer = HazardLayer;
		Collider(ui.Stone, 40, 40, 0, true);
		ui.Stone.AddComponent<FallingStone>();
		CustomMeteorAnimator meteor = ui.Stone.AddComponent<CustomMeteorAnimator>();
		meteor.GO1 = Child(ui.Stone, "StoneFrame1");
		meteor.GO2 = Child(ui.Stone, "StoneFrame2");
		meteor.GO2.SetActive(false);
		ui.Lighting = Prefab(Constants.cLightingName);
		ui.Lighting.layer = HazardLayer;
		Collider(ui.Lighting, 30, 900, -450, true);
		ui.LightingSourcePoint = Prefab("LightingSourcePoint");
		ui.LightingClouds = Prefab("LightingClouds");
	}

	/// <summary>
	/// A hero: its body stands with its feet at its position; the head above is a trigger.
	/// </summary>
	static CharacterData Hero(string name)
	{
		CharacterData hero = new CharacterData();
		hero.HeroName = (EHeroName)Enum.Parse(typeof(EHeroName), name);
		hero.CharacterGO = Obj(name + "Hero", null, 0, -465);
		hero.CharacterGO.layer = HeroLayer;
		Collider(hero.CharacterGO, 60, 76, 38);
		Rigidbody body = hero.CharacterGO.AddComponent<Rigidbody>();
		body.mass = 0.01f;
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		hero.CharacterGO.AddComponent<MeshRenderer>();
		hero.SpriteAnimator = Animator(hero.CharacterGO, name + "_idle", name + "_move", name + "_Hero_Jump", name + "_Shock_Star", name + "_Shock_Light");
		hero.CharacterHead = Obj("Head", hero.CharacterGO, 0, 0);
		hero.CharacterHead.layer = HeadLayer;
		Collider(hero.CharacterHead, 40, 20, 80, true);
		hero.CharacterHead.AddComponent<CollisionEventsSender>();
		hero.PushBoxesAmount = PushAmount(name);
		hero.MoveSpeed = 250f;
		hero.JumpForce = 4.5f;
		hero.Shield = Obj("Shield", hero.CharacterGO, 0, 40);
		hero.Shield.AddComponent<MeshRenderer>();
		hero.Shield.SetActive(false);

		CannonUIData cannon = new CannonUIData();
		cannon.CannonParent = Obj("Cannon", hero.CharacterGO, 0, 40);
		cannon.CannonWheel = Obj("Wheel", cannon.CannonParent);
		cannon.LeftSide = CannonSide(cannon.CannonParent, "Left", -1);
		cannon.RightSide = CannonSide(cannon.CannonParent, "Right", 1);
		cannon.BulletUnit = Prefab("Bullet");
		cannon.BulletUnit.layer = BulletLayer;
		Collider(cannon.BulletUnit, 20, 10, 0, true);
		cannon.CannonParent.SetActive(false);
		hero.CannonData = cannon;
		hero.CharacterGO.SetActive(false);
		return hero;
	}

	static CannonSideData CannonSide(GameObject cannon, string side, float direction)
	{
		CannonSideData data = new CannonSideData();
		data.SideParent = Obj("Cannon" + side, cannon);
		data.Fire = Obj("Fire" + side, data.SideParent, 30 * direction, 0);
		data.FirePoint = Obj("FirePoint" + side, data.SideParent, 45 * direction, 0).transform;
		return data;
	}

	/// <summary>
	/// Ten lanes of one box side each, a box of each type with its dust, spawned above the screen.
	/// </summary>
	static LevelConfigData Level()
	{
		List<float> lanes = new List<float>();
		for (int i = 0; i < 10; i++)
		{
			lanes.Add(-360f + i * Constants.cBoxSideLength);
		}
		tk2dSpriteCollectionData sprites = new tk2dSpriteCollectionData();
		List<BoxSource> boxes = new List<BoxSource>();
		foreach (EBoxType type in Enum.GetValues(typeof(EBoxType)))
		{
			sprites.spriteNames.Add(type.ToString());
			if (type == EBoxType.None)
			{
				continue;
			}
			GameObject box = Prefab(type + "Box");
			box.layer = BoxLayer;
			Collider(box, 78, Constants.cBoxSideLength);
			box.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			box.AddComponent<BoxType>().BoxTypeParameter = type;
			tk2dSprite sprite = box.AddComponent<tk2dSprite>();
			sprite.Collection = sprites;
			sprite.SetSprite(type.ToString());
			box.AddComponent<MeshRenderer>();
			GameObject dust = Prefab(type + "Dust");
			dust.AddComponent<ParticleSystem>();
			dust.AddComponent<ParticlePlaybackSpeed>();
			BoxSource source = new BoxSource();
			source.BoxGO = box;
			source.DustParticles = dust;
			boxes.Add(source);
		}
		sprites.spriteNames.Add("86");
		return new LevelConfigData(lanes, 300f, 0f, 1.5f, boxes, 560f, 0f);
	}

	static GamePlayControlData Controls()
	{
		GamePlayControlData control = new GamePlayControlData();
		control.ControlParent = Obj("Controls");
		control.LeftButton = Control("Left", control.ControlParent, -330);
		control.RightButton = Control("Right", control.ControlParent, -230);
		control.JumpButton = Control("Jump", control.ControlParent, 330);
		return control;
	}

	static ControlButon Control(string name, GameObject parent, float x)
	{
		ControlButon control = new ControlButon();
		control.ButtonParent = Obj(name + "Parent", parent);
		control.Button = Obj(name, control.ButtonParent, x, -490, -8);
		control.Button.layer = UiLayer;
		Collider(control.Button, 90, 40, 0, false, 2);
		control.tk2dController = control.Button.AddComponent<tk2dUIItem>();
		return control;
	}

	#endregion
}
