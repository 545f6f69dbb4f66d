using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// The free gift on its timer (Results opens it when it is ready): take FREE_GIFT_REWARDS[0] coins, or watch a
// video for FREE_GIFT_REWARDS[1] more (not offline). Either starts the next gift's timer.

public class FreeGiftPopup : Popup
{
	public Text		titleLbl;
	public Text		descLbl;
	public Button	doubleBtn;
	public Text		doubleLbl;

	public void init(bool offlineMode)
	{
		Localization loc = Localization.Instance;
		titleLbl.text	= loc.getText(Constants.eLocStrings.FREE_GIFT_TITLE);
		descLbl.text	= loc.getText(Constants.eLocStrings.FREE_GIFT_DESC) + " " + Constants.COLORCODES[0] + GameBalance.FREE_GIFT_REWARDS[0] + "</color>@";
		doubleLbl.text	= loc.getText(Constants.eLocStrings.FREE_GIFT_WATCHAD);
		doubleBtn.gameObject.SetActive(!offlineMode);
	}

	public void onTake()
	{
		GUI2D.playTapSound();
		pay(GameBalance.FREE_GIFT_REWARDS[0]);
	}

	public void onDouble()
	{
		showRewardedVideo(Constants.eVideoRewards.FreeCoinDoubled);
	}

	// the video was watched to the end
	public void onVideoAdFinished()
	{
		GUI2D.Instance.EditorVideoAdPopup.onRewVideoAdFinished -= onVideoAdFinished;
		pay(GameBalance.FREE_GIFT_REWARDS[0] + GameBalance.FREE_GIFT_REWARDS[1]);
	}

	public override void onClosePopup()
	{
		onTake();
	}

	private void pay(int coins)
	{
		User.Instance.addCoin(coins);
		User.Instance.setNextBonus();
		User.Instance.saveData();
		GUI2D.Instance.CloseFreeGiftPopup();
	}
}
