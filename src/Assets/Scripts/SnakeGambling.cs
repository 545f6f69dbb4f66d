/*
 * Decides which snake one gambling round gives and updates the saved counters. gamblingSnake
 * layers its choices: a scheduled fixed reward, a cap that turns a third straight win into an
 * owned snake, a pity reward after failed rounds, then a random roll by category, with an owned
 * snake as the last fallback. Owned snakes come from oldSnakes without repeats until the pool
 * empties and is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

#region Data Structure

public struct SnakeInfo
{
	public SnakeInfo(string n, eSnakeType st, eSnakeCategory sc, eRoadTheme rt, SoundManager.eSoundClip2D sfx, int cp)
	{
		name		= n;
		sType		= st;
		sCategory	= sc;
		sTheme		= rt;
		sound		= sfx;
		cPrice		= cp;
	}

	public string					name;
	public eSnakeType				sType;
	public eSnakeCategory			sCategory;
	public eRoadTheme				sTheme;
	public SoundManager.eSoundClip2D sound;
	public int						cPrice;
}

#endregion

public static class SnakeGambling
{
	/// <summary>
	/// Owned non-Unique snakes not yet handed out as repeats.
	/// </summary>
	private static List<eSnakeType> oldSnakes = new List<eSnakeType>();
	/// <summary>
	/// Consecutive rounds that gave a new snake; kept only in memory, not in UserData.
	/// </summary>
	private static int lastWonSnakes = 0;

	private static void generateOldSnakes()
	{
		oldSnakes.Clear();
		for(int i=0; i<User.Instance.getCollectedSnakes(); i++)
		{
			eSnakeType st = (eSnakeType)User.Instance.getSnakeByIdx(i);
			if(GameBalance.getSnakeInfo((int)st).sCategory == eSnakeCategory.Unique)
				continue;

			oldSnakes.Add(st);
		}
	}

	public static void updateOldSnakes()
	{
		if(oldSnakes.Count == 0)
			generateOldSnakes();
	}

	private static eSnakeType getNextOldSnake()
	{
		if(oldSnakes.Count <= 0)
			generateOldSnakes();

		int idx = Random.Range(0, oldSnakes.Count);

		eSnakeType rSnakeType = oldSnakes[idx];
		oldSnakes.RemoveAt(idx);

		return rSnakeType;
	}

	public static SnakeGamblingReward gamblingSnake()
	{
		eSnakeType rSnakeType = eSnakeType.Invalid;
		int collectedSnakes   = User.Instance.getCollectedSnakes();
		bool wasNewSnake	  = false;
		bool wasOfferSnake	  = false;

		// With default counters, round 0 gives a Common and sets the next fixed round to 2. Round
		// 2 gives a Common and points to GAMBLING_FIRST_RARE_SNAKE_ROUND, and that round gives a
		// Rare.
		if(User.Instance.GamblingRound == User.Instance.NextFixedRewardRound)
		{
			if(User.Instance.isSpecialOfferActivated())
			{
				wasOfferSnake = true;
				if(User.Instance.GamblingRound <= GameBalance.GAMBLING_FIRST_RARE_SNAKE_ROUND)
				{
					rSnakeType = GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Rare);
					wasNewSnake = true;
				}

			} else
			{
				if(User.Instance.GamblingRound <= 2)
				{
					rSnakeType = GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Common);
					User.Instance.NextFixedRewardRound = (User.Instance.GamblingRound == 2) ? GameBalance.GAMBLING_FIRST_RARE_SNAKE_ROUND : 2;
					wasNewSnake = true;

				} else
				if(User.Instance.GamblingRound == GameBalance.GAMBLING_FIRST_RARE_SNAKE_ROUND)
				{
					rSnakeType = GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Rare);
					wasNewSnake = true;
				}
			}
		}

		// An offer round uses a fixed roll of 1 instead of a random 0-99.
		int newSnakeRoll = wasOfferSnake ? 1 : Random.Range(0, 100);

		// After two new snakes in a row, a player without the offer gets an owned snake, even over
		// a fixed reward.
		if(!User.Instance.isSpecialOfferActivated() && (lastWonSnakes >= 2))
		{
			wasNewSnake		= false;
			rSnakeType		= getNextOldSnake();
		}

		// G U A R A N T I E
		// jeder 3. RUN is sack sicher

		if(User.Instance.FailedRounds >= 3)
		{
			// From 3 failed rounds the result is replaced by the next Common. From 4 it is a Rare
			// when no Common is left, and from 5 a Unique when no Rare is left. If every lookup is
			// Invalid, the roll below decides.
			rSnakeType = GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Common);
			
			if(rSnakeType != eSnakeType.Invalid)
				wasNewSnake = true;
			else
			if(User.Instance.FailedRounds >= 4)
			{
				rSnakeType = GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Rare);
				
				if(rSnakeType != eSnakeType.Invalid)
					wasNewSnake = true;
				else
				if(User.Instance.FailedRounds >= 5)
				{
					rSnakeType = GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Unique);
					
					if(rSnakeType != eSnakeType.Invalid)
						wasNewSnake = true;
				}
			}
		}
		

		if(rSnakeType == eSnakeType.Invalid)
		{
			if(newSnakeRoll <= GameBalance.SNAKE_GAMBLING_CHANCES[(int)eSnakeCategory.Common])
			{
				int 	categoryRoll	= Random.Range(0, 100);

				int[] 	arr     = GameBalance.getSnakeGamblingChances(  User.Instance.Snakes, 
																		( User.Instance.GamblingRound-User.Instance.LastUniqueSnakeRewarded),
																		(User.Instance.GamblingRound >= GameBalance.MIN_ROUND_TO_GET_FIRST_UNIQUE_SNAKE));
			
				int		cuRange	= arr[(int)eSnakeCategory.Common] 	+ arr[(int)eSnakeCategory.Rare];
				
				// categoryRoll 0-99 falls into bands: above Common+Rare gives Common, above Rare
				// up to Common+Rare gives Rare, and Rare or below gives Unique. With Common 60 and
				// Rare 30, a roll of 95 gives Common, 50 gives Rare and 10 gives Unique.
				if(categoryRoll > cuRange)
				{
					rSnakeType	   	= GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Common);
				
				} else 
				if((categoryRoll > arr[(int)eSnakeCategory.Rare]) && (categoryRoll <= cuRange))
				{
					rSnakeType	   	= GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Rare);


					if(!User.Instance.isSpecialOfferActivated() && User.Instance.GamblingRound < GameBalance.GAMBLING_FIRST_RARE_SNAKE_ROUND)
					{
						// NextFixedRewardRound is set to this round, which is passed once
						// GamblingRound is incremented below, so the scheduled round check stops
						// matching.
						User.Instance.NextFixedRewardRound = User.Instance.GamblingRound;
					}
				} else
				{
					rSnakeType		= GameBalance.getNextSnakeReward(User.Instance.Snakes, eSnakeCategory.Unique);
				}

				// Set even if the category had nothing left; the Invalid check below undoes it.
				wasNewSnake = true;
			} else
			{
				rSnakeType = getNextOldSnake();
			}

		}

		if(rSnakeType == eSnakeType.Invalid)
		{
			wasNewSnake = false;
			rSnakeType = getNextOldSnake();
		}

		if(wasNewSnake)
		{
			User.Instance.FailedRounds = 0;
			lastWonSnakes++;

		} else
		{
			lastWonSnakes = 0;
			// A negative stored count is clamped to 0 before this failure is counted.
			if(User.Instance.FailedRounds < 0)
				User.Instance.FailedRounds = 0;

			User.Instance.FailedRounds++;
		}

		User.Instance.GamblingRound++;
		User.Instance.saveData();

		Debug.Log("GamblinSnake@2: " 	+ rSnakeType.ToString()
				  				     	+ "(" + wasNewSnake.ToString() + ") " 
				  				     	+ User.Instance.GamblingRound + " "
				  				     	+ User.Instance.Coin
				  				     	+ " OLD snakes: " + oldSnakes.Count);

		SnakeGamblingReward snRew;
		snRew.sType		= rSnakeType;
		snRew.wasNewSnake = wasNewSnake;

		return snRew;
	}
}
