/*
 * Each handler changes one User setting, applies it at once where it has a live effect (menu
 * music, graphics quality, battery save), then saveAndUpdate saves the user and rewrites every
 * label from User. Language, credits and consent open other windows through GUI2D, more games
 * opens a link, restore asks the store, and back hands the state from Settings to the main menu.
 * Update turns a released Escape key into onBack while none of those windows is open.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// The settings: sound, music, control method, graphics, battery save, language, credits, more games, restore,
// consent and back. Every change is kept in User and saved.

public class SettingsGUI : WindowGUI
{
	public Text		soundLbl;
	public Text		musicLbl;
	public Text		controlMethodLbl;
	public Image	controlMethodImg;
	public Text		graphicsLbl;
	public Text		batterySaveLbl;
	public Text		languageLbl;
	public Text		creditsLbl;
	public Text		moreGamesLbl;
	public Text		restoreLbl;

	//--------------------------------------------------------------

	void Start()
	{
		// The labels are written here once and afterwards only through saveAndUpdate.
		updateLabels();
	}

	void Update()
	{
		// android back button, unless a window over the settings has it
		if(Input.GetKeyUp(KeyCode.Escape) && GUI2D.Instance.LocalizationGUI == null && GUI2D.Instance.CreditsPopup == null && GUI2D.Instance.ConfirmPopUp == null
			&& FindObjectOfType<UserConsentPopup>() == null)
		{
			onBack();
		}
	}

	private void updateLabels()
	{
		Localization loc = Localization.Instance;
		User u = User.Instance;
		// onOff brings its own leading space, e.g. the sound text followed by " ON".
		soundLbl.text			= loc.getText(Constants.eLocStrings.SETTINGS_SOUND) + onOff(u.SoundEnabled);
		musicLbl.text			= loc.getText(Constants.eLocStrings.SETTINGS_MUSIC) + onOff(u.MusicEnabled);
		// Shows the control method's enum name upper-cased, e.g. Pro shows as PRO.
		controlMethodLbl.text	= loc.getText(Constants.eLocStrings.SETTINGS_CONTROLMETHOD) + " " + ((Constants.eControl)u.ControlMethod).ToString().ToUpper();
		controlMethodImg.sprite	= GUI2D.Instance.getControlMethodIcon(u.ControlMethod);
		graphicsLbl.text		= loc.getText(Constants.eLocStrings.SETTINGS_GRAPHICS) + " " + ((Constants.eGraphicsQuality)u.GraphicsQuality).ToString().ToUpper();
		batterySaveLbl.text		= loc.getText(Constants.eLocStrings.SETTINGS_BATTERYSAVE) + onOff(u.BatterySaveMode);
		// LANG_NAME is indexed from 0 while SupportedLang values start at 1, so language 1 shows
		// LANG_NAME[0].
		languageLbl.text		= Constants.LANG_NAME[(int)u.SupportedLang - 1];
		creditsLbl.text			= loc.getText(Constants.eLocStrings.SETTINGS_CREDITS);
		moreGamesLbl.text		= loc.getText(Constants.eLocStrings.SETTINGS_MOREGAMES);
		restoreLbl.text			= loc.getText(Constants.eLocStrings.SETTINGS_RESTORE);
	}

	private static string onOff(bool on)
	{
		return on ? " ON" : " OFF";
	}

	private void saveAndUpdate()
	{
		// Every handler that changes a setting ends here, so the save and the labels follow each
		// change.
		User.Instance.saveData();
		updateLabels();
	}

	//--------------------------------------------------------------

	public void onSound()
	{
		User.Instance.SoundEnabled = !User.Instance.SoundEnabled;
		GUI2D.playTapSound();
		saveAndUpdate();
	}

	public void onMusic()
	{
		GUI2D.playTapSound();
		User.Instance.MusicEnabled = !User.Instance.MusicEnabled;
		// The menu music follows the new flag at once through Game.
		if(User.Instance.MusicEnabled)
		{
			Game.Instance.playMenuMusic();
		}
		else
		{
			Game.Instance.stopMenuMusic();
		}
		saveAndUpdate();
	}

	public void onControlMethod()
	{
		GUI2D.playTapSound();
		// Any value other than Pro becomes Pro, and Pro becomes DPAD.
		User.Instance.ControlMethod = (User.Instance.ControlMethod == (int)Constants.eControl.Pro) ? (int)Constants.eControl.DPAD : (int)Constants.eControl.Pro;
		saveAndUpdate();
	}

	// Low -> Med -> High -> Ultra -> Low
	public void onGraphics()
	{
		GUI2D.playTapSound();
		// Wraps past Ultra: from Ultra, (Ultra + 1) % (Ultra + 1) is 0, the lowest setting; the
		// cycle holds only while the quality values run from 0 to Ultra without gaps.
		int q = (User.Instance.GraphicsQuality + 1) % ((int)Constants.eGraphicsQuality.Ultra + 1);
		User.Instance.GraphicsQuality = q;
		Util.setGraphicsQuality((Constants.eGraphicsQuality)q);
		saveAndUpdate();
	}

	public void onBatterySave()
	{
		GUI2D.playTapSound();
		User.Instance.BatterySaveMode = !User.Instance.BatterySaveMode;
		// Applied at once through Util with the new value.
		Util.setBatterySaveMode(User.Instance.BatterySaveMode);
		saveAndUpdate();
	}

	// LocalizationGUI opens over the settings; its back reopens them when the language changed
	public void onLanguage()
	{
		GUI2D.playTapSound();
		GUI2D.Instance.ShowLocalizationGUI();
	}

	public void onCredits()
	{
		GUI2D.playTapSound();
		GUI2D.Instance.CreateCreditsPopup();
	}

	public void onMoreGames()
	{
		GUI2D.playTapSound();
		Application.OpenURL(Constants.MORE_GAMES_HTRP_URL);
	}

	public void onRestore()
	{
		GUI2D.playTapSound();
		// && short-circuits: offline, restorePurchases is never called, and both offline and a
		// false result show the failure message.
		if(Util.isActivateNetworkConnection() && IAPManager.Instance.restorePurchases())
		{
			GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.SETTINGS_RESTORE), Localization.Instance.getText(Constants.eLocStrings.RESTORE_PURCHASE_OK));
		}
		else
		{
			GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.WARNING), Localization.Instance.getText(Constants.eLocStrings.RESTORE_PURCHASE_FAILED));
		}
	}

	public void onConsent()
	{
		GUI2D.playTapSound();
		GUI2D.Instance.CreateUserConsentPopup(1);
	}

	public void onBack()
	{
		GUI2D.playTapSound();
		// changeState gets the state being left and the one entered.
		Game.Instance.changeState(eGameState.Settings, eGameState.MainMenu);
	}
}
