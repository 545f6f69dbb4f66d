// Stand-in for the game services plugin (sign-in, achievements, leaderboards). The player is never signed in:
// each call prints what it would have sent or shown.
using UnityEngine;

public class GameServicesManager
{
	private static GameServicesManager instance;

	public static GameServicesManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameServicesManager();
			}
			return instance;
		}
	}

	//--------------------------------------------------------------

	private static void log(string msg)
	{
		Debug.Log("[game services] not signed in: " + msg);
	}

	public void checkLogin()
	{
		log("would sign in");
	}

	public void showAchievements()
	{
		log("would show the achievements");
	}

	public void showLeaderboards()
	{
		log("would show the leaderboards");
	}

	public void submitScore(string leaderboardId, long score)
	{
		log("would post " + score + " to " + leaderboardId);
	}

	public void increaseAchievement(string id, int steps)
	{
		log("would increase " + id + " by " + steps);
	}

	public void unlockAchievement(string id)
	{
		log("would unlock " + id);
	}

	public void deInit()
	{
		log("would sign out");
		instance = null;
	}
}
