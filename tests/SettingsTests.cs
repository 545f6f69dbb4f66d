/*
 * One test presses every control of the settings screen, checks what each prints or opens, then
 * starts the game again to show each choice was saved.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void EveryControlIsSavedAndBackGoesToTheMenu()
	{
		startInMenu();
		play("click MainMenu onOptions", "wait 0.5");
		Assert.Contains("[SettingsGUI]", screen);

		// One press flips each setting from its default: the music stops, and battery save caps
		// the frame rate at 30.
		play("click SettingsGUI onSound", "click SettingsGUI onMusic", "click SettingsGUI onControlMethod", "click SettingsGUI onGraphics", "click SettingsGUI onBatterySave");
		Assert.True(printed("[sound stop] fx_Music_1"));
		Assert.Equal(30, Application.targetFrameRate);

		play("click SettingsGUI onMoreGames");
		Assert.True(printed("[url] " + Constants.MORE_GAMES_HTRP_URL));
		play("click SettingsGUI onCredits");
		Assert.Contains("[CreditsPopup]", screen);
		// With nothing bought, restore reports a failure and pays no coins.
		play("click CreditsPopup onClose", "click SettingsGUI onRestore");
		Assert.Contains(Localization.Instance.getText(Constants.eLocStrings.RESTORE_PURCHASE_FAILED), screen);
		Assert.Equal(0, user.Coin);
		play("click ConfirmPopUp onAccept", "click SettingsGUI onConsent");
		Assert.Contains("[UserConsentPopup]", screen);
		// Declining consent here saves 2 in UserWantToSeeAD, the value checked after the restart.
		play("click UserConsentPopup onDeclineUserConsent", "click ConfirmPopUp onAccept");

		// Back from the language screen keeps the chosen French and returns to the settings.
		play("click SettingsGUI onLanguage", "click LocalizationGUI OnLangChanged FRA", "click LocalizationGUI OnBack", "wait 0.5");
		Assert.Contains("[SettingsGUI]", screen);
		Assert.DoesNotContain("LocalizationGUI", screen);

		play("click SettingsGUI onBack", "wait 2");
		Assert.Contains("[MainMenu]", screen);

		start();
		Assert.False(user.SoundEnabled);
		Assert.False(user.MusicEnabled);
		Assert.Equal((int)Constants.eControl.DPAD, user.ControlMethod);
		Assert.Equal((int)Constants.eGraphicsQuality.Ultra, user.GraphicsQuality);
		Assert.True(user.BatterySaveMode);
		Assert.Equal(2, user.UserWantToSeeAD);
		Assert.Equal(Constants.eSupportedLangs.FRA, user.SupportedLang);
	}
}
