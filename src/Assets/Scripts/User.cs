using UnityEngine;
using System.Collections.Generic;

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
