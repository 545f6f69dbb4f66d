/*
 * Static balance tables and helpers for a snake runner game: movement timing, road pattern
 * selection, obstacle picks, scoring, the snake roster and gambling odds, game modes, music
 * thresholds and snake length milestones. Road generation draws pattern types without replacement
 * from static per-difficulty pools that refill when empty. Below distance 240 the difficulty of
 * each slot follows a randomly chosen preset sequence; from 240 on it switches to a loop of mostly
 * hard patterns. The pools and preset queue are static and shared by every call, so successive
 * calls continue the same draw until a call with dist <= 0 picks a new preset. Snake lookups by
 * type fall back to the first roster entry or the Forest theme when the type is not found.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a game mode id with its display name; the GAMEMODES table is built from these and searched
/// by id.
/// </summary>
public struct GameModeData
{
	public eGameModes	id;
	public string		name;
	
	public GameModeData (eGameModes id, string n)
	{
		this.id		= id;
		this.name	= n;
	}
}

/// <summary>
/// One snake length milestone with its text and reward; lookups below match the length exactly, so
/// minSLength works as a single trigger length.
/// </summary>
public struct SnakeGoodMeterData
{
	public int minSLength;
	public Constants.eLocStrings textID;
	public int reward;
	
	public SnakeGoodMeterData(int slen, Constants.eLocStrings tID, int rew)
	{
		this.minSLength	= slen;
		this.textID		= tID;
		this.reward		= rew;
	}
}

public static class GameBalance
{
	public static Constants.eGraphicsQuality defaultGraphQuality = Constants.eGraphicsQuality.High;
	
	public const float	eMaxSnakeSpeed						= 2f;
	public const float	eSnakeMoveStep						= 1f;
	public const float	eBasicMoveTimeStamp					= 0.5f;
	public const float	eBasicCamFollowTime					= 0.5f;
	public const float	eFrenzyMoveTimeStamp				= 0.25f;
	public const float	eSoccerMoveTimeStamp				= 0.3f;
	public const float	eBoostTimeStamp						= 0.1f;
	
	public const float	eWaitingTimeBeforeMove				= 0.2f;
	
	public const float	NEXT_ROAD_GEN_DISTANCE				= 40f;
	/// <summary>
	/// Every generated pattern advances the running distance by this amount, so one call of ten
	/// patterns spans 200 units.
	/// </summary>
	public const float	ROAD_LENGTH							= 20f;
	public const float	NEXT_DISTANCE_TAG_DIST				= 50f;
	
	public static readonly int[]		PATTERN_SIZE				= new int[] {20, 10};
	/// <summary>
	/// Index j maps straight to ePatternDiffType by cast, and the last limit that dist reaches
	/// wins: dist 100 gives Presets, dist 240 or more gives HardLoop. A new limit needs a matching
	/// enum member at the same position.
	/// </summary>
	public static readonly int[]		difficultiesLimits			= new int[] {0, 240};
	
	/// <summary>
	/// Number of patterns drawn per call, not counting the start and tutorial entries added at
	/// distance zero.
	/// </summary>
	private const int	MAX_GENERATED_PATTERNS						= 10;
	
	/// <summary>
	/// Pools are consumed with RemoveAt as patterns are drawn, so a pattern type repeats only after
	/// its pool has been emptied and rebuilt.
	/// </summary>
	private static List<eRoadPatternType>	easyPatternsCache = new List<eRoadPatternType>();
	private static List<eRoadPatternType>	medPatternsCache = new List<eRoadPatternType>();
	private static List<eRoadPatternType>	hardPatternsCache = new List<eRoadPatternType>();
	private static List<eRoadPatternType>	soccerPatternsCache = new List<eRoadPatternType>();

    /// <summary>
    /// Member order matters because values are produced by casting indexes of difficultiesLimits.
    /// </summary>
    private enum ePatternDiffType
    {
        Presets,
        HardLoop
    }

	/// <summary>
	/// Six sequences of twelve difficulty slots; one is picked at random and consumed front to back
	/// while the run is below the HardLoop distance.
	/// </summary>
	private static readonly eRoadPatternDiff[][] patternPresets = new eRoadPatternDiff[][] { 
		new eRoadPatternDiff[] {
			eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,	eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,
		}, new eRoadPatternDiff[] {
			eRoadPatternDiff.Easy,	eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,
			eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,
		}, new eRoadPatternDiff[] {
			eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,	eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,
			eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,
		}, new eRoadPatternDiff[] {
			eRoadPatternDiff.Easy,	eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,
		}, new eRoadPatternDiff[] {
			eRoadPatternDiff.Easy,	eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,
			eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,
		}, new eRoadPatternDiff[] {
			eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,	eRoadPatternDiff.Easy,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Med,	eRoadPatternDiff.Med,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,
			eRoadPatternDiff.Hard,	eRoadPatternDiff.Hard,	eRoadPatternDiff.Med,	eRoadPatternDiff.Med,
		},
	};
	
	/// <summary>
	/// Queue of difficulty slots from the chosen preset, consumed from index 0 one per generated
	/// pattern.
	/// </summary>
	private static List<eRoadPatternDiff>	patternPresetCache = new List<eRoadPatternDiff>();
	
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so each of the six presets is
	/// equally likely; the chosen row is copied in order so the table itself is never altered.
	/// </summary>
	private static void generatePresetCache()
	{
		patternPresetCache.Clear();
		int ri		= UnityEngine.Random.Range(0, patternPresets.Length);
		var arr		= patternPresets[ri];
		
		for (int i = 0; i < arr.Length; i ++)
			patternPresetCache.Add(arr[i]);
	}
	
	/// <summary>
	/// Rows are indexed by an eRoadObjectType's offset from DObstacle_1x1; getRandomObstacle picks
	/// one entry of the matching row at random.
	/// </summary>
	public static readonly int[][] OBSTACLES = new int[][] { 
		new int[]{ 
			(int)eObstacleType._block_passable, 
			(int)eObstacleType._block2_passable, 
			(int)eObstacleType._block3_passable
		}, new int[]{
			(int)eObstacleType._hedge1_passable,
			(int)eObstacleType._hedge2_passable
		}, new int[]{
			(int)eObstacleType._block1_unpassable,
			(int)eObstacleType._block2_unpassable,
			(int)eObstacleType._block3_unpassable
		}, new int[] {
			(int)eObstacleType._tire_passable,
			(int)eObstacleType._tire_passable_2
		}, new int[] {
			(int)eObstacleType._wood_box_passable,
			(int)eObstacleType._hoop_passable,
		}, new int[] {
			(int)eObstacleType._trash_passable
		}, new int[] {
			(int)eObstacleType._car_box_passable
		}, new int[] {
			(int)eObstacleType._snowman_passable
		},
	};

	/// <summary>
	/// Relies on the eRoadPatternType values being contiguous and ordered easy, then medium, then
	/// hard: every value from EasyRoad_1 up to but not including MedRoad_1 is added.
	/// </summary>
	private static void generateEasyPatterns()
	{
		easyPatternsCache.Clear();
		
		for (eRoadPatternType obsType = eRoadPatternType.EasyRoad_1; obsType < eRoadPatternType.MedRoad_1; obsType ++)
			easyPatternsCache.Add(obsType);
	}
	
	private static void generateMedPatterns()
	{
		medPatternsCache.Clear();
		
		for (eRoadPatternType obsType = eRoadPatternType.MedRoad_1; obsType < eRoadPatternType.HardRoad_1; obsType ++)
			medPatternsCache.Add(obsType);
	}
	
	private static void generateHardPatterns()
	{
		hardPatternsCache.Clear();
		
		for (eRoadPatternType obsType = eRoadPatternType.HardRoad_1; obsType < eRoadPatternType.Hard_End; obsType ++)
			hardPatternsCache.Add(obsType);
	}
	
	/// <summary>
	/// Rebuilds any pool holding fewer than five entries; rebuilding clears it first, so the
	/// remaining entries are discarded rather than topped up.
	/// </summary>
	public static void refreshPatternCache()
	{
		if (easyPatternsCache.Count < 5)
			generatePatternCache(0);
		
		if (medPatternsCache.Count < 5)
			generatePatternCache(1);
		
		if (hardPatternsCache.Count < 5)
			generatePatternCache(2);
	}

	/// <summary>
	/// Type 0, 1 and 2 rebuild the easy, medium and hard pool; any other value, including the
	/// default -1, rebuilds all three.
	/// </summary>
	private static void generatePatternCache(int type = -1)
	{
		switch (type)
		{
			case 0:
				generateEasyPatterns();
				break;
			case 1:
				generateMedPatterns();
				break;
			case 2:
				generateHardPatterns();
				break;
			default:
				generateEasyPatterns();
			    generateMedPatterns();
				generateHardPatterns();
				break;
		}
	}
	
	
	
	
	/// <summary>
	/// Unlike the other pools the upper bound is inclusive, so Soccer_Goal itself is part of the
	/// soccer pool.
	/// </summary>
	private static void generateSoccerPatterns()
	{
		soccerPatternsCache.Clear();
		
		for (eRoadPatternType obsType = eRoadPatternType.SoccerRoad_1; obsType <= eRoadPatternType.Soccer_Goal; obsType ++)
			soccerPatternsCache.Add(obsType);
	}
	
	
	/// <summary>
	/// Soccer mode draws ten patterns from the soccer pool, refilling it whenever it runs out;
	/// every other mode goes to the overload below.
	/// </summary>
	public static List<eRoadPatternType> getRoadPatternsByDist(float dist, Road r, eGameModes gm, bool needTutorial = false)
	{
		List<eRoadPatternType> res = new List<eRoadPatternType>();
		if (gm == eGameModes.Soccer)
		{
			if (soccerPatternsCache.Count == 0)
				generateSoccerPatterns();
			
			// At distance zero or below the start road comes first, so the opening call returns
			// eleven entries.
			if (dist <= 0f)
				res.Add(eRoadPatternType.StartRoad);
			
			int ri = 0;
			for (int i = 0; i < MAX_GENERATED_PATTERNS; i ++)
			{
				// Refilling inside the loop keeps Random.Range from getting a zero count, which
				// would return 0 and make the index throw.
				if (soccerPatternsCache.Count <= 0)
					generateSoccerPatterns();
				
			    ri = UnityEngine.Random.Range(0, soccerPatternsCache.Count);
				res.Add(soccerPatternsCache[ri]);
				soccerPatternsCache.RemoveAt(ri);
				dist += ROAD_LENGTH;
			}
		}
		else
			return getRoadPatternsByDist(dist, r, needTutorial);
		
		return res;
	}
	
	/// <summary>
	/// Builds the next batch of road patterns for non-soccer modes, choosing a difficulty per slot
	/// from the running distance and drawing a pattern of that difficulty from its pool.
	/// </summary>
	public static List<eRoadPatternType> getRoadPatternsByDist(float dist, Road r, bool needTutorial)
	{
		List<eRoadPatternType> res = new List<eRoadPatternType>();
		
		// A run start adds the start road, optionally four tutorial patterns, and picks a fresh
		// preset so each run begins at the first slot of a sequence.
		if (dist <= 0f)
		{
			res.Add(eRoadPatternType.StartRoad);
			if (needTutorial)
			{
				res.Add(eRoadPatternType.Tutorial_1);
				res.Add(eRoadPatternType.Tutorial_2);
				res.Add(eRoadPatternType.Tutorial_3);
				res.Add(eRoadPatternType.Tutorial_4);
			}
			
			generatePresetCache();
		}
		
		for (int i = 0; i < MAX_GENERATED_PATTERNS; i ++)
		{
		    // Empty pools are rebuilt before any draw so the index from Random.Range is always
		    // valid.
		    if (easyPatternsCache.Count <= 0)
				generatePatternCache(0);
		    if (medPatternsCache.Count <= 0)
				generatePatternCache(1);
		    if (hardPatternsCache.Count <= 0)
				generatePatternCache(2);
			
			ePatternDiffType diff	= ePatternDiffType.Presets;
		    // The distance is re-evaluated each iteration, so the switch can happen mid-batch:
		    // starting at 220, the first slot uses Presets and the second, at 240, uses HardLoop.
		    for (int j = 0; j < difficultiesLimits.Length; j++)
		        if (dist >= difficultiesLimits[j])
		            diff = (ePatternDiffType)j;
			
		    int ri = 0;
		    switch (diff)
		    {
		        case ePatternDiffType.HardLoop:
				    // Iterations 3, 6 and 9 take a medium pattern and the rest take hard ones, so
				    // a full HardLoop batch holds three medium and seven hard; i restarts at zero
				    // on each call.
				    if (i % 3 == 0 && i != 0)
				    {
						ri = UnityEngine.Random.Range(0, medPatternsCache.Count);
				        res.Add(medPatternsCache[ri]);
						medPatternsCache.RemoveAt(ri);
				    }
				    else
				    {
						ri = UnityEngine.Random.Range(0, hardPatternsCache.Count);
						res.Add(hardPatternsCache[ri]);
						hardPatternsCache.RemoveAt(ri);
				    }
		            break;
		        case ePatternDiffType.Presets:
		            // A preset has twelve slots but a batch uses ten, so a sequence spans calls:
		            // the first batch uses slots 0 to 9, the next uses 10 and 11 and then a new
		            // random preset.
		            if (patternPresetCache.Count <= 0)
						generatePresetCache();
					
		            eRoadPatternDiff pdt = patternPresetCache[0];
					patternPresetCache.RemoveAt(0);

		            switch (pdt)
		            {
		                case eRoadPatternDiff.Easy:
							ri = UnityEngine.Random.Range(0, easyPatternsCache.Count);
		                    res.Add(easyPatternsCache[ri]);
							easyPatternsCache.RemoveAt(ri);
		                    break;
		                case eRoadPatternDiff.Med:
							ri = UnityEngine.Random.Range(0, medPatternsCache.Count);
		                    res.Add(medPatternsCache[ri]);
							medPatternsCache.RemoveAt(ri);
		                    break;
		                case eRoadPatternDiff.Hard:
							ri = UnityEngine.Random.Range(0, hardPatternsCache.Count);
		                    res.Add(hardPatternsCache[ri]);
							hardPatternsCache.RemoveAt(ri);
		                    break;
		            }
		            break;
		    }
		    
		    // Moves the distance to the next pattern's position so the difficulty check above sees
		    // where that pattern will be placed.
		    dist += ROAD_LENGTH;
		}
		
		return res;
	}
	
	/// <summary>
	/// Maps an obstacle slot type to a concrete obstacle: DObstacle_1x1 plus 2 selects row 2 and
	/// one of its three entries at random. Types outside the table's range get the first entry of
	/// row 0.
	/// </summary>
	public static eObstacleType getRandomObstacle(eRoadObjectType obsType)
	{		
		int pattern = (int)obsType - (int)eRoadObjectType.DObstacle_1x1;
		
		if (pattern >= 0 && pattern < OBSTACLES.Length)
		{
			var count	= OBSTACLES[pattern].Length;
			return (eObstacleType)OBSTACLES[pattern][UnityEngine.Random.Range(0, count)];
		}
		
		return (eObstacleType)OBSTACLES[0][0];
	}
	
	
	/* ===================================================================== SCORES  =================================================================== */
	private static readonly Dictionary<eRoadObjectType, int>	GAMEOBJECT_SCORES	= new Dictionary<eRoadObjectType, int>() {
		{ eRoadObjectType.Fruit_Apple,			1000 },
		{ eRoadObjectType.Fruit_Orange,			1500 },
		{ eRoadObjectType.Fruit_Pear,			2000 },
		{ eRoadObjectType.FrogGreen,			5000 },
		{ eRoadObjectType.FrogDesert,			5000 },
		{ eRoadObjectType.FrogAsia,				5000 },
		{ eRoadObjectType.FrogBattleGround,		5000 },
		{ eRoadObjectType.FrogBallRoom,			5000 },
		{ eRoadObjectType.FrogStadium,			5000 },
		{ eRoadObjectType.SoccerBall,			5000 },
		{ eRoadObjectType.ButterFly,		   50000 },
		{ eRoadObjectType.EggInvincible,		GOAL_SCORE },
		{ eRoadObjectType.EggTimer,				GOAL_SCORE },
		{ eRoadObjectType.EggLife,				GOAL_SCORE },
		{ eRoadObjectType.GateSwitch,			5000 },
		{ eRoadObjectType._breakable_wall,		5000 },
		{ eRoadObjectType.Coin,				   15000 },
	};
	
	/// <summary>
	/// Object types not in the score table are worth 0 points.
	/// </summary>
	public static int getGameObjectScoreVal(eRoadObjectType ert)
	{
		return GAMEOBJECT_SCORES.ContainsKey(ert) ? GAMEOBJECT_SCORES[ert] : 0;
	}
	
	/// <summary>
	/// Equals 2.5 times dist times sLen squared: dist 100 and sLen 4 give 100 * 10 * 2 * 2 = 4000.
	/// The float product is truncated toward zero when cast.
	/// </summary>
	public static int getBasicGameScore(int dist, int sLen)
	{
		return (int)(dist * 10 * (sLen * 0.5f) * (sLen * 0.5f));
	}
	
	/* ===================================================================== END SCORES  =================================================================== */
	
	
	
	/* ===================================================================== PARAMETERS  =================================================================== */
	public const int MOVING_FRUIT_CHANCE			= 35;
	
	public const int BUTTERFLY_CHANCE				= 5;
	public const int NEXT_BUTTER_FLY_TIME_IN_SEC	= 300;
	/// <summary>
	/// GAMBLING_PRICE is a const declared further down, which C# allows for constants in the same
	/// class.
	/// </summary>
	public static readonly int[] BUTTERFLY_REWARDS			= new int[] { 10, GAMBLING_PRICE };

	public const int DISTANCE_SCORE_VAL						= 10;
	/// <summary>
	/// Also used as the score of the three egg object types in the score table.
	/// </summary>
	public const int GOAL_SCORE								= 10000;
	public const int GOAL_COIN_VAL							= 3;
	/* ===================================================================== END PARAMETERS  =================================================================== */
	
	
	/* ===================================================================== GAME GOGIC  =================================================================== */
	public static readonly PowerupData[] Powerups = {
		new PowerupData(ePowerup.Invulnerablity, 6f, 	"SNEK MODE", false),
		new PowerupData(ePowerup.SlowMotion, 5f, 		"DRUNK MODE", false),
		new PowerupData(ePowerup.ExtraLife, 0f, 		"EXTRA LIFE", true),
	};

	public const int SPECIAL_OFFER_COIN_REWARD = 300;
	/* ===================================================================== END GAME GOGIC  =================================================================== */
	
	
	/* ===================================================================== SNAKE ===================================================== */	
	private static readonly SnakeInfo[] SNAKES = new SnakeInfo[] {
		new SnakeInfo("GREEN SNAKE",	eSnakeType.GreenSnake,		eSnakeCategory.Common,	eRoadTheme.Forest,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("BLUE RACER",		eSnakeType.BlueRacer,		eSnakeCategory.Common,	eRoadTheme.Forest,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("MILK SNAKE",		eSnakeType.MilkSnake,		eSnakeCategory.Common,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("RAT SNAKE",		eSnakeType.Ratsnake,		eSnakeCategory.Common,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("PYTHON",			eSnakeType.Python,			eSnakeCategory.Common,	eRoadTheme.Forest,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("CORN SNAKE",		eSnakeType.CornSnake,		eSnakeCategory.Common,	eRoadTheme.Forest,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("KINGSNAKE",		eSnakeType.KingSnake,		eSnakeCategory.Common,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("SALT MARSH",		eSnakeType.SaltMarsh,		eSnakeCategory.Common,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("GARTER SNAKE",	eSnakeType.Garter,			eSnakeCategory.Common,	eRoadTheme.Forest,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("SAND BOA",		eSnakeType.Sand_Boa,		eSnakeCategory.Common,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		new SnakeInfo("CORAL SNAKE",	eSnakeType.CoralSnake,		eSnakeCategory.Common,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_HISS,			300 ),
		
		new SnakeInfo("COBRA",			eSnakeType.Cobra,		eSnakeCategory.Rare,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_HISS,			800 ),
		new SnakeInfo("TRAIN",			eSnakeType.Train,		eSnakeCategory.Rare,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_Train,			800 ),
		new SnakeInfo("TRUCK",			eSnakeType.Truck,		eSnakeCategory.Rare,	eRoadTheme.Desert,	SoundManager.eSoundClip2D.fx_TruckHorn,		800 ),
		new SnakeInfo("SUBWAY SNAKE",	eSnakeType.Metro,		eSnakeCategory.Rare,	eRoadTheme.Forest,	SoundManager.eSoundClip2D.fx_Metro,			800 ),
		new SnakeInfo("LIMOUSINE",		eSnakeType.Limousine,	eSnakeCategory.Rare,	eRoadTheme.Forest,	SoundManager.eSoundClip2D.fx_CarHorn,		800 ),
		new SnakeInfo("EASTER BUNNIES",	eSnakeType.Bunnies,		eSnakeCategory.Rare,	eRoadTheme.Forest,	SoundManager.eSoundClip2D.fx_Bunny,			800 ),
		
		new SnakeInfo("DRAGON",			eSnakeType.Dragon,		eSnakeCategory.Unique,	eRoadTheme.Asia,		SoundManager.eSoundClip2D.fx_Dragon,		1200 ),
		new SnakeInfo("CONGA LINE",		eSnakeType.CongaLine,	eSnakeCategory.Unique,	eRoadTheme.BallRoom,	SoundManager.eSoundClip2D.fx_Ovation,		1200 ),
		new SnakeInfo("SNAKE UNKNOWN",	eSnakeType.SnakeUnknown,eSnakeCategory.Unique,	eRoadTheme.Unknown,		SoundManager.eSoundClip2D.fx_PUBG,			1200 ),
		new SnakeInfo("SOCCER TEAM",	eSnakeType.Soccer_Team,	eSnakeCategory.Unique,	eRoadTheme.Stadium,		SoundManager.eSoundClip2D.fx_SoccerTeam,	1200 ),		
	};
	
	/// <summary>
	/// Returns the roster array itself, so changes made through the result change the table seen by
	/// every lookup here.
	/// </summary>
	public static SnakeInfo[] getSnakes()
	{
		return SNAKES;
	}
	
	/// <summary>
	/// Linear search on the int form of the snake type; an unknown type returns the first roster
	/// entry rather than failing.
	/// </summary>
	public static SnakeInfo getSnakeInfo(int snake)
	{
		for (int i = 0; i < SNAKES.Length; i++)
			if ((int)SNAKES[i].sType == snake)
				return SNAKES[i];
		
		return SNAKES[0];
	}
	
	public static SnakeInfo getSnakeInfo(eSnakeType snake)
	{
		return getSnakeInfo((int)snake);
	}
	
	/// <summary>
	/// Same search as getSnakeInfo but returns the snake's theme, falling back to Forest when the
	/// type is not in the roster.
	/// </summary>
	public static eRoadTheme getRoadThemeBySnake(int snake)
	{
		for (int i = 0; i < SNAKES.Length; i++)
			if ((int)SNAKES[i].sType == snake)
				return SNAKES[i].sTheme;
		
		return eRoadTheme.Forest;
	}
	
	public const int	MAX_SNAKE_LEN				= 50;
	/// <summary>
	/// Index 0 is the start length for every mode except Soccer, which uses index 1.
	/// </summary>
	private static readonly int[] SNAKE_START_LENGTH_BY_GAMEMODE	= { 4, 11 };

	public static int getSnakeStartLenByGM(eGameModes gm)
	{
		if (gm == eGameModes.Soccer)
		{
			return SNAKE_START_LENGTH_BY_GAMEMODE[1];
		}
		
		return SNAKE_START_LENGTH_BY_GAMEMODE[0];
	}

	/// <summary>
	/// Indexed by the integer value of eSnakeCategory; getSnakeGamblingChances reads the Rare and
	/// Unique entries.
	/// </summary>
	public static readonly int[]	SNAKE_GAMBLING_CHANCES		= new int[] { 30, 20, 5 };
	public const int		GAMBLING_FIRST_RARE_SNAKE_ROUND				= 8;
	public const int		GAMBLING_PRICE								= 100;
	public const int		MIN_ROUND_TO_GAMBLING_UNIQUE_SNAKE			= 5;	// min 5
	public const int		MIN_ROUND_TO_GET_FIRST_UNIQUE_SNAKE			= 5;	// min 5

	/// <summary>
	/// Returns two chances, rare then unique. The unique chance is nonzero only when _canUnique is
	/// set and roundDiff has reached the minimum round count, and each chance is set to 0 once
	/// every snake of that category appears in collectedSnakes, which holds snake types as ints.
	/// </summary>
	public static int[] getSnakeGamblingChances(List<int> collectedSnakes, int roundDiff, bool _canUnique = false)
	{
		int[] res	= { SNAKE_GAMBLING_CHANCES[(int)eSnakeCategory.Rare], _canUnique && roundDiff >= MIN_ROUND_TO_GAMBLING_UNIQUE_SNAKE ? SNAKE_GAMBLING_CHANCES[(int)eSnakeCategory.Unique] : 0 };
		
		// Stops at the first rare snake that is missing from the collection; one missing rare is
		// enough to keep the rare chance.
		bool needRare	= false;
		bool hasThis	= false;
		for (int i = 0; i < SNAKES.Length; i ++)
		{
			if (SNAKES[i].sCategory != eSnakeCategory.Rare)
				continue;
			
			hasThis	= false;
			for (int j = 0; j < collectedSnakes.Count; j ++)
				if ((int)SNAKES[i].sType == collectedSnakes[j])
				{
					hasThis = true;
					break;
				}
			
			if (!hasThis)
			{
				needRare = true;
				break;
			}
		}
		
		// Will remove rare snakes chance if player has collected every card
		if (!needRare)
			res[0] = 0;
		
		
		// Same scan for unique snakes; hasThis is reused from the rare scan and reset for each
		// snake.
		bool needUnique	= false;
		for (int i = 0; i < SNAKES.Length; i ++)
		{
			if (SNAKES[i].sCategory != eSnakeCategory.Unique)
				continue;
			
			hasThis	= false;
			for (int j = 0; j < collectedSnakes.Count; j ++)
				if ((int)SNAKES[i].sType == collectedSnakes[j])
				{
					hasThis = true;
					break;
				}
			
			if (!hasThis)
			{
				needUnique = true;
				break;
			}
		}
		
		if (!needUnique)
			res[1] = 0;
		
		
		return res;
	}
	
	/// <summary>
	/// Collects every snake of the requested category whose type is not in collectedSnakes and
	/// returns one at random; any category other than Rare or Unique is treated as Common.
	/// </summary>
	public static eSnakeType getNextSnakeReward(List<int> collectedSnakes, eSnakeCategory sCat)
	{
		List<eSnakeType>	curArr	= new List<eSnakeType>();
		
		switch (sCat)
		{
			case eSnakeCategory.Rare:
				bool hasThisRare = false;
		        for (int i = 0; i < SNAKES.Length; i ++)
		        {
					if (SNAKES[i].sCategory != eSnakeCategory.Rare)
						continue;
					
					hasThisRare = false;
		            for (int j = 0; j < collectedSnakes.Count; j ++)
						if ((int)SNAKES[i].sType == collectedSnakes[j])
		                {
		                    hasThisRare = true;
		                    break;
		                }
					
		            if (!hasThisRare)
					{
						curArr.Add (SNAKES[i].sType);
					}
		        }
				break;
				
			case eSnakeCategory.Unique:
				bool hasThisUnique = false;
		        for (int i = 0; i < SNAKES.Length; i ++)
		        {
					if (SNAKES[i].sCategory != eSnakeCategory.Unique)
						continue;
					
					hasThisUnique = false;
		            for (int j = 0; j < collectedSnakes.Count; j ++)
						if ((int)SNAKES[i].sType == collectedSnakes[j])
		                {
		                    hasThisUnique = true;
		                    break;
		                }
					
		            if (!hasThisUnique)
					{
						curArr.Add (SNAKES[i].sType);
					}
		        }
				break;
			default:
				// common
				bool hasThisCommon = false;
				for (int i = 0; i < SNAKES.Length; i ++)
		        {
					if (SNAKES[i].sCategory != eSnakeCategory.Common)
						continue;

					hasThisCommon = false;
		            for (int j = 0; j < collectedSnakes.Count; j ++)
						if ((int)SNAKES[i].sType == collectedSnakes[j])
		                {
		                    hasThisCommon = true;
		                    break;
		                }

		            if (!hasThisCommon)
					{
						curArr.Add (SNAKES[i].sType);
					}
		        }
				break;
		}
		
		
		// Returns eSnakeType.Invalid when every snake of the category is already collected.
		return curArr.Count > 0 ? curArr[UnityEngine.Random.Range(0, curArr.Count)] : eSnakeType.Invalid;
	}
	/* ===================================================================== END SNAKES ============================================ */

	
	/* ===================================================================== GAME MODES ============================================ */
	public const int MIN_SESSION_TO_CRAZY_MODE	= 2;
	public const int MIN_SESSION_TO_SOCCER_MODE	= 4;
	
	public static readonly GameModeData[]	GAMEMODES = {
			new GameModeData(eGameModes.Normal,		"SNAKE RUN"),
			new GameModeData(eGameModes.Soccer,		"SOCCER"),
			new GameModeData(eGameModes.Crazy,		"CRAZY SNAKE"),
		};
	
	/// <summary>
	/// An index outside the table returns the first entry, the Normal mode.
	/// </summary>
	public static GameModeData getGameModeData(int idx)
	{
		return idx >= 0 && idx < GAMEMODES.Length ? GAMEMODES[idx] : GAMEMODES[0];
	}
	
	/// <summary>
	/// Returns the table position of a mode, or 0 when the mode is not in the table.
	/// </summary>
	public static int getGameModeDataIdx(eGameModes egm)
	{
		for (int i = 0; i < GAMEMODES.Length; i ++)
			if (GAMEMODES[i].id == egm)
				return i;
		
		return 0;
	}
	/* ===================================================================== END GAME MODES ========================================= */
	
	
	
	
	
	
	
	/* ===================================================================== GIFT BONUS ============================================ */
	public const float	GIFT_TIME_LIMIT_IN_MIN				= 5f;
	/// <summary>
	/// Both gift rewards are tied to GAMBLING_PRICE, so changing that constant changes them as
	/// well.
	/// </summary>
	public static readonly int[] FREE_GIFT_REWARDS			= { GAMBLING_PRICE, GAMBLING_PRICE };
	/* ===================================================================== END GIFT BONUS ========================================= */
	
	/* ===================================================================== MUSICS ============================================ */
	private static readonly int[]			NEXT_MUSIC_DIST_LIMIT	= { 150, 300 };
	
	/// <summary>
	/// Returns how many thresholds dist has reached: 100 gives 0, 200 gives 1, 300 or more gives 2,
	/// the array length.
	/// </summary>
	public static int getNextMusicByDist(float dist)
	{
		for (int i = 0; i < NEXT_MUSIC_DIST_LIMIT.Length; i ++)
			if (dist < NEXT_MUSIC_DIST_LIMIT[i])
				return i;
		
		return NEXT_MUSIC_DIST_LIMIT.Length;
	}
	/* ===================================================================== END MUSICS ============================================ */
	
	/* ===================================================================== SNAKE GOOD METER ============================================ */
	public const int NEXT_POWERUP_MAX_DIST			= 600;

	/// <summary>
	/// The third milestone is tied to MAX_SNAKE_LEN, so changing that constant moves this milestone
	/// too.
	/// </summary>
	private static readonly SnakeGoodMeterData[]	SNAKE_GOOD_METER_DATAS			= {
		new SnakeGoodMeterData(10, 	Constants.eLocStrings.SNAKE_LENGTH_1,	5000),
		new SnakeGoodMeterData(25, 	Constants.eLocStrings.SNAKE_LENGTH_2,	50000),
		new SnakeGoodMeterData(MAX_SNAKE_LEN, Constants.eLocStrings.SNAKE_LENGTH_3,	300000),
		new SnakeGoodMeterData(75, 	Constants.eLocStrings.SNAKE_LENGTH_4,	1000000),
		new SnakeGoodMeterData(100, Constants.eLocStrings.SNAKE_LENGTH_5,	2500000),
	};
	
	/// <summary>
	/// Matches only the exact milestone length, so a length of 12 gives INVALID; callers get text
	/// only at the moment a milestone length is reached.
	/// </summary>
	public static Constants.eLocStrings getSnakeGoodMeterText(int len)
	{
		for (int i = 0; i < SNAKE_GOOD_METER_DATAS.Length; i ++)
			if (len == SNAKE_GOOD_METER_DATAS[i].minSLength)
				return SNAKE_GOOD_METER_DATAS[i].textID;
		
		return Constants.eLocStrings.INVALID;
	}
	
	/// <summary>
	/// Exact-length match as above; any length that is not a milestone gets a reward of 1000.
	/// </summary>
	public static int getSnakeGoodMeterReward(int len)
	{
		for (int i = 0; i < SNAKE_GOOD_METER_DATAS.Length; i ++)
			if (len == SNAKE_GOOD_METER_DATAS[i].minSLength)
				return SNAKE_GOOD_METER_DATAS[i].reward;
		
		return 1000;
	}
	/* ===================================================================== END SNAKE GOOD METER ============================================= */

	
	/* ===================================================================== MORE GAMES ============================================ */
	public static readonly	MoreGameData[]	MORE_GAMES	= {
		new MoreGameData(Constants.eGalnoDexGames.HTRP, Constants.MORE_GAMES_HTRP_URL, 90),
	};
	/* ===================================================================== END MORE GAMES ============================================ */
}
