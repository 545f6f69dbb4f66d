using Xunit;

public class GamblingTests : GameTest
{
	void openGambling()
	{
		startInMenu();
		play("click MainMenu onSnakeSelection", "wait 2", "click SnakeSelectionGUI onGambleSnake", "wait 1");
		Assert.Contains("[SnakeGamblingGUI]", screen);
	}

	[Fact]
	public void HundredCoinsBuyASnakeByTheGamblingRules()
	{
		openGambling();
		user.addCoin(GameBalance.GAMBLING_PRICE + 5);
		int owned = user.getCollectedSnakes();

		play("click SnakeGamblingGUI onGamble", "wait 1");
		Assert.Equal(5, user.Coin);
		// the first round always gives a new common snake
		Assert.Equal(owned + 1, user.getCollectedSnakes());
		eSnakeType won = (eSnakeType)user.getSnakeByIdx(owned);
		Assert.Equal(eSnakeCategory.Common, GameBalance.getSnakeInfo(won).sCategory);
		Assert.Contains(GameBalance.getSnakeInfo(won).name, screen);
		Assert.Equal(1, user.GamblingRound);
	}

	[Fact]
	public void AfterThreeFailedRoundsTheNextOneGivesANewSnake()
	{
		openGambling();
		user.addCoin(GameBalance.GAMBLING_PRICE);
		user.GamblingRound = 5;
		user.NextFixedRewardRound = 8;
		user.FailedRounds = 3;
		int owned = user.getCollectedSnakes();

		UnityEngine.Random.InitState(2);		// a draw that loses by chance
		play("click SnakeGamblingGUI onGamble");
		Assert.Equal(owned + 1, user.getCollectedSnakes());
		Assert.Equal(0, user.FailedRounds);
	}

	[Fact]
	public void WithoutTheCoinsNothingIsGambled()
	{
		openGambling();
		user.addCoin(GameBalance.GAMBLING_PRICE - 1);
		int owned = user.getCollectedSnakes();

		play("click SnakeGamblingGUI onGamble");
		Assert.Contains("[ConfirmPopUp]", screen);
		Assert.Equal(GameBalance.GAMBLING_PRICE - 1, user.Coin);
		Assert.Equal(owned, user.getCollectedSnakes());
		Assert.Equal(0, user.GamblingRound);

		play("click ConfirmPopUp onAccept", "click SnakeGamblingGUI onBack", "wait 2");
		Assert.Contains("[SnakeSelectionGUI]", screen);
	}
}
