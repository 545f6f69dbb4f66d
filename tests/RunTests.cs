/*
 * The tests play whole runs from the menu and check the countdown, movement, steering, pausing,
 * the end of a run and the results with their popups. Time passes only through wait lines and
 * waitUntil, so each check reads the game after a known stretch of frames.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void SnakeRunCountsDownEatsGrowsScoresDiesAndSavesTheHiScore()
	{
		startInMenu(u =>
		{
			for (int i = 0; i < Constants.TUTORIALS; i++)
				u.completeTutorial(i);
		});
		play("click MainMenu onPlay", "wait 1.5");
		// 1.5 seconds after Play the HUD shows the countdown's 3 and the run has not begun; five
		// seconds after Play it is on with four cells.
		Assert.Contains("[HUD] 3 |", screen);
		Assert.False(gm.isIngame());

		play("wait 3.5");
		Assert.True(gm.isIngame());
		Assert.Equal(4, gm.snake.Count);

		// the start road's apple stands four cells ahead of the head's first cell... and eight from the start
		waitUntil(() => head.z > 13f);
		// With the apple eaten, the snake is one cell longer and the score holds at least an
		// apple's value.
		Assert.Equal(5, gm.snake.Count);
		Assert.True(gm.Score >= GameBalance.getGameObjectScoreVal(eRoadObjectType.Fruit_Apple));

		// Turning right ends the run with the head past x 9, and three seconds later the results
		// show a new high score, print the post to Normal's leaderboard and save the score as the
		// hi score.
		play("click HUD onRightPressed");
		waitUntil(() => gm.isEndgame(), 8f);
		Assert.True(head.x > 9f);
		play("wait 3");
		Assert.Contains("[Results]", screen);
		Assert.Contains("NEW HIGH SCORE", screen);
		Assert.True(printed("would post " + gm.Score + " to " + Constants.getLeadBoardsID((int)eGameModes.Normal)));
		Assert.Equal(gm.Score, user.getHiScore((int)eGameModes.Normal));
		Assert.True(gm.Score > 0);
	}

	[Fact]
	public void CrazySnakeRunsTwiceAsFastAndSteersByDPad()
	{
		startRun(eGameModes.Crazy, state: u => u.ControlMethod = (int)Constants.eControl.DPAD);
		float z = head.z;
		play("wait 2");
		// Crazy moves once every half basic move time, so with a basic time of T, two seconds
		// cover 2 / (T / 2) cells; precision 0 compares whole numbers.
		Assert.Equal(2f / (GameBalance.eBasicMoveTimeStamp / 2f), head.z - z, 0);

		play("click HUD onDPAD_LeftPressed", "wait 0.5");
		float x = head.x;
		Assert.True(x < 4f);
		play("click HUD onDPAD_RightPressed", "wait 0.25");
		Assert.True(head.x < x);		// never straight back into the body
		play("click HUD onDPAD_UpPressed", "wait 0.5", "click HUD onDPAD_RightPressed", "wait 0.75");
		Assert.True(head.x > x);
		Assert.True(gm.isIngame());
	}

	[Fact]
	public void PauseResumeWithCountdownAndExits()
	{
		startRun();
		play("click HUD onPause");
		Vector3 paused = head;
		// While paused, two seconds move nothing; Resume starts a countdown, so one second later
		// the head is still where it stopped.
		play("wait 2");
		Assert.Equal(paused, head);
		Assert.True(open<HUD>().pausePanel.gameObject.activeSelf);

		play("click HUD onResume", "wait 1");
		Assert.Equal(paused, head);
		play("wait 3");
		Assert.True(gm.isIngame());
		Assert.NotEqual(paused, head);

		play("click HUD onPause", "click HUD onSnakeSelection", "wait 2");
		Assert.Contains("[SnakeSelectionGUI]", screen);

		play("click SnakeSelectionGUI onPlay", "wait 5", "click HUD onPause", "click HUD onExit", "wait 2");
		Assert.Contains("[MainMenu]", screen);
		Assert.DoesNotContain("[HUD]", screen);

		// with the coins for a gamble, the pause offers the gambling instead of the snakes
		restartWith(u => u.addCoin(GameBalance.GAMBLING_PRICE));
		play("click MainMenu onPlay", "wait 5", "click HUD onPause", "click HUD onSnakeGambling", "wait 2");
		Assert.Contains("[SnakeGamblingGUI]", screen);

		// runs left before their end are kept all the same
		start();
		// Three runs were started here (startRun's, the snake selection's and the one after the
		// restart) and none reached its end, yet the count holds 3 after another start.
		Assert.Equal(3, user.Sessions);
	}

	[Fact]
	public void LeavingARunOnAPickupsCellPaysNothingMore()
	{
		startRun();
		waitUntil(() => head.z >= 12f);		// on the start road's apple, eaten
		// The run is left with the head on the eaten apple's cell; the new run's start road lists
		// the apple at x 4, row 12 again.
		play("click HUD onPause", "click HUD onExit", "wait 2", "click MainMenu onPlay", "wait 5");
		Assert.Contains("Fruit_Apple(4,12)", screen);
	}

	[Fact]
	public void ResultsLeadToAnotherRunOrTheMenus()
	{
		startRun();
		play("click HUD onLeftPressed", "wait 5");
		Assert.Contains("[Results]", screen);
		// gambling only with the coins for one: the new player's gift pays them
		Assert.DoesNotContain("SNAKE GAMBLING", screen);
		// The gift pays enough for a gamble, and only then do the results offer the gambling.
		play("click FreeGiftPopup onTake", "wait 0.1");
		Assert.Contains("SNAKE GAMBLING", screen);
		play("click Results onPlayAgain", "wait 5");
		Assert.True(gm.isIngame());
		Assert.DoesNotContain("[Results]", screen);
	}

	[Fact]
	public void ACaughtButterflyAndAReadyGiftComeWithTheResults()
	{
		// a fruit spawner of the fruit tutorial's road lets out a butterfly, and the player steers onto it
		startRun(eGameModes.Normal, eRoadPatternType.Tutorial_1, u => u.ControlMethod = (int)Constants.eControl.DPAD);
		Random.InitState(4);
		string heading = "Up";
		bool seen = false;
		// Steers toward the butterfly by its x offset, with a half-cell band where it keeps going
		// up, until the butterfly has shown up and gone or 40 seconds have passed; InitState(4)
		// fixes the random draws.
		for (float t = 0f; t < 40f && !(seen && gm.ButterFly == null); t += 0.1f)
		{
			play("wait 0.1");
			if (gm.ButterFly == null)
				continue;
			seen = true;
			float dx = gm.ButterFly.transform.position.x - head.x;
			string to = dx > 0.5f ? "Right" : dx < -0.5f ? "Left" : "Up";
			if (to != heading)
				play("click HUD onDPAD_" + (heading = to) + "Pressed");
		}
		play("click HUD onDPAD_LeftPressed", "wait 5");
		Assert.Contains("[Results]", screen);
		Assert.Contains("[FreeGiftPopup]", screen);
		Assert.Contains("[ButterflyRewardPopup]", screen);

		// offline, the video for more pays nothing
		int coins = user.Coin;
		EngineHost.Reachability = NetworkReachability.NotReachable;
		play("click ButterflyRewardPopup onDouble");
		Assert.Contains(Localization.Instance.getText(Constants.eLocStrings.VIDEOAD_IS_NOT_AVAILABLE), screen);
		EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		play("click ConfirmPopUp onAccept", "click ButterflyRewardPopup onDouble", "click EditorVideoAdPopup onVideoFinished", "click FreeGiftPopup onTake");
		// The coins rise by the first free gift reward and by BUTTERFLY_REWARDS[1], which comes
		// with the finished video.
		Assert.Equal(coins + GameBalance.FREE_GIFT_REWARDS[0] + GameBalance.BUTTERFLY_REWARDS[1], user.Coin);
		Assert.False(user.IsBonusTaken);
	}
}
