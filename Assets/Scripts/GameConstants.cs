/// <summary>
/// Holds the PlayerPrefs keys, tag names and scene names that the scripts, host and tests share as
/// strings, plus the count of ten levels.
/// </summary>
public class GameConstants {

	public const string LevelSelected = "LevelSelected", LevelsUnlocked = "LevelsUnlocked", VehicleSelected = "VehicleSelected";
	public const string Music = "Music", Sound = "Sound", RateUs = "RateUs", RateUsCounter = "RateUsCounter", RemoveAds = "RemoveAds";
	public const string PlayerTag = "Player", MapTag = "Map";
	public const string MainMenuScene = "MainMenu", GamePlayScene = "GamePlay";
	public const int NumberOfLevels = 10;
}
