using UnityEngine;
using UnityEngine.UI;
using GalnoDexCore;

//-------------------------------------------------------------------------
// The end of a run: its distance, length, pickups, score (and goals in soccer), the new hi score mark, the free gift
// (or its timer) or the rating popup, and the ways on.
// Rating: User.RatingState 0 = not counted yet, 1 = RatingTimer counts the seconds of play left before asking,
// 2 = never ask again.

public class Results : WindowGUI
{
	public RectTransform	topInfoPanelPos;
	public Text				titleLbl;
	public Text				distanceLbl;
	public Text				lengthLbl;
	public Text				pickupsLbl;
	public Text				scoreLbl;
	public RectTransform	goalsComp;
	public Text				goalsLbl;
	public Text				newHiScoreLbl;
	public Text				nextFreeGiftLbl;
	public Button			snakeGamblingBtn;

	private static float	lastPlayTime = 0f;		// Time.time when the play time was last counted for the rating

	//--------------------------------------------------------------

	public void setResults(ResultsData rData, bool needToShowAd)
	{
		Localization loc = Localization.Instance;
		titleLbl.text		= loc.getText(Constants.eLocStrings.RESULTS_TITLE);
		distanceLbl.text	= loc.getText(Constants.eLocStrings.RESULTS_DISTANCE) + " " + Util.scoreFormatByPoint((long)rData.distance);
		lengthLbl.text		= loc.getText(Constants.eLocStrings.RESULTS_SNAKELENGHT) + " " + rData.snakeLength;
		pickupsLbl.text		= loc.getText(Constants.eLocStrings.RESULTS_PICKUPS) + " " + rData.pickups;
		scoreLbl.text		= loc.getText(Constants.eLocStrings.RESULTS_SCORE) + " " + Util.scoreFormatByPoint(rData.scoreVals[0]);
		goalsLbl.text		= loc.getText(Constants.eLocStrings.RESULTS_GOALS) + " " + rData.scoreVals[1];
		goalsComp.gameObject.SetActive(rData.gameMode == eGameModes.Soccer);
		newHiScoreLbl.text	= loc.getText(Constants.eLocStrings.RESULTS_NEWHIGHSCORE);
		newHiScoreLbl.gameObject.SetActive(rData.newHiScore);

		if(needToShowAd)
		{
			GalnoDex.AdManager.Instance.ShowAd(true);
		}

		bool askRating = countRating(rData);
		if(!User.Instance.IsBonusTaken && giftTimer().timeIsElapsed())
		{
			User.Instance.setBonusTaken();
			User.Instance.saveData();
		}
		if(User.Instance.IsBonusTaken)
		{
			GUI2D.Instance.CreateFreeGiftPopup(!Util.isActivateNetworkConnection());
		}
		else if(askRating)
		{
			GUI2D.Instance.CreateRatingPopup();
		}
		updateGiftTimer();
	}

	void Update()
	{
		updateGiftTimer();
		snakeGamblingBtn.gameObject.SetActive(User.Instance.Snakes.Count < GameBalance.getSnakes().Length && User.Instance.Coin >= GameBalance.GAMBLING_PRICE);
	}

	private static sTimeInfo giftTimer()
	{
		return Util.getRemainigTime(User.Instance.BonusTimer, eTimeOffSet.Minute, (int)GameBalance.GIFT_TIME_LIMIT_IN_MIN);
	}

	private void updateGiftTimer()
	{
		nextFreeGiftLbl.gameObject.SetActive(!User.Instance.IsBonusTaken);
		if(!User.Instance.IsBonusTaken)
		{
			nextFreeGiftLbl.text = Localization.Instance.getText(Constants.eLocStrings.RESULTS_NEXTFREEGIFT) + " " + giftTimer().TimeInStrInMsc();
		}
	}

	// counts the play time since the last results; true when the rating popup is due after this run
	private static bool countRating(ResultsData rData)
	{
		User u = User.Instance;
		float played = Mathf.Max(0f, Time.time - lastPlayTime);
		lastPlayTime = Time.time;
		if(u.RatingState == 2)
		{
			return false;
		}
		if(u.RatingState == 0)
		{
			u.RatingState = 1;
			u.RatingTimer = (long)Constants.RATING_FIRST_DELAY;
		}
		u.RatingTimer -= (long)played;
		u.saveData();
		return u.RatingTimer <= 0 && rData.distance >= Constants.RATING_MIN_DISTANCE;
	}

	//--------------------------------------------------------------

	public void onPlayAgain()
	{
		GUI2D.playTapSound();
		Gamelogic.GM().restart(true, -1);
	}

	public void onMainMenu()
	{
		GUI2D.playTapSound();
		Gamelogic.GM().exitToMenu();
	}

	public void onSnakeSelection()
	{
		GUI2D.playTapSound();
		Gamelogic.GM().exitToMenu((int)eGameState.SnakeSelection);
	}

	public void onSnakeGambling()
	{
		GUI2D.playTapSound();
		Gamelogic.GM().exitToMenu((int)eGameState.SnakeGambling);
	}
}
