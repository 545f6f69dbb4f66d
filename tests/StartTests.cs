/*
 * The tests follow a first start through language and consent, and show what a later start with
 * the same save skips.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartAsksLanguageThenConsentThenMenuAndALaterStartFindsTheSave()
	{
		start();
		Assert.StartsWith("[LocalizationGUI]", screen);

		play("click LocalizationGUI OnLangChanged GER", "click LocalizationGUI OnConfirmLang");
		Assert.StartsWith("[UserConsentPopup]", screen);

		play("click UserConsentPopup onAcceptUserConsent", "wait 4");
		Assert.Contains("[MainMenu]", screen);
		// REKORD shows the menu in the chosen German.
		Assert.Contains("REKORD", screen);

		start();
		Assert.Contains("[MainMenu]", screen);
		Assert.Contains("REKORD", screen);
		Assert.Equal(1, user.UserWantToSeeAD);
	}

	[Fact]
	public void ConsentIsAskedAgainUntilAnsweredThenNeverAgain()
	{
		newSave();
		start();
		play("click LocalizationGUI OnConfirmLang");
		Assert.StartsWith("[UserConsentPopup]", screen);

		// Started again before an answer, the consent popup comes back; declining saves 2, where
		// accepting saved 1.
		start();
		Assert.StartsWith("[UserConsentPopup]", screen);
		play("click UserConsentPopup onDeclineUserConsent", "wait 4");
		Assert.Equal(2, user.UserWantToSeeAD);
		Assert.Contains("[MainMenu]", screen);

		start();
		Assert.Contains("[MainMenu]", screen);
		Assert.DoesNotContain("UserConsentPopup", screen);
	}
}
