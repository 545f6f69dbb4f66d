using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of id/value pairs stands in for a dictionary, which JsonUtility cannot serialize.
/// </summary>
[System.Serializable]
public class UserStat
{
	public int sID;
	public int val;
}

[System.Serializable]
public class AchiData
{
	public string achID;
	public float val;
}


/// <summary>
/// JsonUtility maps fields by name, so renaming a field loses its saved value.
/// </summary>
[System.Serializable]
public class UserData
{
	public int			coin				= 0;
	public List<int>	hiScores			= new List<int>();
	public List<int>	hiScoresSent		= new List<int>();
	public int			lastSelectedSnake	= 0;
	public int			// [0] Classic / [1] Quest / [2] Battle
						lastSelectGameMode	= 0;
	public List<int>	snakes				= new List<int>();	
	public float		distanceTaken		= 0.0f;
	public long			bonusTimer			= 0; 
	public int			bonusTaken			= 0;
	public int			graphicsQuality		= 0;
	public int			controlMethod		= 0;
	public List<int>	tutorialsCompleted	= new List<int>();
	public int			version				= 0;


	public int			autoDetail			= 0;	// if set max detail not a possible choice
	public int			ratingState			= 0;
	public long			ratingTimer			= 0;

	public long 		lastButterFlyTimer	= 0;
	
	public List<UserStat>	
						stats				= new List<UserStat>();
	
	public int			sGamblingRound				= 0;
	public int			sNextFixedSnakeRewardRound	= 0;
	public int			sLastUniqueSnakeRewarded	= 0;
	public int			sFailedRounds				= 0;

	/// <summary>
	/// A new save gets 1 in loadData. Only a value above 0 is treated as enabled.
	/// </summary>
	public float		soundVol			= 0.0f;
	public float		musicVol			= 0.0f;
	public int			specialOffer		= 0;
	public int			batterySaveMode		= 0;
	public List<int>	androidGamesVisited	= new List<int>();
	public List<int>	iosGamesVisited		= new List<int>();

	public int			premiumUser			= 0;
	
	
	public int			supportedLang = 0;
	public int			langSetup     = 0;
	public int			isUserLogoutFromGS = 0;
	public int			isUserCancelLoginToGS = 0;

	public int 			isUserWantToSeeAD = 0;
	public int 			userEURegionStatus = 0;	// this is set to 1 if user is from EU-region - we need at least passive consent from him

}

// The player's saved state: UserData as JSON in PlayerPrefs, loaded on the first use of Instance.
// Timers are DateTime.UtcNow ticks.
public class User
{
	private const string SAVE_KEY = "UserData";

