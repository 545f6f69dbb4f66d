/*
 * The tests follow the tutorials a new player meets: the welcome popup, the fruit tutorial that
 * stops the first run, and the gold tutorial that the coins for a gamble bring.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void WelcomePopupThenTheRunsTutorialTriggersPauseAndResumeOnOk()
	{
		// Starts without startInMenu, which would close the welcome popup itself.
		newSave();
		start();
		play("click LocalizationGUI OnLangChanged ENG", "click LocalizationGUI OnConfirmLang", "click UserConsentPopup onAcceptUserConsent", "wait 4");
		Assert.Contains("[TutorialPopup] " + Localization.Instance.getText(Constants.eLocStrings.TUTORIAL_WELCOME), screen);
		play("click TutorialPopup onOk");
		Assert.True(user.isTutorialCompleted((int)Constants.eTutorial.WELCOME));

		// the first run's second road is the fruit tutorial
		play("click MainMenu onPlay", "wait 5");
		waitUntil(() => open<TutorialPopup>() != null);
		Assert.InRange(head.z, 22f, 24f);
		Assert.False(gm.isIngame());
		Assert.Contains("[TutorialPopup] " + Localization.Instance.getText(Constants.eLocStrings.TUTORIAL_FRUITS), screen);

		// OK resumes through a countdown: the popup is gone at once, but the run goes on only
		// after about four seconds.
		play("click TutorialPopup onOk", "wait 1");
		Assert.DoesNotContain("[TutorialPopup]", screen);
		Assert.False(gm.isIngame());
		play("wait 3");
		Assert.True(gm.isIngame());
	}

	[Fact]
	public void CoinsForAGambleBringTheGoldTutorialAndLeavingTheSnakesTheSpecialOffer()
	{
		// the new player's first gift pays a gamble
		startInMenu();
		Assert.DoesNotContain("SPECIAL OFFER", screen);
		play("click MainMenu onGift", "click EditorVideoAdPopup onVideoFinished", "wait 0.1");
		Assert.Contains("[TutorialPopup] " + Localization.Instance.getText(Constants.eLocStrings.TUTORIAL_CRANE), screen);
		// The gold tutorial turns on the Animator of the snake selection button and then of the
		// gambling button; leaving the selection afterwards brings the special offer to the menu.
		Assert.True(open<MainMenu>().snakeSelectionParent.GetComponent<Animator>().enabled);

		play("click TutorialPopup onOk", "click ConfirmPopUp onAccept", "click MainMenu onSnakeSelection", "wait 2");
		Assert.True(open<SnakeSelectionGUI>().snakeGamblingParent.GetComponent<Animator>().enabled);
		play("click SnakeSelectionGUI onBack", "wait 2");
		Assert.Contains("SPECIAL OFFER", screen);
	}
}
