/*
 * The tests cover the free gift's video, the special offer and the paid snake purchases completed
 * through IAPManager, and the game services buttons, each from a new player's menu.
 */
using UnityEngine;
using Xunit;

public class StoreAdsServicesTests : GameTest
{
	[Fact]
	public void FreeGiftReadyForANewPlayerThroughTheVideoPopupThenOnItsTimer()
	{
		startInMenu();
		Assert.Contains("FREE GIFT!", screen);
		play("click MainMenu onGift");
		Assert.Contains("[EditorVideoAdPopup]", screen);

		play("click EditorVideoAdPopup onVideoFinished");
		// A finished video pays the first free gift reward and leaves IsBonusTaken false, while a
		// closed one pays nothing and sets it true.
		Assert.Equal(GameBalance.FREE_GIFT_REWARDS[0], user.Coin);
		Assert.False(user.IsBonusTaken);
		Assert.Contains("[ConfirmPopUp]", screen);
		Assert.DoesNotContain("FREE GIFT!", screen);
	}

	[Fact]
	public void SkippedVideoPaysNothing()
	{
		startInMenu();
		play("click MainMenu onGift", "click EditorVideoAdPopup onClosePopup");
		Assert.Equal(0, user.Coin);
		Assert.True(user.IsBonusTaken);
	}

	[Fact]
	public void SpecialOfferIsRefusedByTheStoreAndPaysWhenPaid()
	{
		// With both gold tutorials done, the menu offers the special offer.
		startInMenu(u =>
		{
			u.completeTutorial((int)Constants.eTutorial.GOLD_IS_SEXY);
			u.completeTutorial((int)Constants.eTutorial.CLOSE_SNAKE_SELECTION_AFTER_GOLD_TUTORIAL);
		});
		play("click MainMenu onSpecialOffer", "click SpecialOffer onOk", "wait 0.5");
		Assert.True(printed("purchase refused"));
		Assert.DoesNotContain("SpecialOffer", screen);
		Assert.False(user.isSpecialOfferActivated());
		Assert.Equal(0, user.Coin);

		// A paid purchase completed by hand activates the offer and pays its coins.
		IAPManager.Instance.completePaidPurchase(Constants.IAP_SPECIAL_OFFER_1);
		Assert.True(user.isSpecialOfferActivated());
		Assert.Equal(GameBalance.SPECIAL_OFFER_COIN_REWARD, user.Coin);

		play("click ConfirmPopUp onAccept", "click MainMenu onOptions", "wait 0.5", "click SettingsGUI onRestore");
		Assert.Contains(Localization.Instance.getText(Constants.eLocStrings.RESTORE_PURCHASE_OK), screen);
		// A new player's restore leaves the offer inactive, where the paying player's restore
		// reported success.
		startInMenu();
		play("click MainMenu onOptions", "wait 0.5", "click SettingsGUI onRestore");
		Assert.False(user.isSpecialOfferActivated());
	}

	[Fact]
	public void PaidSnakePurchaseAddsTheSnake()
	{
		startInMenu();
		play("click MainMenu onSnakeSelection", "wait 2", "click SnakeSelectionGUI onNextSnake", "wait 1", "click SnakeSelectionGUI onBuy");
		// Completing the paid Blue Racer purchase adds the snake, closes the purchase screen and,
		// after a short wait, hides the locked image.
		IAPManager.Instance.completePaidPurchase(Constants.IAP_SNAKE_BLUE_RACER);
		play("wait 0.1");
		Assert.True(user.hasSnake((int)eSnakeType.BlueRacer));
		Assert.DoesNotContain("SnakePurchaseGUI", screen);
		Assert.False(open<SnakeSelectionGUI>().snakeLockedImg.gameObject.activeSelf);
	}

	[Fact]
	public void GameServicesButtonsAndTheNoInternetWarning()
	{
		startInMenu();
		play("click MainMenu onGameServices", "click GameServicesGUI onAchievemnts", "click GameServicesGUI onLeaderboards");
		Assert.True(printed("would show the achievements"));
		Assert.True(printed("would show the leaderboards"));

		// Offline, the services buttons show the no internet warning.
		EngineHost.Reachability = NetworkReachability.NotReachable;
		play("click GameServicesGUI onAchievemnts");
		Assert.Contains("NO INTERNET", screen);
	}
}
