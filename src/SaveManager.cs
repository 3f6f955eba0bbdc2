/*
 * Keeps game state between sessions in Unity's PlayerPrefs. Each value lives under a fixed string
 * key declared at the top, and static methods save, load or delete it. Loaders check HasKey first
 * and return a fallback when the key is absent, so callers never see an unset value: zero, false,
 * an empty string, full volume, a fresh record or a debug default table. Several flags are written
 * as the int 1 and read back either by testing for nonzero or by key presence alone, so deleting
 * the key is the only way to clear them. Coin and item counts change through load-modify-save
 * pairs that clamp the result, and per-stage, per-rank or per-index data is addressed through key
 * tables or by appending "[index]" to a base key.
 */
using UnityEngine;
using System;

/// <summary>
/// All members are static and the class keeps no state of its own, so methods share data only
/// through the PlayerPrefs keys they read and write.
/// </summary>
public class SaveManager
{
	/// <summary>
	/// Changing any key string here hides values saved under the old string: the loaders then miss
	/// the key and return their defaults.
	/// </summary>
	private static readonly string SAVE_KEY_SELECTED_STAGE = "selected_stage";
	private static readonly string SAVE_KEY_SELECTED_STAGE_NUMBER = "selected_stage_number";
	private static readonly string SAVE_KEY_CURRENT_COSTUME = "current_costume";
	private static readonly string SAVE_KEY_PLAYED_TUTORIAL_IN_WORLD = "played_tutorial_in_world";
	private static readonly string SAVE_KEY_SOUND_VOLUME_BGM = "sound_volume_bgm";
	private static readonly string SAVE_KEY_SOUND_VOLUME_SE = "sound_volume_se";
	private static readonly string SAVE_KEY_SOUND_VOLUME_VOICE = "sound_volume_voice";
	/// <summary>
	/// Base key for per-stage records; saveStageRecord and loadStageRecord append the stage number
	/// in brackets, so stage 3 uses "kohane2_stage_record[3]".
	/// </summary>
	private static readonly string SAVE_KEY_KOHANE2_STAGE_RECORD = "kohane2_stage_record";
	/// <summary>
	/// Holds the stage group that saveStageKind derives from a stage number; it is separate from
	/// the group stored under the key below.
	/// </summary>
	private static readonly string SAVE_KEY_STAGE_KIND = "stage_kind";
	/// <summary>
	/// Holds a group value passed in by the caller as is; saveStageKind never writes it.
	/// </summary>
	private static readonly string SAVE_KEY_STAGE_KIND_SCENE_WORLD = "stage_kind_scene_world";
	/// <summary>
	/// Running total of coins; addCoinCount and subCoinCount keep it between 0 and
	/// CoinDisplay.MaxValue, but saveCoinCount writes whatever it is given.
	/// </summary>
	private static readonly string SAVE_KEY_KOHANE2_COIN_COUNT = "kohane2_coin_count";
	private static readonly string SAVE_KEY_TREASURE_BOX_COLOR = "treasure_box_color";
	private static readonly string SAVE_KEY_TREASURE_ITEM_KIND = "treasure_item_kind";
	//************獲取的item 1~30ステージ*************
	private static readonly string[,] SAVE_KEY_TREASURE_GETITEM_LIST =
	{
		{"treasure_getitem01_list00","treasure_getitem02_list00","treasure_getitem03_list00"},
		{"treasure_getitem01_list01","treasure_getitem02_list01","treasure_getitem03_list01"},
		{"treasure_getitem01_list02","treasure_getitem02_list02","treasure_getitem03_list02"},
		{"treasure_getitem01_list03","treasure_getitem02_list03","treasure_getitem03_list03"},
		{"treasure_getitem01_list04","treasure_getitem02_list04","treasure_getitem03_list04"},
		{"treasure_getitem01_list05","treasure_getitem02_list05","treasure_getitem03_list05"},
		{"treasure_getitem01_list06","treasure_getitem02_list06","treasure_getitem03_list06"},
		{"treasure_getitem01_list07","treasure_getitem02_list07","treasure_getitem03_list07"},
		{"treasure_getitem01_list08","treasure_getitem02_list08","treasure_getitem03_list08"},
		{"treasure_getitem01_list09","treasure_getitem02_list09","treasure_getitem03_list09"},
		{"treasure_getitem01_list10","treasure_getitem02_list10","treasure_getitem03_list10"},
		{"treasure_getitem01_list11","treasure_getitem02_list11","treasure_getitem03_list11"},
		{"treasure_getitem01_list12","treasure_getitem02_list12","treasure_getitem03_list12"},
		{"treasure_getitem01_list13","treasure_getitem02_list13","treasure_getitem03_list13"},
		{"treasure_getitem01_list14","treasure_getitem02_list14","treasure_getitem03_list14"},
		{"treasure_getitem01_list15","treasure_getitem02_list15","treasure_getitem03_list15"},
		{"treasure_getitem01_list16","treasure_getitem02_list16","treasure_getitem03_list16"},
		{"treasure_getitem01_list17","treasure_getitem02_list17","treasure_getitem03_list17"},
		{"treasure_getitem01_list18","treasure_getitem02_list18","treasure_getitem03_list18"},
		{"treasure_getitem01_list19","treasure_getitem02_list19","treasure_getitem03_list19"},
		{"treasure_getitem01_list20","treasure_getitem02_list20","treasure_getitem03_list20"},
		{"treasure_getitem01_list21","treasure_getitem02_list21","treasure_getitem03_list21"},
		{"treasure_getitem01_list22","treasure_getitem02_list22","treasure_getitem03_list22"},
		{"treasure_getitem01_list23","treasure_getitem02_list23","treasure_getitem03_list23"},
		{"treasure_getitem01_list24","treasure_getitem02_list24","treasure_getitem03_list24"},
		{"treasure_getitem01_list25","treasure_getitem02_list25","treasure_getitem03_list25"},
		{"treasure_getitem01_list26","treasure_getitem02_list26","treasure_getitem03_list26"},
		{"treasure_getitem01_list27","treasure_getitem02_list27","treasure_getitem03_list27"},
		{"treasure_getitem01_list28","treasure_getitem02_list28","treasure_getitem03_list28"},
		{"treasure_getitem01_list29","treasure_getitem02_list29","treasure_getitem03_list29"},
		{"treasure_getitem01_list30","treasure_getitem02_list30","treasure_getitem03_list30"},
	};
	//************獲取的新item 1~30ステージ*************
	private static readonly string[,] SAVE_KEY_TREASURE_NEWGETITEM_LIST =
	{
		{"treasure__new_getitem01_list00","treasure_new_getitem02_list00","treasure__new_getitem03_list00"},
		{"treasure__new_getitem01_list01","treasure_new_getitem02_list01","treasure__new_getitem03_list01"},
		{"treasure__new_getitem01_list02","treasure_new_getitem02_list02","treasure__new_getitem03_list02"},
		{"treasure__new_getitem01_list03","treasure_new_getitem02_list03","treasure__new_getitem03_list03"},
		{"treasure__new_getitem01_list04","treasure_new_getitem02_list04","treasure__new_getitem03_list04"},
		{"treasure__new_getitem01_list05","treasure_new_getitem02_list05","treasure__new_getitem03_list05"},
		{"treasure__new_getitem01_list06","treasure_new_getitem02_list06","treasure__new_getitem03_list06"},
		{"treasure__new_getitem01_list07","treasure_new_getitem02_list07","treasure__new_getitem03_list07"},
		{"treasure__new_getitem01_list08","treasure_new_getitem02_list08","treasure__new_getitem03_list08"},
		{"treasure__new_getitem01_list09","treasure_new_getitem02_list09","treasure__new_getitem03_list09"},
		{"treasure__new_getitem01_list10","treasure_new_getitem02_list10","treasure__new_getitem03_list10"},
		{"treasure__new_getitem01_list11","treasure_new_getitem02_list11","treasure__new_getitem03_list11"},
		{"treasure__new_getitem01_list12","treasure_new_getitem02_list12","treasure__new_getitem03_list12"},
		{"treasure__new_getitem01_list13","treasure_new_getitem02_list13","treasure__new_getitem03_list13"},
		{"treasure__new_getitem01_list14","treasure_new_getitem02_list14","treasure__new_getitem03_list14"},
		{"treasure__new_getitem01_list15","treasure_new_getitem02_list15","treasure__new_getitem03_list15"},
		{"treasure__new_getitem01_list16","treasure_new_getitem02_list16","treasure__new_getitem03_list16"},
		{"treasure__new_getitem01_list17","treasure_new_getitem02_list17","treasure__new_getitem03_list17"},
		{"treasure__new_getitem01_list18","treasure_new_getitem02_list18","treasure__new_getitem03_list18"},
		{"treasure__new_getitem01_list19","treasure_new_getitem02_list19","treasure__new_getitem03_list19"},
		{"treasure__new_getitem01_list20","treasure_new_getitem02_list20","treasure__new_getitem03_list20"},
		{"treasure__new_getitem01_list21","treasure_new_getitem02_list21","treasure__new_getitem03_list21"},
		{"treasure__new_getitem01_list22","treasure_new_getitem02_list22","treasure__new_getitem03_list22"},
		{"treasure__new_getitem01_list23","treasure_new_getitem02_list23","treasure__new_getitem03_list23"},
		{"treasure__new_getitem01_list24","treasure_new_getitem02_list24","treasure__new_getitem03_list24"},
		{"treasure__new_getitem01_list25","treasure_new_getitem02_list25","treasure__new_getitem03_list25"},
		{"treasure__new_getitem01_list26","treasure_new_getitem02_list26","treasure__new_getitem03_list26"},
		{"treasure__new_getitem01_list27","treasure_new_getitem02_list27","treasure__new_getitem03_list27"},
		{"treasure__new_getitem01_list28","treasure_new_getitem02_list28","treasure__new_getitem03_list28"},
		{"treasure__new_getitem01_list29","treasure_new_getitem02_list29","treasure__new_getitem03_list29"},
		{"treasure__new_getitem01_list30","treasure_new_getitem02_list30","treasure__new_getitem03_list30"},
	};
	private static readonly string SAVE_KEY_TREASURE_YOKOKU_KIND = "treasure_yokoku_kind";
	/// <summary>
	/// Kept apart from the running coin total; saveGetCoinNum and the coin-count methods never
	/// touch each other's key.
	/// </summary>
	private static readonly string SAVE_KEY_TREASURE_GETCOIN_NUM = "treasure_getcoin_num";
	
