/*
 * Static game state shared by the scripts and tests; it outlives scenes and tests, so tests set
 * the values they depend on.
 */
using UnityEngine;

public class Constants
{
	public static float playerHealth;
	public static float playerTotalHealth = 100f;
	public static bool isGamePaused, isGameOver, IsLevelCompleted, isGameSlow;
	// The level being played; level selection sets it.
	public static int LevelCount = 1;
	public static float TimeForWave;
	public const string PLAYER_PREF_LEVELS_UNLOCKED = "LevelsUnlocked";
	public const string GAME_MUSIC = "GameMusic";
	public static int Level1Count = 1;
	public static int Level1Objects = 1;
}
