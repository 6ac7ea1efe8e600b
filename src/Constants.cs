using UnityEngine;

/// <summary>
/// Game states and type codes. ZombieController's checks for gameStat 1 and toolUse 0 mean
/// GAME_START_PLAY and TOOL_TYPE_NONE.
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
	/// <summary>
	/// Type 10 is the human, and brains, bombs and lightning leave it alone.
	/// </summary>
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

public enum GameStatus { play_selected = Constants.GAME_START_BEGIN, in_game = Constants.GAME_START_PLAY, game_over = Constants.GAME_START_OVER, pause = Constants.GAME_START_PAUSE, game_menu = Constants.GAME_START_HOME, level_select = Constants.GAME_START_LEVEL }
public enum ZombieType { brain_zombie = Constants.ZOMBIE_TYPE_NORMAL, basic_zombie = Constants.ZOMBIE_TYPE_HARD, runner_zombie = Constants.ZOMBIE_TYPE_QUICK, riot_zombie = Constants.ZOMBIE_TYPE_GIANT, fire_zombie = Constants.ZOMBIE_TYPE_CAPTAIN, miner_zombie = Constants.ZOMBIE_TYPE_WOLF, bone_zombie = Constants.ZOMBIE_TYPE_IRON, fat_zombie = Constants.ZOMBIE_TYPE_SUPER, fast_zombie = Constants.ZOMBIE_TYPE_DARK, boss_zombie = Constants.ZOMBIE_TYPE_HUMAN }
public enum ToolType { brain_tool = Constants.TOOL_TYPE_BRAIN, bomb_tool = Constants.TOOL_TYPE_BOMB, lightning_tool = Constants.TOOL_TYPE_LIGHTNING, oil_tool = Constants.TOOL_TYPE_OIL }
public enum BannerType { normal_wave, final_wave, game_over }
public enum AlertBoxOption { go_home_selected, go_level_selected }