	/// <summary>
	/// Twenty-six keys indexed 0 to 25 by costume number; an index outside that range throws
	/// IndexOutOfRangeException before PlayerPrefs is touched.
	/// </summary>
	private static readonly string[] SAVE_KEY_TREASURE_GET_COSTUME_LIST =
	{
		"costume_list00","costume_list01","costume_list02","costume_list03","costume_list04","costume_list05","costume_list06",
		"costume_list07","costume_list08","costume_list09","costume_list10","costume_list11","costume_list12","costume_list13",
		"costume_list14","costume_list15","costume_list16","costume_list17","costume_list18","costume_list19","costume_list20",
		"costume_list21","costume_list22","costume_list23","costume_list24","costume_list25"
	};
	//衣装パワー系
	private static readonly string SAVE_KEY_COSTUME_POWER_SPEED = "costume_power_speed";
	private static readonly string SAVE_KEY_COSTUME_POWER_JUMP = "costume_power_jump";
	private static readonly string SAVE_KEY_COSTUME_POWER_LIFE = "costume_power_life";
	private static readonly string SAVE_KEY_COSTUME_POWER_TIME = "costume_power_time";
	//アイテムパワー＆リザルト系
	private static readonly string SAVE_KEY_ITEM_POWER_T_DRINK = "costume_power_upper_t_drink";
	private static readonly string SAVE_KEY_ITEM_POWER_UP_TIMER ="costume_power_hopup_timer";
	private static readonly string SAVE_KEY_ITEM_POWER_STAND = "costume_power_stand";
	private static readonly string SAVE_KEY_ITEM_POWER_COIN_WORLD = "costume_power_coin_world";
	/// <summary>
	/// Holds the item kind handed on to the result step; it is written by saveLotExpendItem and
	/// read by loadLotExpendItem.
	/// </summary>
	private static readonly string SAVE_KEY_LOT_EXPEND_ITEM_RESULT = "costume_expend_item_result";
	//セレクトアイテム用
	private static readonly string SAVE_KEY_ITEM_SELECT_T_DRINK = "costume_select_upper_t_drink";
	/// <summary>
	/// The select keys act as flags: they are written as 1 and read by presence only, so only their
	/// delete methods clear them.
	/// </summary>
	private static readonly string SAVE_KEY_ITEM_SELECT_UP_TIMER = "costume_select_hopup_timer";
	private static readonly string SAVE_KEY_ITEM_SELECT_STAND = "costume_select_stand";
	private static readonly string SAVE_KEY_ITEM_SELECT_COIN_WORLD = "costume_select_coin_world";
	
