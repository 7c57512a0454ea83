/*
 * Holds shared names and tuning values: scene names, PlayerPrefs keys, name fragments matched
 * against hazard objects, reward amounts and the box side length. Other classes read the static
 * readonly fields directly.
 */
using UnityEngine;

public class Constants
{
    public static readonly string cGameLevelSceneName = "Game";
    public static readonly string cMainMenuSceneName = "MainMenu";
    public static readonly string cDataName = "Data";
    public static readonly string cCurrentHeroName = "CurrentHeroName";
    /// <summary>
    /// Grid unit: Character derives its distance thresholds from it, e.g. 80 / 4 = 20 for a
    /// landing.
    /// </summary>
    public static readonly float cBoxSideLength = 80.0f;
    public static readonly string cLightingName = "Lighting";
    public static readonly string cStoneName = "Stone";
    public static readonly int InterstitialReward = 25;
    public static readonly int VideoReward = 150;
    public static readonly string cShowGameLevelTutorial = "ShowGameLevelTutorial";
    public static readonly string cShowMenuTutorialForGreen = "ShowMenuTutorialForGreen";
    public static readonly string cShowMenuTutorialForRed = "ShowMenuTutorialForRed";
    public static readonly string cStoreProdShowTutorialItemId = "StoreProdShowTutorialItemId_";
    public static readonly string cSoundPrefName = "soundEnabled";
    public static readonly string cShowWhyTheGameIsOver = "ShowWhyTheGameIsOver";
    public static readonly float cStarsRemunerationPercentage = 0.01f;
    public static readonly string cHighScoreName = "HighScore";
}
