/*
 * Records the ad consent choice (1 accepted, 2 declined), saves it and closes the popup. When the
 * popup was opened from the main menu, it then continues to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserConsentPopup : Popup
{
  public int mode = 0; // 0 = from main menu and 1 = from  settings popup
  public Image blackBgr;

  public void disableBlackBgr()
  {
    blackBgr.gameObject.SetActive(false);
  }

  public void onAcceptUserConsent()
  {
    User.Instance.UserWantToSeeAD = 1;
    User.Instance.saveData();
    GUI2D.Instance.CloseUserConsentPopup();
    if (mode == 0)
    {
      THPManager.Instance.changeToMenu();
    }
  }

  public void onDeclineUserConsent()
  {
    User.Instance.UserWantToSeeAD = 2;
    User.Instance.saveData();
    GUI2D.Instance.CloseUserConsentPopup();
    if (mode == 0)
    {
      THPManager.Instance.changeToMenu();
    }
    else
    {
      // From settings, a decline only shows a warning that it takes effect after a restart.
      GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.WARNING), "THIS WILL BE " + Constants.COLORCODES[2] + "AFFECTED BY AFTER RESTARTING</color> THE GAME!", true);
    }
  }

  public override void onClosePopup()
  {
  }

  public void onCheckPrivacyPolicy()
  {
    // Without a connection, main-menu mode uses the early info popup with fixed English text, and
    // settings mode uses a localized one.
    if (Util.isActivateNetworkConnection())
    {
      Application.OpenURL("https://studio.example/home/privacy-policy");
    }
    else
    {
      if (mode == 0)
      {
        GUI2D.Instance.CreateEarlyInfoPopup("WARNING", "PLEASE CHECK YOUR INTERNET CONNECTION!", true);
      }
      else
      {
        GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.WARNING), Localization.Instance.getText(Constants.eLocStrings.VIDEOAD_IS_NOT_AVAILABLE), true);
      }
    }
  }
}
