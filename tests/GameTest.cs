using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh to its main menu, with no saved prefs, and reads what the game
/// logs; a script that throws fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
	const BindingFlags cAny = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	static readonly string cPrefs = Path.Combine(Path.GetTempPath(), "tests-" + Environment.ProcessId + ".prefs");
	readonly TextWriter mOut = Console.Out;
	readonly StringWriter mLog = new StringWriter();

	protected GameTest()
	{
		File.Delete(cPrefs);
		Engine.FrameTime = 0.02f;
		Console.SetOut(mLog);
		Restart();
	}

	/// <summary>
	/// The app starts again with the prefs saved so far; a fresh app loads its inventory again.
	/// </summary>
	protected static void Restart()
	{
		Field(typeof(InventoryManager), "mInstance").SetValue(null, null);
		GamePlayer.Start(cPrefs);
	}

	public void Dispose()
	{
		Console.SetOut(mOut);
		File.Delete(cPrefs);
		Assert.Empty(Engine.Errors);
	}

	protected string Log { get { return mLog.ToString(); } }

	static FieldInfo Field(Type type, string name)
	{
		for (; type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(name, cAny);
			if (field != null)
			{
				return field;
			}
		}
		throw new MissingFieldException(name);
	}

	protected static T Get<T>(object target, string name)
	{
		return (T)Field(target.GetType(), name).GetValue(target);
	}

	protected static void Set(object target, string name, object value)
	{
		Field(target.GetType(), name).SetValue(target, value);
	}

	protected static void Tap(string name, float seconds = 0)
	{
		Assert.True(GamePlayer.Tap(name, seconds), name + " is not shown");
	}

	protected static bool Shown(string name)
	{
		return GamePlayer.Find(name) != null;
	}

	protected static string Text(string name)
	{
		GameObject go = GamePlayer.Find(name);
		Assert.True(go != null, name + " is not shown");
		return go.GetComponent<tk2dTextMesh>().text;
	}

	protected static void Key(KeyCode key)
	{
		Engine.PressKey(key);
		GamePlayer.Frames(1);
	}

	protected static int Stars { get { return Wallet.Instance.StarsBalance; } }

	// ---- the level ----

	protected static GameLevelState Level { get { return (GameLevelState)AppRoot.Instance.CurrentState; } }
	protected static Character Hero { get { return Level.Character; } }
	protected static GameObject HeroGO { get { return Hero.Data.CharacterGO; } }
	protected static LevelGenerator Generator { get { return Get<LevelGenerator>(Level, "mLevelGenerator"); } }
	protected static LevelConfigData LevelData { get { return GamePlayConfigData.Instance.LevelsData[0]; } }
	protected static Scores Score { get { return Scores.Instance; } }

	/// <summary>
	/// Plays from the menu into the level as the hero given, where no box spawns (their interval is
	/// set long), and skips the tutorial.
	/// </summary>
	protected static void EnterLevel(string hero = "Brown")
	{
		PlayerPrefs.SetString(Constants.cCurrentHeroName, hero);
		Tap("Play");
		Tap("Level");
		SkipTutorialWithNoSpawns();
	}

	protected static void SkipTutorialWithNoSpawns()
	{
		Set(LevelData, "mTimeIntervalToNextBox", 1e6f);
		Tap("TutorialSkip");
	}

	protected static float Lane(int lane)
	{
		return LevelData.XPositions[lane];
	}

	protected static void PlaceHero(int lane, float y = -465)
	{
		HeroGO.transform.position = new Vector3(Lane(lane), y, 0);
		Set(Hero, "mCurrentCharacterPositionIndex", lane);
	}

	/// <summary>
	/// A box of that type drops from the given height into the lane, as the generator spawns one.
	/// </summary>
	protected static FallingBox Box(EBoxType type, int lane, float y = -425)
	{
		BoxSource source = LevelData.SourceBoxes.Find(item => item.BoxGO.GetComponent<BoxType>().BoxTypeParameter == type);
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(source.BoxGO);
		FallingBox box = instance.AddComponent<FallingBox>();
		box.ParticleDust = source.DustParticles;
		FallingBoxData data = new FallingBoxData();
		data.Gravity = LevelData.Grarity * Score.Multiplier;
		data.StartPosition = new Vector3(Lane(lane), y, LevelData.Depth);
		box.Initialize(data);
		Generator.GeneratedBoxes.Add(box);
		return box;
	}

	protected static int HeroLane { get { return LevelData.XPositions.IndexOf(HeroGO.transform.position.x); } }

	/// <summary>
	/// A metal box drops onto the hero's head.
	/// </summary>
	protected static void HitHead()
	{
		Box(EBoxType.Metal, HeroLane, HeroGO.transform.position.y + 135);
		GamePlayer.Wait(0.3f);
	}

	/// <summary>
	/// Boxes drop on the hero's head, a blink apart, until the level fails.
	/// </summary>
	protected static void LoseAllLives()
	{
		for (int i = 0; i < 4 && Time.timeScale > 0; i++)
		{
			HitHead();
			GamePlayer.Wait(3);
		}
	}

	/// <summary>
	/// A column of eleven metal boxes in the first lane reaches past the roof; boxes spawn again,
	/// which checks the height.
	/// </summary>
	protected static void StackPastRoof()
	{
		PlaceHero(9);
		for (int row = 0; row < 11; row++)
		{
			Box(EBoxType.Metal, 0, -425 + 80 * row);
		}
		GamePlayer.Wait(0.5f);
		Set(LevelData, "mTimeIntervalToNextBox", 1.5f);
		GamePlayer.Wait(1.6f);
	}

	/// <summary>
	/// Metal boxes on the floor of the first lanes, the hero standing on the first; a row of ten
	/// clears and the hero lands on the floor.
	/// </summary>
	protected static void FullRow(int count = 10)
	{
		PlaceHero(0, -380);
		for (int lane = 0; lane < count; lane++)
		{
			Box(EBoxType.Metal, lane, -425);
		}
		GamePlayer.Wait(1);
	}

	protected static Vector2 ScreenPoint(string name)
	{
		return Camera.main.WorldToScreenPoint(GamePlayer.Find(name).transform.position);
	}

	protected static string Clip(GameObject go)
	{
		return go.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
	}

	protected static int Count(string name)
	{
		return Engine.Objects.Count(go => go.name == name);
	}

	class Peak : MonoBehaviour
	{
		public Transform Target;
		public float Max = float.MinValue;

		void Update()
		{
			Max = Math.Max(Max, Target.position.y);
		}
	}

	/// <summary>
	/// How high the hero gets when Jump is held that long, and tapped again that many times.
	/// </summary>
	protected static float JumpHeight(float hold = 0, int taps = 1)
	{
		float floor = HeroGO.transform.position.y;
		Peak peak = new GameObject("Peak").AddComponent<Peak>();
		peak.Target = HeroGO.transform;
		for (int i = 0; i < taps; i++)
		{
			Tap("Jump", hold);
		}
		GamePlayer.Wait(1.5f);
		UnityEngine.Object.Destroy(peak.gameObject);
		return peak.Max - floor;
	}

	/// <summary>
	/// Buys the product in the level's shop and uses it, closing its tutorial if shown.
	/// </summary>
	protected static void UseItem(EProductType type)
	{
		Wallet.Instance.AddMoney(StoreManager.Instance.Products.Find(item => item.ProductType == type).PriceInStars);
		Tap("Shop");
		Tap("Buy" + type);
		Tap("Use" + type);
		if (Shown(type + "Tutorial"))
		{
			Tap(type + "TutorialSkip");
		}
	}
}
