using System;
using Xunit;

public class GamblingTests : GameTest
{
	// the snake selection offers the gambling while the coins pay a gamble (the gold tutorial read when they first did)
	void openGambling(Action<User> state)
	{
		startInMenu(u =>
		{
			u.completeTutorial((int)Constants.eTutorial.GOLD_IS_SEXY);
			state(u);
		});
		play("click MainMenu onSnakeSelection", "wait 2", "click SnakeSelectionGUI onGambleSnake", "wait 1");
		Assert.Contains("[SnakeGamblingGUI]", screen);
	}

	[Fact]
	public void HundredCoinsBuyASnakeByTheGamblingRulesAndNotWithoutThem()
	{
		// Five coins over the price: after one gamble, 5 are left, too few for a second, so the
		// second press can't pay.
		openGambling(u => u.addCoin(GameBalance.GAMBLING_PRICE + 5));
		int owned = user.getCollectedSnakes();

		play("click SnakeGamblingGUI onGamble", "wait 1");
		Assert.Equal(5, user.Coin);
		// the first round always gives a new common snake
		Assert.Equal(owned + 1, user.getCollectedSnakes());
		eSnakeType won = (eSnakeType)user.getSnakeByIdx(owned);
		Assert.Equal(eSnakeCategory.Common, GameBalance.getSnakeInfo(won).sCategory);
		Assert.Contains(GameBalance.getSnakeInfo(won).name, screen);
		Assert.Equal(1, user.GamblingRound);

		// With 5 coins a gamble can't be paid: only a popup shows, and coins, snakes and round
		// stay as they were.
		play("click SnakeGamblingGUI onGamble");
		Assert.Contains("[ConfirmPopUp]", screen);
		Assert.Equal(5, user.Coin);
		Assert.Equal(owned + 1, user.getCollectedSnakes());
		Assert.Equal(1, user.GamblingRound);

		play("click ConfirmPopUp onAccept", "click SnakeGamblingGUI onBack", "wait 2");
		Assert.Contains("[SnakeSelectionGUI]", screen);
	}

	[Fact]
	public void AfterThreeFailedRoundsTheNextOneGivesANewSnake()
	{
		openGambling(u =>
		{
			u.addCoin(GameBalance.GAMBLING_PRICE);
			// The fixed-reward round lies three rounds ahead, so only the three failed rounds can
			// make this round give a snake.
			u.GamblingRound = 5;
			u.NextFixedRewardRound = 8;
			u.FailedRounds = 3;
		});
		int owned = user.getCollectedSnakes();

		UnityEngine.Random.InitState(2);		// a draw that loses by chance
		play("click SnakeGamblingGUI onGamble");
		Assert.Equal(owned + 1, user.getCollectedSnakes());
		Assert.Equal(0, user.FailedRounds);
	}
}