	//シナリオ再生済みリスト
	private static readonly string[] SAVE_KEY_SCENARIO_LIST =
	{
		"Scenario_list00","Scenario_list01","Scenario_list02",
		"Scenario_list03","Scenario_list04","Scenario_list05",
		"Scenario_list06","Scenario_list07"
	};
	
	/// <summary>
	/// Float with a default of 0 when nothing has been saved.
	/// </summary>
	private static readonly string SAVE_KEY_SCROLL_POSITION = "scroll_position";
	
	/// <summary>
	/// Jump power, move speed limit, accelerating power and arrow speed limit use this style of
	/// base key with "[index]" appended; the no-damage and joypad keys are used without an index.
	/// </summary>
	private static readonly string SAVE_KEY_DEBUG_GROOM_PARAMETER_JUMP_POWER = "debug_groom_parameter_jump_power";
	private static readonly string SAVE_KEY_DEBUG_GROOM_PARAMETER_MOVE_SPEED_LIMIT = "debug_groom_parameter_move_speed_limit";
	private static readonly string SAVE_KEY_DEBUG_GROOM_PARAMETER_MOVE_ACCELERATING_POWER = "debug_groom_parameter_move_accelerating_power";
	private static readonly string SAVE_KEY_DEBUG_GROOM_PARAMETER_NO_DAMAGE = "debug_groom_parameter_no_damage";
	private static readonly string SAVE_KEY_DEBUG_GROOM_PARAMETER_ARROW_SPEED_LIMIT = "debug_groom_parameter_arrow_speed_limit";
	private static readonly string SAVE_KEY_DEBUG_GROOM_PARAMETER_JOYPAD_SENSITIVITY_POSITIVE = "debug_groom_parameter_joypad_sensitivity_positive";
	private static readonly string SAVE_KEY_DEBUG_GROOM_PARAMETER_JOYPAD_SENSITIVITY_NEGATIVE = "debug_groom_parameter_joypad_sensitivity_negative";

    // Save Key for Serial code
    private static readonly string SAVE_KEY_SERIALCODE = "save_key_serial_code";

    // Save Key for Version num
    private static readonly string SAVE_KEY_VERSION_UP_NOTICE_VERSION_NUMBER = "version_up_notice_version_number";

    // save
    public static void saveSelectedStage(string stageFile)
	{
		PlayerPrefs.SetString(SAVE_KEY_SELECTED_STAGE, stageFile);
	}
	
	// load
	public static string loadSelectedStage()
	{
		// An empty string tells the caller that no stage has been saved yet.
		string str = string.Empty;
		
		if (PlayerPrefs.HasKey(SAVE_KEY_SELECTED_STAGE))
		{
			str = PlayerPrefs.GetString(SAVE_KEY_SELECTED_STAGE);
		}
		return str;
	}
	
	// save
	public static void saveSelectedStageNumber(int stageNumber)
	{
		PlayerPrefs.SetInt(SAVE_KEY_SELECTED_STAGE_NUMBER, stageNumber);
	}
	
	// load
	public static int loadSelectedStageNumber()
	{
		// Returns 0 when no stage number has been saved.
		int number = 0;
		
		if (PlayerPrefs.HasKey(SAVE_KEY_SELECTED_STAGE_NUMBER))
		{
			number = PlayerPrefs.GetInt(SAVE_KEY_SELECTED_STAGE_NUMBER);
		}
		return number;
	}
	
	// load
	public static TreasureButton.COSTUME loadCurrentCostume()
	{
		// COSTUME_NUM_01 is the fallback when nothing is saved.
		TreasureButton.COSTUME costume = TreasureButton.COSTUME.COSTUME_NUM_01;
		
		if (PlayerPrefs.HasKey(SAVE_KEY_CURRENT_COSTUME))
		{
			// The stored int is cast back with no range check, so an int that matches no COSTUME
			// member still comes back as that numeric enum value.
			costume = (TreasureButton.COSTUME)PlayerPrefs.GetInt(SAVE_KEY_CURRENT_COSTUME);
		}
		return costume;
	}
	
	// save
	public static void saveCurrentCostume(TreasureButton.COSTUME costume)
	{
		// The enum is stored as its underlying int, so renumbering or reordering COSTUME members
		// changes what already saved numbers mean.
		PlayerPrefs.SetInt(SAVE_KEY_CURRENT_COSTUME, (int)costume);
	}
	
	// load
	public static bool loadPlayedTutorialInWorld()
	{
		bool bRes = false;
		string key = SAVE_KEY_PLAYED_TUTORIAL_IN_WORLD;
		if (PlayerPrefs.HasKey(key))
		{
			// Any nonzero int counts as played. savePlayedTutorialInWorld writes 1, and only
			// deletPlayedTutorialInWorld brings this back to false.
			bRes = (PlayerPrefs.GetInt(key) != 0);
		}
	
		return bRes;
	}
	
	// save
	public static void savePlayedTutorialInWorld()
	{
		PlayerPrefs.SetInt(SAVE_KEY_PLAYED_TUTORIAL_IN_WORLD, 1);
	}

