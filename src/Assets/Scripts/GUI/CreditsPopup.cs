/*
 * Shows the credits under a localized title; the close button and the generic close handler both
 * play the tap sound and have GUI2D destroy the popup.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// The credits, opened from the settings.

public class CreditsPopup : Popup
{
	public Text		titleLbl;

	protected override void Start()
	{
		base.Start();
		titleLbl.text = Localization.Instance.getText(Constants.eLocStrings.SETTINGS_CREDITS);
	}

	public void onClose()
	{
		GUI2D.playTapSound();
		GUI2D.Instance.destroyCreditsPopup();
	}

	public override void onClosePopup()
	{
		onClose();
	}
}
