/*
 * Popup with buttons that open the achievements and leaderboards views. Each handler plays the tap
 * sound, then calls GameServicesManager only when Util reports a network connection; otherwise it
 * shows GUI2D's localized no-internet info popup.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------

public class GameServicesGUI : Popup
{
    public	Button[] 	gameservicesButton;

	//--------------------------------------------------------------

	public void onAchievemnts()
	{
     	GUI2D.playTapSound();
		if(Util.isActivateNetworkConnection())
		{
			GameServicesManager.Instance.showAchievements();
		}
		else
		{
			// CreateInfoPopup reuses any confirm popup already open instead of adding a second
			// one.
			GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.WARNING), Localization.Instance.getText(Constants.eLocStrings.NOINTERNET), true);
		}
	}
	
	//--------------------------------------------------------------
	
	public void onLeaderboards()
	{
     	GUI2D.playTapSound();
		if(Util.isActivateNetworkConnection())
		{
			GameServicesManager.Instance.showLeaderboards();
		}
		else
		{
			GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.WARNING), Localization.Instance.getText(Constants.eLocStrings.NOINTERNET), true);
		}
	}
	
	//--------------------------------------------------------------
	
	public override void onClosePopup()
	{
		// Routing through GUI2D clears its gameServicesGUI reference along with calling close().
		GUI2D.Instance.CloseGameServicesGUI();
	}
}
