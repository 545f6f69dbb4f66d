/*
 * Runs a one-item in-app purchase from a popup. onOk hooks the failure event, shows a small fade
 * and starts the purchase after 0.25 seconds. Success activates the offer and hides the menu
 * button, and either outcome closes the popup through onCancel.
 */
using UnityEngine;
using System.Collections;

public class SpecialOffer : Popup
{
  public override void onClosePopup()
  {
  }

  public void onOk()
  {
    GUI2D.playTapSound();
    IAPManager.Instance.onPurchaseFAILED += new IAPManager.OnPurchaseFAILED(onPurchaseFailed);
    GUI2D.Instance.CreateSmallFadeGUI();
    StartCoroutine(_startPurchase());
  }

  public void onPurchaseFinished()
  {
    onSpecialOfferActivated();
    onCancel();
  }

  public void onPurchaseFailed(string item, int response)
  {
    onCancel();
  }

  void onSpecialOfferActivated()
  {
    Game.Instance.specialOfferActivated();
    GUI2D.Instance.MainMenuGUI.hideSpecialOfferBtn();
  }

  IEnumerator _startPurchase()
  {
    yield return new WaitForSeconds(0.25f);
    IAPManager.Instance.purchaseItem("com.galnodex.special_offer_1");
  }

  public void onCancel()
  {
    GUI2D.Instance.destroyFadeGUI();
    GUI2D.Instance.CloseSpecialOffer();
  }

  public override void close()
  {
    // Unhooks the failure handler added in onOk, so a closed popup no longer receives purchase
    // events.
    IAPManager.Instance.onPurchaseFAILED -= new IAPManager.OnPurchaseFAILED(onPurchaseFailed);
    base.close();
  }
}
