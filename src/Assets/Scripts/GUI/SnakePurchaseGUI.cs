/*
 * Offers one store item. init keeps its id, and onBuy subscribes onPurchaseFailed to the store and
 * then requests the purchase. Success runs acceptDelegate; failure, the cancel button and the
 * close button run cancelDelegate; each then closes through GUI2D. close unsubscribes from the
 * store before the object is destroyed, so a closed popup gets no later failure.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// A locked snake offered for money. onBuy asks the store; a paid purchase comes back through Game.purchaseSucceeded
// (onPurchaseSuccessful: acceptDelegate), a refused one through IAPManager.onPurchaseFAILED (cancelDelegate).

public class SnakePurchaseGUI : Popup
{
	public delegate void AcceptDelegate();
	public delegate void CancelDelegate();

	public Text		titleLbl;
	public Text		descLbl;

	public AcceptDelegate	acceptDelegate;
	public CancelDelegate	cancelDelegate;

	/// <summary>
	/// The store item id that init receives and onBuy requests.
	/// </summary>
	private string	item;

	//--------------------------------------------------------------

	public void init(string desc, string item)
	{
		titleLbl.text	= Localization.Instance.getText(Constants.eLocStrings.SNAKE_IAP_TITLE);
		descLbl.text	= desc;
		this.item		= item;
	}

	public void onBuy()
	{
		GUI2D.playTapSound();
		// Removing before adding leaves a single subscription when Buy is tapped again, so one
		// failure shows one message.
		IAPManager.Instance.onPurchaseFAILED -= onPurchaseFailed;
		IAPManager.Instance.onPurchaseFAILED += onPurchaseFailed;
		IAPManager.Instance.purchaseItem(item);
	}

	public void onPurchaseFailed(string item, int response)
	{
		// Only the already-purchased code gets its own message; any other response shows the
		// generic failure.
		Constants.eLocStrings msg = (response == Constants.IAP_ALREADY_PURCHASED_ERROR_CODE) ? Constants.eLocStrings.PURCHASE_ALREADY_BOUGHT : Constants.eLocStrings.PURCHASE_FAILED;
		GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.SNAKE_IAP_TITLE), Localization.Instance.getText(msg));
		cancel();
	}

	public void onPurchaseSuccessful()
	{
		if(acceptDelegate != null)
		{
			acceptDelegate();
		}
		GUI2D.Instance.CloseSnakePurchaseGUI();
	}

	public void onCancel()
	{
		GUI2D.playTapSound();
		cancel();
	}

	public override void onClosePopup()
	{
		onCancel();
	}

	public override void close()
	{
		// Unsubscribes before base.close destroys the object.
		IAPManager.Instance.onPurchaseFAILED -= onPurchaseFailed;
		base.close();
	}

	private void cancel()
	{
		if(cancelDelegate != null)
		{
			cancelDelegate();
		}
		GUI2D.Instance.CloseSnakePurchaseGUI();
	}
}
