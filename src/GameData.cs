/*
 * Shared enums and the IGameMode contract used across the game. Each enum's first member is None,
 * and since no values are set explicitly, None is that enum's default value.
 */
using UnityEngine;

public enum EGameMode
{
    None,
    MetalCentury,
    Divesion,
    Ligntning,
    Normal,
}

public interface IGameMode
{
    void Initialize();
    void Activate();
    void Deactivate();
    void Update();
    bool IsActivated { get; }
    /// <summary>
    /// Reports which EGameMode value the implementing mode stands for.
    /// </summary>
    EGameMode GameMode {get;}
}

public enum EProductType
{
	None,
	Speed2x,
	Power2x,
	Jump,
	Shield,
	Gun,
	Points2x,
	ExtraLife,
}

public enum EGameState
{
    None,
	MainMenu,
	SelectHero,
	GameLevel
}

public enum EHeroName
{
	None,
	Red,
	Brown,
	Green,
}

public enum EGameLabelAnimState
{
    None,
    MovingDown,
    Paused,
    MovingUp,
    Finished,
}

public enum EJumpType
{
	None,
	Short,
	Long,
}

public enum EMoveDirection
{
	None,
	Left,
	Right,
}

public enum EGameFailReasonType
{
	None,
	HighBox,
	NoLifes,
}

public enum EBoxType
{
	None,
	Paper,
	PaperWithQuestion,
	TNT,
	Metal,
}

public enum EBonusType
{
	None,
	ExtraLife,
	ScoresPlus100,
	ScoresPlus200,
	ScoresPlus500,
	StarsPlus250,
}
