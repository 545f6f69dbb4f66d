/*
 * Holds the game's shared settings as static fields and enums, plus small lookups over them.
 * Static initialization builds snakeIAPs by calling GameBalance.getSnakeInfo for each listed snake
 * type. Every purchase lookup here scans that array linearly, so its entries decide which product
 * IDs map to which snake type numbers. initIAPs must run before IAPS is read, because IAPS stays
 * null until then. The achievement tables, leaderboard list and ad list each pair with a helper
 * method that has its own fallback for unknown input.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constants
{
	public enum eGraphicsQuality
	{
		Invalid = -1,
		Low,
		Med,
		High,
		Ultra
	}

	public static float[] ShadowDistances = new float[] { 33f, 58f };
	public static float KMH_TO_MILES = 0.62f;
	public const float MIN_FPS_LIMIT_FOR_MED_QUALITY = 40f;

	public enum eControl
	{
		Invalid = -1,
		Pro,
		DPAD,
	}

	public const int GRAPHIC_VERSION = 1;
	/// <summary>
	/// FPSCounter compares this against SystemInfo.systemMemorySize, in megabytes. Devices at or
	/// below it get a quality below High.
	/// </summary>
	public const int MIN_MEMORY_LIMIT_ANDROID = 1500;

	public enum eLayers
	{
		Default = 0,
		Obstacle = 8,
		Fruit = 9,
		SnakeHead = 10,
		SnakeElem = 11,
		Enemy = 12,
		Switch = 13,
		/// <summary>
		/// Unity supports 32 layers, numbered 0 to 31, so Max sits one past the last valid layer
		/// index.
		/// </summary>
		Max = 32
	}

	public enum eParticelType
	{
		FruitEat = 0,
		WallCrush,
		HeadHit,
		LootboxSmoke
	}

	public enum eSupportedLangs
	{
		/// <summary>
		/// These values start at 1, while LANG_NAME is zero-based and lists the names in the same
		/// order, so ENG matches LANG_NAME[0].
		/// </summary>
		ENG = 1,
		ESP = 2,
		BPORT = 3,
		ITA = 4,
		POL = 5,
		HUN = 6,
		FRA = 7,
		GER = 8,
	}

	public enum eScenes
	{
		Splash = 0,
		Game = 1,
		BasicLevel = 2,
		Asia = 3,
		Gambling = 4,
	}

	/// <summary>
	/// isAdEnabled tests membership in this array. The two eAds members missing from it always get
	/// false.
	/// </summary>
	public static eAds[] ADS =
	{
		eAds.ChartBoost,
		eAds.UnityAds,
		eAds.Vungle
	};
	public enum eAds
	{
		ChartBoost = 0,
		UnityAds = 1,
		Admob = 2,
		Vungle = 3,
		Facebook = 4,
	}

	public const int VERSION_CODE_INT = 23;
	public const int VERSION_1_1_1 = 21;
	public const int VERSION_1_0 = 0x0d;
	/// <summary>
	/// Concatenating with an empty string turns the integer into its decimal text, so 23 becomes
	/// "23".
	/// </summary>
	public static string VERSION_CODE = (VERSION_CODE_INT + string.Empty);
	public const string GOOGLE_PLAY_LIC_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	public const string ADMOB_STATIC_FULL_SCREEN_AD_ID = "YOUR_ADMOB_FULL_SCREEN_AD_UNIT_ID";
	public const string ADMOB_VIDEO_AD_ID = "YOUR_ADMOB_VIDEO_AD_UNIT_ID";
	public const string ADMOB_BANNER_AD_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string VUNGLE_APP_ID = "YOUR_VUNGLE_APP_ID";
	public const string VUNGLE_PLACEMENT_VIDEO_AD_ID = "YOUR_VUNGLE_VIDEO_PLACEMENT_ID";
	public const string VUNGLE_PLACEMENT_REW_VIDEO_AD_ID = "YOUR_VUNGLE_REWARDED_PLACEMENT_ID";
	public const string FB_AD_FULL_SCREEN_AD = "YOUR_FB_FULL_SCREEN_PLACEMENT_ID";
	public const string FB_AD_REWARDED_VIDEO_AD = "YOUR_FB_REWARDED_VIDEO_PLACEMENT_ID";
	public const string UNITY_GAME_ID = "YOUR_UNITY_GAME_ID";
	public const string MORE_GAMES_HTRP_URL = "market://details?id=com.pelrinia.highwaytrafficracer";
	public const string IAP_SNAKE_BLUE_RACER = "com.galnodex.blue_racer";
	public const string IAP_SNAKE_MILK_SNAKE = "com.galnodex.milk_snake";
	public const string IAP_SNAKE_RAT_SNAKE = "com.galnodex.rat_snake";
	public const string IAP_SNAKE_PYTHON = "com.galnodex.python";
	public const string IAP_SNAKE_CORN_SNAKE = "com.galnodex.corn_snake";
	public const string IAP_SNAKE_KINGSNAKE = "com.galnodex.king_snake";
	public const string IAP_SNAKE_SALT_MARSH = "com.galnodex.salt_marsh";
	public const string IAP_SNAKE_GARTER_SNAKE = "com.galnodex.garter_snake";
	public const string IAP_SNAKE_SAND_BOA = "com.galnodex.sand_boa";
	public const string IAP_SNAKE_CORAL_SNAKE = "com.galnodex.coral_snake";
	public const string IAP_SNAKE_COBRA = "com.galnodex.cobra";
	public const string IAP_SNAKE_TRAIN = "com.galnodex.train";
	public const string IAP_SNAKE_TRUCK = "com.galnodex.truck";
	public const string IAP_SNAKE_SUBWAY_SNAKE = "com.galnodex.subway_snake";
	public const string IAP_SNAKE_LIMOUSINE = "com.galnodex.limousine";
	public const string IAP_SNAKE_EASTER_BUNNIES = "com.galnodex.easter_bunnies";
	public const string IAP_SNAKE_DRAGON = "com.galnodex.dragon";
	public const string IAP_SNAKE_CONGA_LINE = "com.galnodex.conga_line";
	public const string IAP_SNAKE_SNAKE_UNKNOWN = "com.galnodex.snake_unknown";
	public const string IAP_SPECIAL_OFFER_1 = "com.galnodex.special_offer_1";
	public const float FULLSCREEN_AD_TIMER = 120f;
	public const float ADMOB_BANNER_REFRESH_TIME = 180f;
	public const float ADMOB_BANNER_REFRESH_TIME_INGAME = 360f;
	public const int VIDEO_AD_FREQUENCY = 4;
	/// <summary>
	/// 5f * 60f evaluates to 300f, in the same unit as the other timer values here.
	/// </summary>
	public const float SHOW_MORE_GAMES_TIMER = 5f * 60f;

	public enum eGalnoDexGames
	{
		HTRP = 1,
		BlockySnakes = 2
	}

	/// <summary>
	/// This stays null until initIAPs fills it.
	/// </summary>
	public static List<string> IAPS;

	/// <summary>
	/// Each entry pairs a snake type number (item) with a product ID, the name from GameBalance and
	/// a fixed title. Because this is a static initializer, GameBalance.getSnakeInfo runs for every
	/// entry on first access to Constants' statics.
	/// </summary>
	public static PurchaseInfo[] snakeIAPs = new PurchaseInfo[] 
	{
        new PurchaseInfo((int)eSnakeType.BlueRacer, IAP_SNAKE_BLUE_RACER, GameBalance.getSnakeInfo(eSnakeType.BlueRacer).name , "SNAKE - BLUE RACER"),
		new PurchaseInfo((int)eSnakeType.MilkSnake, IAP_SNAKE_MILK_SNAKE, GameBalance.getSnakeInfo(eSnakeType.MilkSnake).name, "SNAKE - MILK SNAKE"),
		new PurchaseInfo((int)eSnakeType.Ratsnake, IAP_SNAKE_RAT_SNAKE, GameBalance.getSnakeInfo(eSnakeType.Ratsnake).name, "SNAKE - RAT SNAKE"),
		new PurchaseInfo((int)eSnakeType.Python, IAP_SNAKE_PYTHON, GameBalance.getSnakeInfo(eSnakeType.Python).name, "SNAKE - PYTHON"),
		new PurchaseInfo((int)eSnakeType.CornSnake, IAP_SNAKE_CORN_SNAKE, GameBalance.getSnakeInfo(eSnakeType.CornSnake).name, "SNAKE - CORN SNAKE"),
		new PurchaseInfo((int)eSnakeType.KingSnake, IAP_SNAKE_KINGSNAKE, GameBalance.getSnakeInfo(eSnakeType.KingSnake).name, "SNAKE - KING SNAKE"),
		new PurchaseInfo((int)eSnakeType.SaltMarsh, IAP_SNAKE_SALT_MARSH, GameBalance.getSnakeInfo(eSnakeType.SaltMarsh).name, "SNAKE - SALTMARSH"),
		new PurchaseInfo((int)eSnakeType.Garter, IAP_SNAKE_GARTER_SNAKE, GameBalance.getSnakeInfo(eSnakeType.Garter).name, "SNAKE - GARTER SNAKE"),
		new PurchaseInfo((int)eSnakeType.Sand_Boa, IAP_SNAKE_SAND_BOA, GameBalance.getSnakeInfo(eSnakeType.Sand_Boa).name, "SNAKE - SAND BOA"),
		new PurchaseInfo((int)eSnakeType.CoralSnake, IAP_SNAKE_CORAL_SNAKE, GameBalance.getSnakeInfo(eSnakeType.CoralSnake).name, "SNAKE - CORAL SNAKE"),
		new PurchaseInfo((int)eSnakeType.Cobra, IAP_SNAKE_COBRA, GameBalance.getSnakeInfo(eSnakeType.Cobra).name, "SNAKE - COBRA"),
		new PurchaseInfo((int)eSnakeType.Train, IAP_SNAKE_TRAIN, GameBalance.getSnakeInfo(eSnakeType.Train).name, "SNAKE - TRAIN"),
		new PurchaseInfo((int)eSnakeType.Truck, IAP_SNAKE_TRUCK, GameBalance.getSnakeInfo(eSnakeType.Truck).name, "SNAKE - TRUCK"),
		new PurchaseInfo((int)eSnakeType.Metro, IAP_SNAKE_SUBWAY_SNAKE, GameBalance.getSnakeInfo(eSnakeType.Metro).name, "SNAKE - SUBWAY SNAKE"),
		new PurchaseInfo((int)eSnakeType.Limousine, IAP_SNAKE_LIMOUSINE, GameBalance.getSnakeInfo(eSnakeType.Limousine).name, "SNAKE - LIMOUSINE"),
		new PurchaseInfo((int)eSnakeType.Bunnies, IAP_SNAKE_EASTER_BUNNIES, GameBalance.getSnakeInfo(eSnakeType.Bunnies).name, "SNAKE - EASTER BUNNIES"),
		new PurchaseInfo((int)eSnakeType.Dragon, IAP_SNAKE_DRAGON, GameBalance.getSnakeInfo(eSnakeType.Dragon).name, "SNAKE - DRAGON"),
		new PurchaseInfo((int)eSnakeType.CongaLine, IAP_SNAKE_CONGA_LINE, GameBalance.getSnakeInfo(eSnakeType.CongaLine).name, "SNAKE - CONGA LINE"),
		new PurchaseInfo((int)eSnakeType.SnakeUnknown, IAP_SNAKE_SNAKE_UNKNOWN, GameBalance.getSnakeInfo(eSnakeType.SnakeUnknown).name, "SNAKE - SNAKE UNKNOWN")
};

	// For backwards compatibility we should not change any item number and any snake IAP string/product ID
	public static PurchaseInfo getIAPInfo(string item)
	{
		// Linear scan; the first entry whose purchaseID compares equal is returned.
		for (int i = 0; i < snakeIAPs.Length; i++)
		{
			if (snakeIAPs[i].purchaseID.CompareTo(item) == 0)
			{
				return snakeIAPs[i];
			}
		}

		// With no match, a new PurchaseInfo from the parameterless constructor is returned rather
		// than null.
		return new PurchaseInfo();
	}

	public static void initIAPs()
	{
		// The list is recreated on every call, so calling initIAPs twice does not duplicate
		// entries.
		IAPS = new List<string>();
		for (int i = 0; i < snakeIAPs.Length; ++i)
		{
			IAPS.Add(snakeIAPs[i].purchaseID);
		}

		// The special offer is appended after the snake IDs and is not in snakeIAPs, so isSnakeIAP
		// returns false for it and getSnakeTypeByIapID returns -1.
		IAPS.Add(IAP_SPECIAL_OFFER_1);
	}

	public static bool isConsumableItem(string item)
	{
		// Returns false for every item, whatever is passed in.
		return false;
	}

	public static bool isSnakeIAP(string item)
	{
		for (int i = 0; i < snakeIAPs.Length; ++i)
		{
			// This is an exact ordinal match with ==, so a product ID that differs only in case is
			// not found.
			if (snakeIAPs[i].purchaseID == item)
			{
				return true;
			}
		}

		return false;
	}

	public static string getSnakeIAP(int c)
	{
		for (int i = 0; i < snakeIAPs.Length; ++i)
		{
			// Matches on the snake type number. A type with no entry here falls through to
			// "UNKNOWN".
			if (snakeIAPs[i].item == c)
			{
				return snakeIAPs[i].purchaseID;
			}
		}

		return "UNKNOWN";
	}

	public static int getSnakeTypeByIapID(string item)
	{
		for (int i = 0; i < snakeIAPs.Length; ++i)
		{
			if (snakeIAPs[i].purchaseID == item)
			{
				return snakeIAPs[i].item;
			}
		}

		// -1 marks an ID with no snake entry, which includes the special offer.
		return -1;
	}

	public const int IAP_ALREADY_PURCHASED_ERROR_CODE = 7;

	public const string LEADERBOARD_RUNNER_MODE = "YOUR_LEADERBOARD_ID_RUNNER_MODE";
	public const string LEADERBOARD_CRAZY_MODE = "YOUR_LEADERBOARD_ID_CRAZY_MODE";
	public const string LEADERBOARD_SOCCER_MODE = "YOUR_LEADERBOARD_ID_SOCCER_MODE";
	/// <summary>
	/// The array index is the number passed to getLeadBoardsID.
	/// </summary>
	private static string[] leaderboards = new string[] {
		LEADERBOARD_RUNNER_MODE, LEADERBOARD_CRAZY_MODE, LEADERBOARD_SOCCER_MODE
	};

	public static string getLeadBoardsID(int gm)
	{
		// Out-of-range numbers fall back to the first leaderboard. For example, gm = 1 gives the
		// second entry, while gm = 3 or gm = -1 both give index 0.
		return (gm >= 0 && gm < leaderboards.Length) ? leaderboards[gm] : leaderboards[0]; 
	}

	public const string ACH_ROOKIE_SNEK = "YOUR_ACHIEVEMENT_ID_ROOKIE_SNEK";
	public const string ACH_PRO_SNEK = "YOUR_ACHIEVEMENT_ID_PRO_SNEK";
	public const string ACH_PROSNEKMASTER64 = "YOUR_ACHIEVEMENT_ID_PROSNEKMASTER64";
	public const string ACH_THE_FIRST_SNEK = "YOUR_ACHIEVEMENT_ID_THE_FIRST_SNEK";
	public const string ACH_SNEK_ADDICTED = "YOUR_ACHIEVEMENT_ID_SNEK_ADDICTED";
	public const string ACH_SNEK_A_HOLIC = "YOUR_ACHIEVEMENT_ID_SNEK_A_HOLIC";
	public const string ACH_KARATE_SNEK = "YOUR_ACHIEVEMENT_ID_KARATE_SNEK";
	public const string ACH_BULLDOZER_SNEK = "YOUR_ACHIEVEMENT_ID_BULLDOZER_SNEK";
	public const string ACH_SNEK_OF_STEEL = "YOUR_ACHIEVEMENT_ID_SNEK_OF_STEEL";
	public const string ACH_HEALTHY_SNEK = "YOUR_ACHIEVEMENT_ID_HEALTHY_SNEK";
	public const string ACH_HARVESTER_SNEK = "YOUR_ACHIEVEMENT_ID_HARVESTER_SNEK";
	public const string ACH_MEGA_VEGAN_SNEK = "YOUR_ACHIEVEMENT_ID_MEGA_VEGAN_SNEK";
	public const string ACH_FROGGER_SNEK = "YOUR_ACHIEVEMENT_ID_FROGGER_SNEK";
	public const string ACH_MEAT_LOVER_SNEK = "YOUR_ACHIEVEMENT_ID_MEAT_LOVER_SNEK";
	public const string ACH_CUISINE_LE_SNEK = "YOUR_ACHIEVEMENT_ID_CUISINE_LE_SNEK";
	public const string ACH_DREAMER_SNEK = "YOUR_ACHIEVEMENT_ID_DREAMER_SNEK";
	public const string ACH_ENTOMOLOGIST_SNEK = "YOUR_ACHIEVEMENT_ID_ENTOMOLOGIST_SNEK";
	public const string ACH_GOTTA_CATCH_EM_ALL = "YOUR_ACHIEVEMENT_ID_GOTTA_CATCH_EM_ALL";
	public const string ACH_BAD_LUCK_SNEK = "YOUR_ACHIEVEMENT_ID_BAD_LUCK_SNEK";
	public const string ACH_SUICIDE_SNEK = "YOUR_ACHIEVEMENT_ID_SUICIDE_SNEK";
	public const string ACH_CANNIBAL_SNEK = "YOUR_ACHIEVEMENT_ID_CANNIBAL_SNEK";

	/// <summary>
	/// Keys must stay distinct, because a duplicate key makes the collection initializer's Add
	/// throw, which fails Constants' static initialization.
	/// </summary>
	public static Dictionary<string, int> ACHIEVEMENT_STEPS = new Dictionary<string, int>()
	{
		{ ACH_SNEK_ADDICTED,        3 },
		{ ACH_SNEK_A_HOLIC,         9 },

		{ ACH_KARATE_SNEK,          10 },

		{ ACH_BULLDOZER_SNEK,       100 },
		{ ACH_SNEK_OF_STEEL,        1000 },

		{ ACH_HEALTHY_SNEK,         100 },
		{ ACH_HARVESTER_SNEK,       1000 },
		{ ACH_MEGA_VEGAN_SNEK,      10000 },

		{ ACH_FROGGER_SNEK,         20 },
		{ ACH_MEAT_LOVER_SNEK,      200 },
		{ ACH_CUISINE_LE_SNEK,      2000 },

		{ ACH_ENTOMOLOGIST_SNEK,    20 },

		{ ACH_GOTTA_CATCH_EM_ALL,   50 },

		{ ACH_BAD_LUCK_SNEK,		10 },

		{ ACH_SUICIDE_SNEK,			50 },

		{ ACH_CANNIBAL_SNEK,        100 }
	};

	/// <summary>
	/// Each value is the minimum p at which isAchievementUnlocked reports the achievement. The same
	/// distinct-key rule applies here.
	/// </summary>
	public static Dictionary<string, int> ACHIEVEMENT_REQS = new Dictionary<string, int>()
	{
		{ ACH_ROOKIE_SNEK,          100000},
		{ ACH_PRO_SNEK,             1000000},
		{ ACH_PROSNEKMASTER64,     10000000},
	};

	public static bool isAchievementUnlocked(string achID, int p)
	{
		if (ACHIEVEMENT_REQS.ContainsKey(achID))
		{
			// The comparison is inclusive. With p = 150000, the first entry (100000) is unlocked
			// but the second (1000000) is not.
			return ACHIEVEMENT_REQS[achID] <= p;
		}

		// An ID not in ACHIEVEMENT_REQS is never reported unlocked, whatever p is.
		return false;
	}

    public static int getAchievementSteps(string achID)
    {
        if (ACHIEVEMENT_STEPS.ContainsKey(achID))
        {
            return ACHIEVEMENT_STEPS[achID];
        }

        // Any ID not in ACHIEVEMENT_STEPS gets 1, including the three IDs kept only in
        // ACHIEVEMENT_REQS.
        return 1;
    }

	/// <summary>
	/// This equals BASE_RESOLUTION's width over height: 512 / 1024 = 0.5.
	/// </summary>
	public const float GUI_ASPECT_RATIO = 0.5f;
	/// <summary>
	/// FPSCounter uses this diagonal, in inches, to choose Low over Med on low-memory devices.
	/// </summary>
	public const float TABLET_SCREEN_DIAGONAL_SIZE = 6.5f;
	public const string STORE_URL = "market://details?id=com.galnodex.sneck";

	public enum eVideoRewards
	{
		FreeCoinDoubled = 1,
		ButterFlyRewardDoubled = 2
	}

	/// <summary>
	/// 30 * 60.0f evaluates to 1800.
	/// </summary>
	public const float RATING_FIRST_DELAY = 30 * 60.0f; // wait 30 mins
	public const int RATING_LATER_REMINDER = 1;
	public const int RATING_DEFAULT_REMINDER = 3;
	public const float RATING_MIN_DISTANCE = 1500.0f;

	/// <summary>
	/// Each entry only opens a rich-text color tag, so text built from it needs a matching closing
	/// color tag.
	/// </summary>
	public static string[] COLORCODES = new string[]{ "<color=#FFD800FF>", "<color=#57F140FF>", "<color=#FF3F21FF>" };
	public static string[] SNAKE_COLOR_CODES = new string[]{ "<color=#00A5FFFF>", "<color=#FFA500FF>", "<color=#FF3CA5FF>" };

	public readonly static Vector2 BASE_RESOLUTION = new Vector2(512, 1024);
	public const int MAX_CUSTOM_ITEM_PER_CATEGORY = 50;
	public const int USER_RACER_ID = 999;
	public const int A_B_SAVE_TIME = 300;

	public const float STAGE_MIN_X = 0;
	/// <summary>
	/// The stage spans 0 to 9, while the control bounds span 0.4 to 9.6: 0.4 in on the low side and
	/// 0.6 past it on the high side.
	/// </summary>
	public const float STAGE_MAX_X = 9f;
	public const float STAGE_MIN_X_CONTROLS = 0.4f;
	public const float STAGE_MAX_X_CONTROLS = 9.6f;

	/// <summary>
	/// This matches the eTutorial members below, 0 through 13, and must change together with them.
	/// </summary>
	public const int TUTORIALS = 14;

	public enum eTutorial
	{
		WELCOME = 0,
		FRUIT = 1,
		GOLD_IS_SEXY = 2,
		MULTIPLIERS = 3,
		ENEMY = 4,
		SNAKE_SELECTION = 5,
		FRUIT_CHAIN = 6,
		CLOSE_SNAKE_SELECTION_AFTER_GOLD_TUTORIAL = 7,
		COMMON = 8,
		POWERUPS = 9,
		SOCCER_GIFT = 10,
		GAME_MODES = 11,
		CRAZY_MODE = 12,
		SOCCER = 13,
	}

	public enum eUserStats
	{
		FruitEaten = 0,
		FroggEaten,
		PowerupTaken,
		/// <summary>
		/// MAX_SHOWABLE is 3, so the three stats before it fall below it, while SessionStarted is
		/// 4. MAX is 5, one past the last member.
		/// </summary>
		MAX_SHOWABLE,
		SessionStarted,
		MAX,
	};

	// Warning!!! the lang code must match these file name! TextResources/*!
	public static readonly string[] LANG_NAME = 
	{ 
		"ENGLISH",
		"ESPAÑOL",
		"PORTUGUÊS",
		"ITALIANO",
		"POLSKI",
		"MAGYAR",
		"FRANCÉS",
		"DEUTSCH"
	};

	/// <summary>
	/// Values after TutorialFruit are implicit, so inserting a member shifts every later value by
	/// one.
	/// </summary>
	public enum eEventTrigger
	{
		Invalid = 0,
		TutorialFruit = 1,
		TutorialWall,
		TutorialTrap,
		TutorialPowerup,
		DirectControlOn,
		DirectControlOff,
		GoalScored
	}

	/// <summary>
	/// Members from BUTTERFLY_REWARD_TITLE onward take implicit values counting up from 4, so
	/// inserting or reordering a member renumbers everything after it. MAX alone is fixed at 10000.
	/// </summary>
	public enum eLocStrings
	{
		INVALID = -1,
		OK = 1,
		CANCEL = 2,
		NO = 3,
		BUTTERFLY_REWARD_TITLE,
		BUTTERFLY_REWARD_DESC,
		BUTTERFLY_REWARD_WATCHAD,
		FREE_GIFT_TITLE,
		FREE_GIFT_DESC,
		FREE_GIFT_WATCHAD,
		HUD_PAUSED_TITLE,
		MAINMENU_GAMEMODE,
		MAINMENU_HIGHSCORE,
		RATEUS_TITLE,
		RATEUS_DESC,
		RATEUS_LATER,
		RATEUS_NEVER,
		RESULTS_TITLE,
		RESULTS_NEWHIGHSCORE,
		RESULTS_DISTANCE,
		RESULTS_SNAKELENGHT,
		RESULTS_PICKUPS,
		RESULTS_SCORE,
		RESULTS_NEXTFREEGIFT,
		SETTINGS_SOUND,
		SETTINGS_MUSIC,
		SETTINGS_CONTROLMETHOD,
		SETTINGS_GRAPHICS,
		SETTINGS_RESTORE,
		SETTINGS_CREDITS,
		SETTINGS_MOREGAMES,
		SETTINGS_BATTERYSAVE,
		SNAKEGAMBLING_NEW,
		SNAKESELECTION_UNIQUEMAP,
		SPECIALOFFER_TITLE,
		SPECIALOFFER_DESC1,
		SPECIALOFFER_DESC2,
		TUTORIAL_WELCOME,
		TUTORIAL_FRUITS,
		TUTORIAL_COINS,
		TUTORIAL_CRANE,
		TUTORIAL_CRANEFINISH,
		TUTORIAL_WALLS_TITLE,
		TUTORIAL_WALLS_DESC,
		TUTORIAL_DOORSTRAPS_TITLE,
		TUTORIAL_DOORSTRAPS_DESC,
		TUTORIAL_CRAZYSNAKEMODE,
		SNAKETEXT_GREENSNAKE,
		SNAKETEXT_BLUERACER,
		SNAKETEXT_MILKSNAKE,
		SNAKETEXT_RATSNAKE,
		SNAKETEXT_PYTHON,
		SNAKETEXT_CORNSNAKE,
		SNAKETEXT_COBRA,
		SNAKETEXT_TRAIN,
		SNAKETEXT_CONGALINE,
		SNAKETEXT_TRUCK,
		SNAKETEXT_DRAGON,
		SNAKETEXT_METRO,
		SNAKETEXT_KINGSNAKE,
		SNAKETEXT_SALTMARSH,
		SNAKETEXT_SNAKEUNKNOWN,
		SNAKETEXT_LIMOUSINE,
		LOADING,
		GAMEMODE_SNAKE_RUN,
		GAMEMODE_CRAZY_SNAKE,
		EXIT,
		EXIT_FROM_GAME,
		SNAKE_LENGTH_1,
		SNAKE_LENGTH_2,
		SNAKE_LENGTH_3,
		SNAKE_LENGTH_4,
		SNAKE_LENGTH_5,
		SNAKE_COMMON,
		SNAKE_RARE,
		SNAKE_UNIQUE,
		HINT_1,
		HINT_2,
		HINT_3,
		GET_YOUR_REWARD,
		SNAKE_IAP_TITLE,
		SNAKE_IAP_DESC,
		REWARD,
		THANK_YOU_SUPPORT,
		STAT_1,
		STAT_2,
		STAT_3,
		WARNING,
		NOINTERNET,
		MOREGAMES_CHECKOUT,
		TUTORIAL_POWERUPS_TITLE,
		TUTORIAL_POWERUPS_SHIELD,
		TUTORIAL_POWERUPS_LIFE,
		TUTORIAL_POWERUPS_SLOWMO,
		TUTORIAL_CONTROLS_TURNLEFT,
		TUTORIAL_CONTROLS_TURNRIGHT,
		TUTORIAL_CONTROLS_DASH,
		PURCHASE_ALREADY_BOUGHT,
		PURCHASE_FAILED,
		PURCHASE_NEW_SNAKE,
		PURCHASE_ERROR_MESSAGE,
		PURCHASE_SPEACIAL_OFFER,
		SNAKETEXT_GARTER,
		SNAKETEXT_SANDBOA,
		SNAKETEXT_CORALSNAKE,
		SNAKETEXT_BUNNIES,
		RESTORE_PURCHASE_FAILED,
		RESTORE_PURCHASE_OK,
		HINT_4,
		TUTORIAL_SOCCER_MODE,
		RESULTS_GOALS,
		SNAKETEXT_SOCCER_TEAM,
		VIDEOAD_IS_NOT_AVAILABLE,
		MAX = 10000,
	}

	public static Constants.eLocStrings getSnakeString(eSnakeType st)
	{
		switch (st)
		{
			case eSnakeType.GreenSnake: return eLocStrings.SNAKETEXT_GREENSNAKE;
			case eSnakeType.BlueRacer: return eLocStrings.SNAKETEXT_BLUERACER;
			case eSnakeType.MilkSnake: return eLocStrings.SNAKETEXT_MILKSNAKE;
			case eSnakeType.Ratsnake: return eLocStrings.SNAKETEXT_RATSNAKE;
			case eSnakeType.Python: return eLocStrings.SNAKETEXT_PYTHON;
			case eSnakeType.CornSnake: return eLocStrings.SNAKETEXT_CORNSNAKE;
			case eSnakeType.Cobra: return eLocStrings.SNAKETEXT_COBRA;
			case eSnakeType.Train: return eLocStrings.SNAKETEXT_TRAIN;
			case eSnakeType.CongaLine: return eLocStrings.SNAKETEXT_CONGALINE;
			case eSnakeType.Truck: return eLocStrings.SNAKETEXT_TRUCK;
			case eSnakeType.Dragon: return eLocStrings.SNAKETEXT_DRAGON;
			case eSnakeType.Metro: return eLocStrings.SNAKETEXT_METRO;
			case eSnakeType.KingSnake: return eLocStrings.SNAKETEXT_KINGSNAKE;
			case eSnakeType.SaltMarsh: return eLocStrings.SNAKETEXT_SALTMARSH;
			case eSnakeType.SnakeUnknown: return eLocStrings.SNAKETEXT_SNAKEUNKNOWN;
			case eSnakeType.Limousine: return eLocStrings.SNAKETEXT_LIMOUSINE;
			case eSnakeType.Garter: return eLocStrings.SNAKETEXT_GARTER;
			case eSnakeType.Sand_Boa: return eLocStrings.SNAKETEXT_SANDBOA;
			case eSnakeType.CoralSnake: return eLocStrings.SNAKETEXT_CORALSNAKE;
			case eSnakeType.Bunnies: return eLocStrings.SNAKETEXT_BUNNIES;
			// Soccer_Team has a text entry here even though it has no purchase entry in snakeIAPs.
			case eSnakeType.Soccer_Team: return eLocStrings.SNAKETEXT_SOCCER_TEAM;
			
			// Any snake type not listed above gets the green snake text.
			default: return eLocStrings.SNAKETEXT_GREENSNAKE;
		}
	}

	public static Constants.eLocStrings getHintString()
	{
		// The array is rebuilt on every call.
		Constants.eLocStrings[] arr = new Constants.eLocStrings[] { eLocStrings.HINT_1, eLocStrings.HINT_2, eLocStrings.HINT_3, eLocStrings.HINT_4 };
		// The integer overload of Random.Range excludes its upper bound, so the index runs from 0
		// to 3 and each of the four hints is equally likely.
		return arr[Random.Range(0,arr.Length)];
	}

	public static bool isAdEnabled(Constants.eAds ad)
	{
		// This is a linear scan over ADS. Only values present in that array return true.
		for (int i = 0; i < ADS.Length; i++)
		{
			if (ADS[i] == ad)
			{
				return true;
			}
		}

		return false;
	}
}
