/*
 * Shared integer codes for game states, the ten zombie types and the tools, plus the starting life
 * count, the PlayerPrefs key names, and enums for banner kinds and alert choices. Zombie codes run
 * 1 to 10 with no gaps, which ZombieCreatorController relies on when it draws a random type
 * between 2 and a level's limit.
 */
using UnityEngine;

/// <summary>
/// Game states and type codes.
/// </summary>
public static class Constants {
	public const int GAME_START_BEGIN = 0;
	public const int GAME_START_PLAY = 1;
	public const int GAME_START_OVER = 2;
	public const int GAME_START_PAUSE = 3;
	public const int GAME_START_HOME = 4;
	public const int GAME_START_LEVEL = 5;
	public const int ZOMBIE_TYPE_NORMAL = 1;
	public const int ZOMBIE_TYPE_HARD = 2;
	public const int ZOMBIE_TYPE_QUICK = 3;
	public const int ZOMBIE_TYPE_GIANT = 4;
	public const int ZOMBIE_TYPE_CAPTAIN = 5;
	public const int ZOMBIE_TYPE_WOLF = 6;
	public const int ZOMBIE_TYPE_IRON = 7;
	public const int ZOMBIE_TYPE_SUPER = 8;
	public const int ZOMBIE_TYPE_DARK = 9;
	public const int ZOMBIE_TYPE_HUMAN = 10;
	
	public const int TOOL_TYPE_NONE = 0;
	public const int TOOL_TYPE_BRAIN = 101;
	public const int TOOL_TYPE_BOMB = 201;
	public const int TOOL_TYPE_LIGHTNING = 301;
	public const int TOOL_TYPE_OIL = 401;
	public const int LIFE_START = 4;
	public const string SOUND_ON_KEY = "soundon";
	public const string CURRENT_LEVEL_KEY = "currentLevel";
}

public enum BannerType { normal_wave, final_wave, game_over }
public enum AlertBoxOption { go_home_selected, go_level_selected }
