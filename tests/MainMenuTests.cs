/*
 * The tests drive the main menu from a new player's menu by clicked lines and check the screen,
 * the saved user and the host's quit flag.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void ModeSwitchFollowsWithLabelAndHiScore()
	{
		// the mode arrows come with the game modes tutorial
		startInMenu();
		// Before the game modes tutorial is marked done, clicking the mode arrow makes the host
		// throw an ArgumentException.
		Assert.Throws<System.ArgumentException>(() => play("click MainMenu onNextGM"));
		restartWith(u =>
		{
			u.completeTutorial((int)Constants.eTutorial.GAME_MODES);
			u.setHiScore((int)eGameModes.Soccer, 12345);
		});
		Assert.Contains("SNAKE RUN", screen);

		// Modes cycle Snake Run, Soccer, Crazy Snake and back to the start; the hi score 12345
		// shows as 12.345, and a mode with no hi score shows N/A.
		play("click MainMenu onNextGM");
		Assert.Contains("SOCCER", screen);
		Assert.Contains("12.345", screen);
		Assert.Equal((int)eGameModes.Soccer, user.getGameMode());

		play("click MainMenu onNextGM", "click MainMenu onNextGM");
		Assert.Contains("SNAKE RUN", screen);
		Assert.Contains("N/A", screen);

		play("click MainMenu onPrevGM");
		Assert.Contains("CRAZY SNAKE", screen);
	}

	[Fact]
	public void CoinBadgeShowsHowManyGamblesTheCoinsPay()
	{
		startInMenu();
		Assert.False(open<MainMenu>().badgeParent.gameObject.activeSelf);

		// With 250 coins the badge shows 2 gambles; with no coins it is hidden.
		restartWith(u => u.addCoin(250));
		Assert.True(open<MainMenu>().badgeParent.gameObject.activeSelf);
		Assert.Equal("2", open<MainMenu>().badgeLbl.text);
	}

	[Fact]
	public void EscapeAsksToExitAndQuitsOnYes()
	{
		startInMenu();
		play("key Escape");
		Assert.Contains("[ConfirmPopUp]", screen);

		play("click ConfirmPopUp onDecline");
		Assert.DoesNotContain("ConfirmPopUp", screen);
		Assert.False(EngineHost.QuitRequested);

		play("key Escape", "click ConfirmPopUp onAccept");
		Assert.True(EngineHost.QuitRequested);
	}
}