	private static User instance = null;
	public static User Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new User();
				instance.loadData();
			}
			return instance;
		}
	}

	private UserData data;

	// forgets the state in memory: the next use of Instance reads the saved one (as a new start of the game does)
	public static void reload()
	{
		instance = null;
	}

	private static long now { get { return System.DateTime.UtcNow.Ticks; } }

	private void loadData()
	{
		string json = PlayerPrefs.GetString(SAVE_KEY, string.Empty);
		data = null;
		if (!string.IsNullOrEmpty(json))
			data = JsonUtility.FromJson<UserData>(json);

		// With no usable save, a fresh state is made that owns and selects GreenSnake. This keeps
		// the gambling pool of old snakes non-empty.
		if (data == null)
		{
			data = new UserData();
			data.version			= Constants.VERSION_CODE_INT;
			data.soundVol			= 1f;
			data.musicVol			= 1f;
			data.supportedLang		= (int)Constants.eSupportedLangs.ENG;
			data.snakes.Add((int)eSnakeType.GreenSnake);
			data.lastSelectedSnake	= (int)eSnakeType.GreenSnake;
		}
	}

	public void saveData()
	{
		// None of the setters save; callers must call this after changing anything. PlayerPrefs
		// writes to disk on Save or on a normal quit.
		PlayerPrefs.SetString(SAVE_KEY, JsonUtility.ToJson(data));
	}

	// ---------------------------------------------------------------- settings
	public bool SoundEnabled	{ get { return data.soundVol > 0f; }	set { data.soundVol = value ? 1f : 0f; } }
	public bool MusicEnabled	{ get { return data.musicVol > 0f; }	set { data.musicVol = value ? 1f : 0f; } }
	public int ControlMethod	{ get { return data.controlMethod; }	set { data.controlMethod = value; } }
	public int GraphicsQuality	{ get { return data.graphicsQuality; }	set { data.graphicsQuality = value; } }
	public int AutoDetail		{ get { return data.autoDetail; }		set { data.autoDetail = value; } }
	public bool BatterySaveMode	{ get { return data.batterySaveMode == 1; }	set { data.batterySaveMode = value ? 1 : 0; } }
	public bool isLangSet		{ get { return data.langSetup == 1; }	set { data.langSetup = value ? 1 : 0; } }
	public int UserWantToSeeAD	{ get { return data.isUserWantToSeeAD; }	set { data.isUserWantToSeeAD = value; } }	// 0 not asked, 1 accepted, 2 declined

	public Constants.eSupportedLangs SupportedLang
	{
		get { return (Constants.eSupportedLangs)data.supportedLang; }
		set { data.supportedLang = (int)value; }
	}

	// ---------------------------------------------------------------- coins
	public int Coin { get { return data.coin; } }

	public void addCoin(int amount)
	{
		// Never goes below 0. For example, 30 coins plus -50 gives 0.
		data.coin = Mathf.Max(0, data.coin + amount);
	}

	/// <summary>
	/// Leaves coins unchanged and returns false when there are not enough.
	/// </summary>
	public bool spendCoin(int amount)
	{
		if (data.coin < amount)
			return false;
		data.coin -= amount;
		return true;
	}

	// ---------------------------------------------------------------- snakes
	public List<int> Snakes { get { return data.snakes; } }
	public int LastSelectedSnake { get { return data.lastSelectedSnake; } set { data.lastSelectedSnake = value; } }

	public void addSnake(int snake)
	{
		if (!data.snakes.Contains(snake))
			data.snakes.Add(snake);
	}

	public bool hasSnake(int snake)
	{
		return data.snakes.Contains(snake);
	}

	public int getCollectedSnakes()
	{
		return data.snakes.Count;
	}

	public int getSnakeByIdx(int idx)
	{
		return data.snakes[idx];
	}

	// (int)eRoadTheme of the selected snake
	public int getRoadTheme()
	{
		return (int)GameBalance.getRoadThemeBySnake(data.lastSelectedSnake);
	}

	// ---------------------------------------------------------------- game modes, scores, stats
	public int getGameMode()
	{
		return data.lastSelectGameMode;
	}

	public void setGameMode(eGameModes gm)
	{
		data.lastSelectGameMode = (int)gm;
		saveData();
	}

	public int getHiScore(int gm)
	{
		return (gm >= 0 && gm < data.hiScores.Count) ? data.hiScores[gm] : 0;
	}

	// a run in gm ended with score: true when it beats the hi score
	public bool setHiScore(int gm, int score)
	{
		// Pads missing modes with 0. For example, gm 2 on an empty list gives [0, 0, 0]. A score
		// of 0 never beats a padded entry.
		while (data.hiScores.Count <= gm)
			data.hiScores.Add(0);
		if (score <= data.hiScores[gm])
			return false;
		data.hiScores[gm] = score;
		return true;
	}

	// a mode selectable in the menu was not played yet (it has no hi score)
	public bool needGameModeJiggle()
	{
		for (int i = 0; i < GameBalance.GAMEMODES.Length; i++)
			if (needGameModeJiggle(GameBalance.GAMEMODES[i].id))
				return true;
		return false;
	}

	public bool needGameModeJiggle(eGameModes gm)
	{
		// A mode whose best score is 0 counts as not played.
		return getHiScore((int)gm) == 0;
	}

	public void addDistance(float dist)
	{
		data.distanceTaken += dist;
	}

	private int getStat(int id)
	{
		for (int i = 0; i < data.stats.Count; i++)
			if (data.stats[i].sID == id)
				return data.stats[i].val;
		return 0;
	}

	public void addStat(int id, int val)
	{
		for (int i = 0; i < data.stats.Count; i++)
			if (data.stats[i].sID == id)
			{
				data.stats[i].val += val;
				return;
			}
		UserStat s = new UserStat();
		s.sID = id;
		s.val = val;
		data.stats.Add(s);
	}

	public int Sessions { get { return getStat((int)Constants.eUserStats.SessionStarted); } }

	public void incSessions()
	{
		addStat((int)Constants.eUserStats.SessionStarted, 1);
	}

	// one of the showable stats the player has, as a line (STAT_1 + stat, {0} = value); null when there is none
	public string getStatAsString()
	{
		List<int> have = new List<int>();
		// Stat ids below MAX_SHOWABLE map to text STAT_1 + id, so stat ids and those texts must
		// stay in the same order.
		for (int i = 0; i < (int)Constants.eUserStats.MAX_SHOWABLE; i++)
			if (getStat(i) > 0)
				have.Add(i);
		if (have.Count == 0)
			return null;
		int st = have[Random.Range(0, have.Count)];
		return string.Format(Localization.Instance.getText(Constants.eLocStrings.STAT_1 + st), getStat(st));
	}

	// ---------------------------------------------------------------- tutorials
	public bool isTutorialCompleted(int tut)
	{
		return data.tutorialsCompleted.Contains(tut);
	}

	public void completeTutorial(int tut)
	{
		if (!data.tutorialsCompleted.Contains(tut))
			data.tutorialsCompleted.Add(tut);
	}

	// the in-run tutorial is done (DirectControlOff completes it)
	public bool isInterativeTutorialCompleted()
	{
		return isTutorialCompleted((int)Constants.eTutorial.POWERUPS);
	}

	// true once the player has played enough sessions for soccer and the soccer team was not given yet
	public bool NeedToShowSoccerModeTutorial
	{
		get
		{
			return Sessions >= GameBalance.MIN_SESSION_TO_SOCCER_MODE && !isTutorialCompleted((int)Constants.eTutorial.SOCCER_GIFT);
		}
		set
		{
			// Setting true does nothing; a completed tutorial is never undone.
			if (!value)
				completeTutorial((int)Constants.eTutorial.SOCCER_GIFT);
		}
	}

	// ---------------------------------------------------------------- free gift
	public long BonusTimer { get { return data.bonusTimer; } set { data.bonusTimer = value; } }	// when the gift timer started
	public bool IsBonusTaken { get { return data.bonusTaken == 1; } }	// the gift is ready to be taken

	public void setBonusTaken()
	{
		data.bonusTaken = 1;
	}

	// the gift was given: the next one is ready GIFT_TIME_LIMIT_IN_MIN from now
	public void setNextBonus()
	{
		data.bonusTaken = 0;
		data.bonusTimer = now;
	}

	// ---------------------------------------------------------------- butterfly
	public bool canSeeButterFly()
	{
		// Compares ticks, with 10,000,000 per second. For example, 60 s is 600,000,000 ticks. A
		// timer of 0 makes this true on first play.
		return now - data.lastButterFlyTimer >= GameBalance.NEXT_BUTTER_FLY_TIME_IN_SEC * System.TimeSpan.TicksPerSecond;
	}

	public void resetLastButterFlyTimer()
	{
		data.lastButterFlyTimer = now;
	}

	// ---------------------------------------------------------------- rating
	public int RatingState		{ get { return data.ratingState; }	set { data.ratingState = value; } }
	public long RatingTimer		{ get { return data.ratingTimer; }	set { data.ratingTimer = value; } }

	// ---------------------------------------------------------------- gambling, offers
	public int GamblingRound			{ get { return data.sGamblingRound; }				set { data.sGamblingRound = value; } }
	public int NextFixedRewardRound		{ get { return data.sNextFixedSnakeRewardRound; }	set { data.sNextFixedSnakeRewardRound = value; } }
	public int LastUniqueSnakeRewarded	{ get { return data.sLastUniqueSnakeRewarded; }		set { data.sLastUniqueSnakeRewarded = value; } }
	/// <summary>
	/// SnakeGambling resets this to 0 whenever a new snake is won.
	/// </summary>
	public int FailedRounds				{ get { return data.sFailedRounds; }				set { data.sFailedRounds = value; } }

	public bool PremiumUser { get { return data.premiumUser == 1; } set { data.premiumUser = value ? 1 : 0; } }

	public bool isSpecialOfferActivated()
	{
		// Only the value 1 counts as active.
		return data.specialOffer == 1;
	}

	public void specialOfferActivated()
	{
		data.specialOffer = 1;
	}
}
