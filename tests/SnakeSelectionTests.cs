/*
 * The tests browse the snake selection from a new player's menu: playing with an owned snake, and
 * a locked one whose purchase the store refuses.
 */
using Xunit;

public class SnakeSelectionTests : GameTest
{
	[Fact]
	public void BrowseChooseAnOwnedSnakeAndPlayWithIt()
	{
		startInMenu();
		// Added straight to the user, so the selection shows Milk Snake two steps after the Green
		// Snake it opens on.
		user.addSnake((int)eSnakeType.MilkSnake);
		play("click MainMenu onSnakeSelection", "wait 2");
		Assert.Contains("[SnakeSelectionGUI]", screen);
		Assert.Contains("GREEN SNAKE", screen);

		play("click SnakeSelectionGUI onNextSnake", "wait 1", "click SnakeSelectionGUI onNextSnake", "wait 1");
		Assert.Contains("MILK SNAKE", screen);

		play("click SnakeSelectionGUI onPlay", "wait 4");
		// Play saves the shown snake as the last selected, builds the run's head from it and sets
		// the road theme to Desert.
		Assert.Equal((int)eSnakeType.MilkSnake, user.LastSelectedSnake);
		Assert.Contains("[HUD]", screen);
		Assert.StartsWith("Milk_Snake_Head", gm.snake[0].name);
		Assert.Equal((int)eRoadTheme.Desert, RoadGenerator.Instance.levelTheme);
	}

	[Fact]
	public void ALockedSnakeOffersThePurchaseWhichTheStoreRefuses()
	{
		startInMenu();
		play("click MainMenu onSnakeSelection", "wait 2", "click SnakeSelectionGUI onNextSnake", "wait 1");
		Assert.Contains("BLUE RACER", screen);
		Assert.True(open<SnakeSelectionGUI>().snakeLockedImg.gameObject.activeSelf);

		play("click SnakeSelectionGUI onBuy");
		Assert.Contains("[SnakePurchaseGUI]", screen);

		play("click SnakePurchaseGUI onBuy", "wait 0.5");
		Assert.DoesNotContain("SnakePurchaseGUI", screen);
		Assert.True(printed("purchase refused"));
		Assert.False(user.hasSnake((int)eSnakeType.BlueRacer));

		// choosing a locked snake keeps the last owned one
		Assert.Contains("[ConfirmPopUp] " , screen);
		// The refused purchase leaves a confirm popup, closed before Back.
		play("click ConfirmPopUp onAccept", "click SnakeSelectionGUI onBack", "wait 2");
		Assert.Equal((int)eSnakeType.GreenSnake, user.LastSelectedSnake);
		Assert.Contains("[MainMenu]", screen);
	}
}
