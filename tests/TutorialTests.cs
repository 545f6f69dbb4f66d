using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void WelcomePopupThenTheRunsTutorialTriggersPauseAndResumeOnOk()
	{
		newSave();
		start();
		play("click LocalizationGUI OnConfirmLang", "click UserConsentPopup onAcceptUserConsent", "wait 4");
		Assert.Contains("[Tutorial] " + Localization.Instance.getText(Constants.eLocStrings.TUTORIAL_WELCOME), screen);
		play("click TutorialPopup onOk");
		Assert.True(user.isTutorialCompleted((int)Constants.eTutorial.WELCOME));

		// the first run's second road is the fruit tutorial: from its start the snake moves only while steered
		play("click MainMenu onPlay", "wait 5");
		waitUntil(() => head.z > 21.4f);
		play("wait 0.5");
		float waiting = head.z;
		play("wait 1");
		Assert.Equal(waiting, head.z);

		for (int i = 0; i < 4 && open<TutorialPopup>() == null; i++)
			play("click HUD OnNitroPressed", "wait 0.6");
		Assert.NotNull(open<TutorialPopup>());
		Assert.False(gm.isIngame());
		Assert.Contains("[Tutorial] " + Localization.Instance.getText(Constants.eLocStrings.TUTORIAL_FRUITS), screen);

		play("click TutorialPopup onOk", "wait 1");
		Assert.DoesNotContain("[Tutorial]", screen);
		Assert.False(gm.isIngame());
		play("wait 3");
		Assert.True(gm.isIngame());
	}
}