	// delete
	public static void deletPlayedTutorialInWorld()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_PLAYED_TUTORIAL_IN_WORLD);
	}


	//***************** ステージの種類セーブ ****************
	// save
	public static void saveStageKind(int stageNum)
	{
		// Maps stage ranges to a group: 1 to 10 gives 0, 11 to 20 gives 1, 21 to 30 gives 2, so
		// stage 15 stores 1. A number of 0 or less, or above 30, writes nothing and leaves any
		// earlier group in place.
		if(stageNum > 0 && stageNum <= 10)
		{
			PlayerPrefs.SetInt(SAVE_KEY_STAGE_KIND, 0);
		}
		else if(stageNum > 10 && stageNum <= 20)
		{
			PlayerPrefs.SetInt(SAVE_KEY_STAGE_KIND, 1);
		}
		else if(stageNum > 20 && stageNum <= 30)
		{
			PlayerPrefs.SetInt(SAVE_KEY_STAGE_KIND, 2);
		}
	}
	
	// delete
	public static void deletStageKind()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_STAGE_KIND);
	}
	
	// load
	public static int loadStageKind()
	{
		// The fallback 0 is the same value stored for stages 1 to 10, so a missing key reads the
		// same as the first group.
		int stageKind = 0;
		string key = SAVE_KEY_STAGE_KIND;
		if (PlayerPrefs.HasKey(key))
		{
			stageKind = PlayerPrefs.GetInt(key);
		}
		
		return stageKind;
	}
	
	
	//***************** 1-10ならば0,11-20ならば1,21-30ならば2を入れてseveしましょう ****************
	public static void saveStageKindSceneWorld(int kindNum)
	{
		// Stored without any range check; the caller must already hold the group number.
		PlayerPrefs.SetInt(SAVE_KEY_STAGE_KIND_SCENE_WORLD, kindNum);
	}
	
	// delete
	public static void deletStageKindSceneWorld()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_STAGE_KIND_SCENE_WORLD);
	}
	
	// load
	public static int loadStageKindSceneWorld()
	{
		int stageKind = 0;
		string key = SAVE_KEY_STAGE_KIND_SCENE_WORLD;
		if (PlayerPrefs.HasKey(key))
		{
			stageKind = PlayerPrefs.GetInt(key);
		}
		
		return stageKind;
	}
	
	// load
	public static bool loadPlayedScenarioInWorld(int ScenarioINum)
	{
		bool bRes = false;
		// The list has eight keys, so valid numbers are 0 to 7; others throw
		// IndexOutOfRangeException.
		string key = SAVE_KEY_SCENARIO_LIST[ScenarioINum];
		if (PlayerPrefs.HasKey(key))
		{
			bRes = (PlayerPrefs.GetInt(key) != 0);
		}
		
		return bRes;
	}
	
	// save
	public static void savePlayedScenarioInWorld(int ScenarioINum)
	{
		// Writes 1, which the loader reads as played because it is nonzero.
		PlayerPrefs.SetInt(SAVE_KEY_SCENARIO_LIST[ScenarioINum], 1);
	}
	
	// delete
	public static void deletPlayedScenarioInWorld(int ScenarioINum)
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_SCENARIO_LIST[ScenarioINum]);
	}
	

	//***************** シリアルコードSaveLoad タイトルシーン用 ****************
	// load
	public static bool loadSerialCode()
	{
		bool bRes = false;
		string key = SAVE_KEY_SERIALCODE;
		if (PlayerPrefs.HasKey(key))
		{
			// Same nonzero-int flag pattern as the tutorial flag; saveSerialCode sets it and
			// deletSerialCode clears it.
			bRes = (PlayerPrefs.GetInt(key) != 0);
		}
		
		return bRes;
	}
	
	// save
	public static void saveSerialCode()
	{
		PlayerPrefs.SetInt(SAVE_KEY_SERIALCODE, 1);
	}

	// delete
	public static void deletSerialCode()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_SERIALCODE);
	}

	// save
	public static void saveSoundVolumeBgm(float volume)
	{
		PlayerPrefs.SetFloat(SAVE_KEY_SOUND_VOLUME_BGM, volume);
	}
	
	// load
	public static float loadSoundVolumeBgm()
	{
		// Volumes fall back to 1.0 when unset; saved values come back exactly as stored, with no
		// clamping.
		float volume = 1.0f;
		string key = SAVE_KEY_SOUND_VOLUME_BGM;
		if (PlayerPrefs.HasKey(key))
		{
			volume = PlayerPrefs.GetFloat(key);
		}
		
		return volume;
	}
	
	// save
	public static void saveSoundVolumeSe(float volume)
	{
		PlayerPrefs.SetFloat(SAVE_KEY_SOUND_VOLUME_SE, volume);
	}
	
	// load
	public static float loadSoundVolumeSe()
	{
		// Same 1.0 fallback as the BGM volume, kept under its own key.
		float volume = 1.0f;
		string key = SAVE_KEY_SOUND_VOLUME_SE;
		if (PlayerPrefs.HasKey(key))
		{
			volume = PlayerPrefs.GetFloat(key);
		}
		
		return volume;
	}
	
	// save
	public static void saveSoundVolumeVoice(float volume)
	{
		PlayerPrefs.SetFloat(SAVE_KEY_SOUND_VOLUME_VOICE, volume);
	}
	
	// load
	public static float loadSoundVolumeVoice()
	{
		// Same 1.0 fallback, under the voice key.
		float volume = 1.0f;
		string key = SAVE_KEY_SOUND_VOLUME_VOICE;
		if (PlayerPrefs.HasKey(key))
		{
			volume = PlayerPrefs.GetFloat(key);
		}
		return volume;
	}
	
	// save
	public static void saveStageRecord(int number, StagePlayRecord spr)
	{
		// The record is turned into a dictionary, serialized to a JSON string with MiniJSON and
		// stored under the bracketed key, so stage 7 writes "kohane2_stage_record[7]".
		PlayerPrefs.SetString(SAVE_KEY_KOHANE2_STAGE_RECORD + "[" + number + "]", MiniJSON.Json.Serialize( spr.toSaveDataDictionary() ));
	}
	
	// load
	public static StagePlayRecord loadStageRecord(int number)
	{
		// A new empty record is the result when no entry exists; when the key is present,
		// StagePlayRecord.fromSaveDataString parses the stored JSON and replaces it.
		StagePlayRecord spr = new StagePlayRecord();

		string key = SAVE_KEY_KOHANE2_STAGE_RECORD + "[" + number + "]";
		if (PlayerPrefs.HasKey(key))
		{
			spr = StagePlayRecord.fromSaveDataString( PlayerPrefs.GetString(key) );
		}
		
		return spr;
	}
	
	// save
	public static void saveCoinCount(int count)
	{
		PlayerPrefs.SetInt(SAVE_KEY_KOHANE2_COIN_COUNT, count);
	}
	
	// load
	public static int loadCoinCount()
	{
		// Returns 0 coins when none have been saved.
		int count = 0;
		string key = SAVE_KEY_KOHANE2_COIN_COUNT;
		if (PlayerPrefs.HasKey(key))
		{
			count = PlayerPrefs.GetInt(key);
		}
		
		return count;
	}
	
	// add
	public static void addCoinCount(int addCoin)
	{
		// Read-modify-write on the saved total. The test is written as addCoin > MaxValue - count
		// so that count + addCoin is never computed past the cap. If count is MaxValue - 5, adding
		// 7 stores MaxValue and adding 3 stores MaxValue - 2.
		int count = loadCoinCount();
		
		if( addCoin > CoinDisplay.MaxValue - count )
		{
			count = CoinDisplay.MaxValue;
		}
		else
		{
			// A negative addCoin always lands here and lowers the total; this branch has no floor
			// at zero.
			count += addCoin;
		}
		
		saveCoinCount(count);
	}
	
	public static void subCoinCount(int subCoin)
	{
		int count = loadCoinCount();
		
		// Clamps at zero: with count 10, subtracting 4 stores 6, subtracting 10 stores 0, and
		// subtracting 15 stores 0 rather than -5.
		if( 0 >= count - subCoin)
		{
			count = 0;
		}
		else
		{
			count -= subCoin;
		}
		
		saveCoinCount(count);
	}
	
	//***************** 宝箱save ****************
	// save
	public static void saveBoxColor(int color)
	{
		// Plain int under one key, with a fallback of 0 in loadBoxColor.
		PlayerPrefs.SetInt(SAVE_KEY_TREASURE_BOX_COLOR, color);
	}
	
	// delete
	public static void deletBoxColor()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_BOX_COLOR);
	}
	
	// load
	public static int loadBoxColor()
	{
		int boxColor = 0;
		string key = SAVE_KEY_TREASURE_BOX_COLOR;
		if (PlayerPrefs.HasKey(key))
		{
			boxColor = PlayerPrefs.GetInt(key);
		}
		
		return boxColor;
	}
	
	//*******************************宝箱で獲得したItemの種類と獲得したかどうかを保存する *************************************************
	// save 種類
	public static void saveItemKind(int kind)
	{
		// Plain int with a fallback of 0; it is separate from the per-stage acquired marks below.
		PlayerPrefs.SetInt(SAVE_KEY_TREASURE_ITEM_KIND, kind);
	}
	
	// delete 種類
	public static void deletItemKind()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_ITEM_KIND);
	}
	
	// load 種類
	public static int loadItemKind()
	{
		int kind = 0;
		string key = SAVE_KEY_TREASURE_ITEM_KIND;
		if (PlayerPrefs.HasKey(key))
		{
			kind = PlayerPrefs.GetInt(key);
		}
		return kind;
	}
	
	// save 獲得したかどうか
	public static void saveGetItemKind(int stage,int rank)
	{
		// Rows are stages 0 to 30 and columns are ranks 0 to 2; indices outside those bounds
		// throw. The value 1 is written, but only the key's presence is ever checked.
		PlayerPrefs.SetInt(SAVE_KEY_TREASURE_GETITEM_LIST[stage,rank], 1);
	}
	
	// load 獲得したかどうか
	public static bool loadGetItemKind(int stage,int rank)
	{
		bool boolRes = false;
		// Presence alone means acquired, whatever int is stored.
		string key = SAVE_KEY_TREASURE_GETITEM_LIST[stage,rank];
		if (PlayerPrefs.HasKey(key))
		{
			boolRes = true;
		}
		return boolRes;
	}
	
	// delete 獲得したかどうか
	public static void deletGetItemKind(int stage,int rank)
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_GETITEM_LIST[stage,rank]);
	}
	
	// delete 獲得したかどうか(全部)
	public static void deletAllGetItemKind()
	{
		// Clears rows 1 to 30 for each of the three ranks, which is 90 keys; row 0 is not visited,
		// so its marks stay in place.
		for(var l = 0;l < 3;l++)
		{
			for(var i = 1;i <= 30;i++)
			{
				PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_GETITEM_LIST[i,l]);
			}
		}
	}
	
	//***************************新着アイテム***************
	// save 獲得したかどうか
	public static void saveNewGetItemKind(int stage,int rank)
	{
		// Uses its own key table with the same stage-by-rank layout, so marking an item as new
		// does not mark it as acquired, and the reverse is also true.
		PlayerPrefs.SetInt(SAVE_KEY_TREASURE_NEWGETITEM_LIST[stage,rank], 1);
	}
	
	// load 獲得したかどうか
	public static bool loadNewGetItemKind(int stage,int rank)
	{
		bool boolRes = false;
		// Presence alone means marked as new.
		string key = SAVE_KEY_TREASURE_NEWGETITEM_LIST[stage,rank];
		if (PlayerPrefs.HasKey(key))
		{
			boolRes = true;
		}
		return boolRes;
	}
	
	// delete 獲得したかどうか
	public static void deletNewGetItemKind(int stage,int rank)
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_NEWGETITEM_LIST[stage,rank]);
	}
	
	// delete 獲得したかどうか(全部)
	public static void deletAllNewGetItemKind()
	{
		// Same loop as deletAllGetItemKind: rows 1 to 30 times three ranks; row 0 is not cleared.
		for(var l = 0;l < 3;l++)
		{
			for(var i = 1;i <= 30;i++)
			{
				PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_NEWGETITEM_LIST[i,l]);
			}
		}
	}
	
	
	//*******************************Zあたり予告の種類を保存する *************************************************
	// save 種類
	public static void saveYokokuKind(int kind)
	{
		// Plain int with a fallback of 0 in loadYokokuKind.
		PlayerPrefs.SetInt(SAVE_KEY_TREASURE_YOKOKU_KIND, kind);
	}
	
	// delete 種類
	public static void deletYokokuKind()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_YOKOKU_KIND);
	}
	
	// load 種類
	public static int loadYokokuKind()
	{
		int kind = 0;
		string key = SAVE_KEY_TREASURE_YOKOKU_KIND;
		if (PlayerPrefs.HasKey(key))
		{
			kind = PlayerPrefs.GetInt(key);
		}
		return kind;
	}

	
	//*******************************Coinの数を保存する *************************************************
	// save
	public static void saveGetCoinNum(int num)
	{
		// Stored as given; it has no effect on the running coin total under kohane2_coin_count.
		PlayerPrefs.SetInt(SAVE_KEY_TREASURE_GETCOIN_NUM, num);
	}
	
	// delete
	public static void deletGetCoinNum()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_GETCOIN_NUM);
	}
	
	// load
	public static int loadGetCoinNum()
	{
		int num = 0;
		string key = SAVE_KEY_TREASURE_GETCOIN_NUM;
		if (PlayerPrefs.HasKey(key))
		{
			num = PlayerPrefs.GetInt(key);
		}
		return num;
	}
	
	//*********************受け取った衣装を保存（一度きり）*******************
	// save 獲得したかどうか
	public static void saveGetCostume( int costumeNum )
	{
		// Marks costume costumeNum (0 to 25) as received by creating its key.
		PlayerPrefs.SetInt(SAVE_KEY_TREASURE_GET_COSTUME_LIST[costumeNum], 1);
	}
	
	// load 獲得したかどうか
	public static bool loadGetCostume( int costumeNum )
	{
		bool boolRes = false;
		// Presence alone means received; deletGetCostume or deletAllGetCostume clears it.
		string key = SAVE_KEY_TREASURE_GET_COSTUME_LIST[costumeNum];
		if (PlayerPrefs.HasKey(key))
		{
			boolRes = true;
		}
		
		return boolRes;
	}
	
	// delete 獲得したかどうか
	public static void deletGetCostume( int costumeNum )
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_GET_COSTUME_LIST[costumeNum]);
	}
	
	// delete 獲得したかどうか(全部)
	public static void deletAllGetCostume()
	{
		// Deletes indices 2 through 25, which is 24 keys; entries 0 and 1 are left alone, so
		// loadGetCostume still reports them if they had been saved.
		for( var i = 2; i < 26; i++ )
		{
			PlayerPrefs.DeleteKey(SAVE_KEY_TREASURE_GET_COSTUME_LIST[ i ]);
		}
	}
	
	// save 衣装スピード
	public static void saveCostumePowreSpeed(int speed)
	{
		// Costume power values are stored raw, with no clamping; each loader falls back to 0.
		PlayerPrefs.SetInt(SAVE_KEY_COSTUME_POWER_SPEED, speed);
	}
	
	// load 衣装スピード
	public static int loadCostumePowreSpeed()
	{
		int speed = 0;
		string key = SAVE_KEY_COSTUME_POWER_SPEED;
		if (PlayerPrefs.HasKey(key))
		{
			speed = PlayerPrefs.GetInt(key);
		}
		
		return speed;
	}

	
	// delet 衣装スピード
	public static void deletCostumePowreSpeed()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_COSTUME_POWER_SPEED);
	}
	
	// save 衣装ジャンプ力
	public static void saveCostumePowreJump(int jump)
	{
		// Same raw storage as speed, under the jump key.
		PlayerPrefs.SetInt(SAVE_KEY_COSTUME_POWER_JUMP, jump);
	}
	
	// load 衣装ジャンプ力
	public static int loadCostumePowreJump()
	{
		int jump = 0;
		string key = SAVE_KEY_COSTUME_POWER_JUMP;
		if (PlayerPrefs.HasKey(key))
		{
			jump = PlayerPrefs.GetInt(key);
		}
		
		return jump;
	}

	
	// delet 衣装ジャンプ力
	public static void deletCostumePowreJump()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_COSTUME_POWER_JUMP);
	}
	
	// save 衣装時間
	public static void saveCostumePowreTime(int time)
	{
		// Same raw storage, under the time key.
		PlayerPrefs.SetInt(SAVE_KEY_COSTUME_POWER_TIME, time);
	}
	
	// load 衣装時間
	public static int loadCostumePowreTime()
	{
		int time = 0;
		string key = SAVE_KEY_COSTUME_POWER_TIME;
		if (PlayerPrefs.HasKey(key))
		{
			time = PlayerPrefs.GetInt(key);
		}
		return time;
	}
	
	
	// delet 衣装時間
	public static void deletCostumePowreTime()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_COSTUME_POWER_TIME);
	}
	
	// save 衣装ライフ
	public static void saveCostumePowreLife(int life)
	{
		// Same raw storage, under the life key.
		PlayerPrefs.SetInt(SAVE_KEY_COSTUME_POWER_LIFE, life);
	}
	
	// load 衣装ライフ
	public static int loadCostumePowreLife()
	{
		int life = 0;
		string key = SAVE_KEY_COSTUME_POWER_LIFE;
		if (PlayerPrefs.HasKey(key))
		{
			life = PlayerPrefs.GetInt(key);
		}
		return life;
	}
	
	
	// delet 衣装ライフ
	public static void deletCostumePowreLife()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_COSTUME_POWER_LIFE);
	}

	
	//************アイテムT-dリンク～スタンド***********
	// save 獲得数
	public static void saveGetUpTDrink()
	{
		// Keeps the count at 99 or below: it goes up by one only while it is under 99, so at 99
		// the call does nothing. The key is read twice, once for the test and once for the new
		// value.
		if(loadUpTDrink() < 99)
		{
			PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_T_DRINK,(loadUpTDrink()+1));
		}
	}

	public static void saveMinusUpTDrink()
	{
		// Keeps the count at 0 or above: at 0 nothing is written, so a key that was never set
		// stays absent.
		if(loadUpTDrink() > 0)
		{
			PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_T_DRINK,(loadUpTDrink()-1));
		}
	}
	
	// load 獲得数
	public static int loadUpTDrink()
	{
		int t_Drink = 0;
		string key = SAVE_KEY_ITEM_POWER_T_DRINK;
		if (PlayerPrefs.HasKey(key))
		{
			t_Drink = PlayerPrefs.GetInt(key);
		}
		
		return t_Drink;
	}
	
	// delet 獲得数
	public static void deletGetUpTDrink()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_ITEM_POWER_T_DRINK);
	}
	
	// save 選択
	public static void saveGetSelectUpTDrink()
	{
		// Selection flag written as 1 and read by presence; only deletGetSelectUpTDrink clears it.
		PlayerPrefs.SetInt(SAVE_KEY_ITEM_SELECT_T_DRINK, 1);
	}
	
	// load 選択
	public static bool loadGetSelectUpTDrink()
	{
		bool boolRes = false;
		string key = SAVE_KEY_ITEM_SELECT_T_DRINK;
		if (PlayerPrefs.HasKey(key))
		{
			boolRes = true;
		}
		
		return boolRes;
	}
	
	// delet 選択
	public static void deletGetSelectUpTDrink()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_ITEM_SELECT_T_DRINK);
	}

	//*** hopup_timer ****
	// save 獲得数
	public static void saveGetHopupTimer()
	{
		// Same 0 to 99 counter rule as the T drink count, under the timer key.
		if(loadHopupTimer() < 99)
		{
			PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_UP_TIMER,(loadHopupTimer()+1));
		}
	}

	public static void saveMinusHopupTimer()
	{
		// Lowers the timer count by one only while it is positive.
		if(loadHopupTimer() > 0)
		{
			PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_UP_TIMER,(loadHopupTimer()-1));
		}
	}
	
	// load 獲得数
	public static int loadHopupTimer()
	{
		int hopup_timer= 0;
		string key = SAVE_KEY_ITEM_POWER_UP_TIMER;
		if (PlayerPrefs.HasKey(key))
		{
			hopup_timer = PlayerPrefs.GetInt(key);
		}
		
		return hopup_timer;
	}
	
	// delet 獲得数
	public static void deletHopupTimer()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_ITEM_POWER_UP_TIMER);
	}
	
	// save 選択
	public static void saveGetSelectHopupTimer()
	{
		// Selection flag, read by presence only.
		PlayerPrefs.SetInt(SAVE_KEY_ITEM_SELECT_UP_TIMER, 1);
	}
	
	// load 選択
	public static bool loadGetSelectHopupTimer()
	{
		bool boolRes = false;
		string key = SAVE_KEY_ITEM_SELECT_UP_TIMER;
		if (PlayerPrefs.HasKey(key))
		{
			boolRes = true;
		}
		
		return boolRes;
	}
	
	// delet 選択
	public static void deletGetSelectHopupTimer()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_ITEM_SELECT_UP_TIMER);
	}
	
	//*** stand ****
	// save 獲得数
	public static void saveGetStand()
	{
		// Same capped increment, applied to the stand count.
		if(loadStand() < 99)
		{
			PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_STAND,(loadStand()+1));
		}
	}

	public static void saveMinusStand()
	{
		// Lowers the stand count by one only while it is positive.
		if(loadStand() > 0)
		{
			PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_STAND,(loadStand()-1));
		}
	}
	
	// load 獲得数
	public static int loadStand()
	{
		int stand = 0;
		string key = SAVE_KEY_ITEM_POWER_STAND;
		if (PlayerPrefs.HasKey(key))
		{
			stand = PlayerPrefs.GetInt(key);
		}
		
		return stand;
	}
	
	// delet 獲得数
	public static void deletStand()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_ITEM_POWER_STAND);
	}
	
	// save 選択
	public static void saveGetSelectStand()
	{
		// Selection flag, read by presence only.
		PlayerPrefs.SetInt(SAVE_KEY_ITEM_SELECT_STAND, 1);
	}
	
	// load 選択
	public static bool loadGetSelectStand()
	{
		bool boolRes = false;
		string key = SAVE_KEY_ITEM_SELECT_STAND;
		if (PlayerPrefs.HasKey(key))
		{
			boolRes = true;
		}
		
		return boolRes;
	}
	
	// delet 選択
	public static void deletGetSelectStand()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_ITEM_SELECT_STAND);
	}
	
	//*** coin_world ****
	// save 獲得数
	public static void saveGetCoinWorld()
	{
		// Same capped increment, applied to the coin world count.
		if(loadCoinWorld() < 99)
		{
			PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_COIN_WORLD,(loadCoinWorld()+1));
		}
	}

	public static void saveMinusCoinWorld()
	{
		// Lowers the coin world count by one only while it is positive.
		if(loadCoinWorld() > 0)
		{
			PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_COIN_WORLD,(loadCoinWorld()-1));
		}
	}
	
	// load 獲得数
	public static int loadCoinWorld()
	{
		int coin_world = 0;
		string key = SAVE_KEY_ITEM_POWER_COIN_WORLD;
		if (PlayerPrefs.HasKey(key))
		{
			coin_world = PlayerPrefs.GetInt(key);
		}
		
		return coin_world;
	}
	
	// delet 獲得数
	public static void deletCoinWorld()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_ITEM_POWER_COIN_WORLD);
	}
	// save 選択
	public static void saveGetSelectCoinWorld()
	{
		// Selection flag, read by presence only.
		PlayerPrefs.SetInt(SAVE_KEY_ITEM_SELECT_COIN_WORLD, 1);
	}
	
	// load 選択
	public static bool loadGetSelectCoinWorld()
	{
		bool boolRes = false;
		string key = SAVE_KEY_ITEM_SELECT_COIN_WORLD;
		if (PlayerPrefs.HasKey(key))
		{
			boolRes = true;
		}
		
		return boolRes;
	}
	
	// delet 選択
	public static void deletGetSelectCoinWorld()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_ITEM_SELECT_COIN_WORLD);
	}
	
	// *******消費したアイテムをリザルトにわたすためのsave*********
	// save
	public static void saveLotExpendItem(int itemKind)
	{
		// Stores the consumed item kind for the result step; loadLotExpendItem returns 0 when it
		// is absent.
		PlayerPrefs.SetInt(SAVE_KEY_LOT_EXPEND_ITEM_RESULT, itemKind);
	}
	
	// load
	public static int loadLotExpendItem()
	{
		int itemNum = 0;
		string key = SAVE_KEY_LOT_EXPEND_ITEM_RESULT;
		if (PlayerPrefs.HasKey(key))
		{
			itemNum = PlayerPrefs.GetInt(key);
		}
		return itemNum;
	}
	
	// delet
	public static void deletExpendItem()
	{
		PlayerPrefs.DeleteKey(SAVE_KEY_LOT_EXPEND_ITEM_RESULT);
	}

	//チュートリアル用アイテム
	public static void saveGetUpTDrink02()
	{
		// Sets the count to 90 directly, replacing any earlier value and skipping the +1 path;
		// later saveGetUpTDrink calls can still raise it to 99.
		PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_T_DRINK,90);
	}

	public static void saveGetHopupTimer02()
	{
		// Same direct set to 90 for the timer count.
		PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_UP_TIMER,90);
	}

	public static void saveGetStand02()
	{
		// Same direct set to 90 for the stand count.
		PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_STAND,90);
	}

	public static void saveGetCoinWorld02()
	{
		// Same direct set to 90 for the coin world count.
		PlayerPrefs.SetInt(SAVE_KEY_ITEM_POWER_COIN_WORLD,90);
	}	
	
	public static void saveScrollPosition(float pos)
	{
		// Saved as a float; loadScrollPosition returns 0 until this has been called.
		PlayerPrefs.SetFloat(SAVE_KEY_SCROLL_POSITION, pos);
	}
	
	public static float loadScrollPosition()
	{
		float pos = 0.0f;
		string key = SAVE_KEY_SCROLL_POSITION;
		if (PlayerPrefs.HasKey(key))
		{
			pos = PlayerPrefs.GetFloat(key);
		}
		return pos;
	}
	
	public static void deletScrollPosition()
	{
		// After this delete, loadScrollPosition goes back to 0.
		PlayerPrefs.DeleteKey(SAVE_KEY_SCROLL_POSITION);
	}

    // バージョンアップお知らせ
    public static void saveNoticedVersionNumber(string versionNumber)
    {
        PlayerPrefs.SetString(SAVE_KEY_VERSION_UP_NOTICE_VERSION_NUMBER, versionNumber);
    }

    public static string loadNoticedVersionNumber()
    {
        // The GetString overload with a default value returns an empty string when the key is
        // missing, so no HasKey check is needed here.
        return PlayerPrefs.GetString(SAVE_KEY_VERSION_UP_NOTICE_VERSION_NUMBER, string.Empty);
    }

    // debug
	public static float loadDebugGroomParameterJumpPower(int index)
	{
		float value = 0.0f;
		// Each index gets its own key, so index 2 reads "debug_groom_parameter_jump_power[2]".
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JUMP_POWER + "[" + index + "]";
		if (PlayerPrefs.HasKey(key))
		{
			value = PlayerPrefs.GetFloat(key);
		}
		else
		{
			// Built-in defaults for indices 0 to 9, so index 3 with no saved key gives 210.0. An
			// index outside 0 to 9 throws IndexOutOfRangeException, but only when no key is saved
			// for it.
			float[] valueList =
			{
				190.0f,
				200.0f,
				205.0f,
				210.0f,
				220.0f,
				240.0f,
				260.0f,
				280.0f,
				300.0f,
				320.0f
			};
			value = valueList[index];
		}
		return value;
	}

	public static void saveDebugGroomParameterJumpPower(int index, float value)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JUMP_POWER + "[" + index + "]";
		// A saved value overrides the table default for that index until
		// deleteDebugGroomParameterJumpPower removes it.
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void deleteDebugGroomParameterJumpPower(int index)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JUMP_POWER + "[" + index + "]";
		// After the delete, loading this index falls back to the built-in table.
		PlayerPrefs.DeleteKey(key);
	}


	public static float loadDebugGroomParameterMoveSpeedLimit(int index)
	{
		float value = 0.0f;
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_MOVE_SPEED_LIMIT + "[" + index + "]";
		if (PlayerPrefs.HasKey(key))
		{
			value = PlayerPrefs.GetFloat(key);
		}
		else
		{
			// Defaults rise by 1.0 per index, from 3.0 at index 0 to 12.0 at index 9; indices
			// outside 0 to 9 with no saved key throw.
			float[] valueList =
			{
				3.0f,
				4.0f,
				5.0f,
				6.0f,
				7.0f,
				8.0f,
				9.0f,
				10.0f,
				11.0f,
				12.0f
			};
			value = valueList[index];
		}
		return value;
	}
	
	public static void saveDebugGroomParameterMoveSpeedLimit(int index, float value)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_MOVE_SPEED_LIMIT + "[" + index + "]";
		// The saved value overrides the default until it is deleted.
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void deleteDebugGroomParameterMoveSpeedLimit(int index)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_MOVE_SPEED_LIMIT + "[" + index + "]";
		PlayerPrefs.DeleteKey(key);
	}


	public static float loadDebugGroomParameterMoveAcceleratingPower(int index)
	{
		float value = 0.0f;
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_MOVE_ACCELERATING_POWER + "[" + index + "]";
		if (PlayerPrefs.HasKey(key))
		{
			value = PlayerPrefs.GetFloat(key);
		}
		else
		{
			// Defaults rise by 0.5 per index from 2.5, so index 4 gives 4.5 and index 9 gives 7.0;
			// indices outside 0 to 9 with no saved key throw.
			float[] valueList =
			{
				2.5f,
				3.0f,
				3.5f,
				4.0f,
				4.5f,
				5.0f,
				5.5f,
				6.0f,
				6.5f,
				7.0f
			};
			value = valueList[index];
		}
		return value;
	}
	
	public static void saveDebugGroomParameterMoveAcceleratingPower(int index, float value)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_MOVE_ACCELERATING_POWER + "[" + index + "]";
		// The saved value overrides the default until it is deleted.
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void deleteDebugGroomParameterMoveAcceleratingPower(int index)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_MOVE_ACCELERATING_POWER + "[" + index + "]";
		PlayerPrefs.DeleteKey(key);
	}


	public static float loadDebugGroomParameterJoypadSensitivityPositive()
	{
		float value = 0.0f;
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JOYPAD_SENSITIVITY_POSITIVE;
		if (PlayerPrefs.HasKey(key))
		{
			value = PlayerPrefs.GetFloat(key);
		}
		else
		{
			// With no index, a single default of 0.04 is used whenever the key is unset.
			float defaultValue = 0.04f;
			value = defaultValue;
		}
		return value;
	}
	
	public static void saveDebugGroomParameterJoypadSensitivityPositive(float value)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JOYPAD_SENSITIVITY_POSITIVE;
		// A saved value overrides 0.04 until deleteDebugGroomParameterJoypadSensitivityPositive
		// removes it.
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void deleteDebugGroomParameterJoypadSensitivityPositive()
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JOYPAD_SENSITIVITY_POSITIVE;
		PlayerPrefs.DeleteKey(key);
	}


	public static float loadDebugGroomParameterJoypadSensitivityNegative()
	{
		float value = 0.0f;
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JOYPAD_SENSITIVITY_NEGATIVE;
		if (PlayerPrefs.HasKey(key))
		{
			value = PlayerPrefs.GetFloat(key);
		}
		else
		{
			// The fallback here is 0.5, different from the positive-side value.
			float defaultValue = 0.5f;
			value = defaultValue;
		}
		return value;
	}
	
	public static void saveDebugGroomParameterJoypadSensitivityNegative(float value)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JOYPAD_SENSITIVITY_NEGATIVE;
		// A saved value overrides 0.5 until it is deleted.
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void deleteDebugGroomParameterJoypadSensitivityNegative()
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_JOYPAD_SENSITIVITY_NEGATIVE;
		PlayerPrefs.DeleteKey(key);
	}
	
	
	public static float loadDebugGroomParameterNoDamage()
	{
		float value = 0.0f;
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_NO_DAMAGE;
		if (PlayerPrefs.HasKey(key))
		{
			value = PlayerPrefs.GetFloat(key);
		}
		else
		{
			// Unset, this reads as 7.0; it is stored and read as a float like the other debug
			// values.
			float defaultValue = 7.0f;
			value = defaultValue;
		}
		return value;
	}
	
	public static void saveDebugGroomParameterNoDamage(float value)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_NO_DAMAGE;
		// A saved value overrides 7.0 until deleteDebugGroomParameterNoDamage removes it.
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void deleteDebugGroomParameterNoDamage()
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_NO_DAMAGE;
		PlayerPrefs.DeleteKey(key);
	}


	public static float loadDebugGroomParameterArrowSpeedLimit(int index)
	{
		float value = 0.0f;
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_ARROW_SPEED_LIMIT + "[" + index + "]";
		if (PlayerPrefs.HasKey(key))
		{
			value = PlayerPrefs.GetFloat(key);
		}
		else
		{
			// Same default numbers as the move speed limit table, but stored under separate keys,
			// so editing one parameter never changes the other.
			float[] valueList =
			{
				3.0f,
				4.0f,
				5.0f,
				6.0f,
				7.0f,
				8.0f,
				9.0f,
				10.0f,
				11.0f,
				12.0f
			};
			value = valueList[index];
		}
		return value;
	}
	
	public static void saveDebugGroomParameterArrowSpeedLimit(int index, float value)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_ARROW_SPEED_LIMIT + "[" + index + "]";
		// The saved value overrides the default for this index until it is deleted.
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void deleteDebugGroomParameterArrowSpeedLimit(int index)
	{
		string key = SAVE_KEY_DEBUG_GROOM_PARAMETER_ARROW_SPEED_LIMIT + "[" + index + "]";
		// After the delete, loading this index falls back to the table; an index outside 0 to 9
		// then throws.
		PlayerPrefs.DeleteKey(key);
	}

}
