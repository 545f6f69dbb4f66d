/*
 * Pays for a caught butterfly: onTake and the close button pay BUTTERFLY_REWARDS[0] at once, while
 * onDouble only asks for a rewarded video whose finish pays BUTTERFLY_REWARDS[1] alone, not added
 * to the first. Every payment adds the coins, saves the user, then closes the popup through GUI2D.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// The reward of a caught butterfly: take BUTTERFLY_REWARDS[0] coins, or watch a video for BUTTERFLY_REWARDS[1].

public class ButterflyRewardPopup : Popup
{
	public Text		titleLbl;
	public Text		descLbl;
	public Text		doubleLbl;

	protected override void Start()
	{
		base.Start();
		titleLbl.text	= Localization.Instance.getText(Constants.eLocStrings.BUTTERFLY_REWARD_TITLE);
		doubleLbl.text	= Localization.Instance.getText(Constants.eLocStrings.BUTTERFLY_REWARD_WATCHAD);
	}

	public void setDesc(string desc)
	{
		descLbl.text = desc;
	}

	public void onTake()
	{
		GUI2D.playTapSound();
		pay(GameBalance.BUTTERFLY_REWARDS[0]);
	}

	public void onDouble()
	{
		showRewardedVideo(Constants.eVideoRewards.ButterFlyRewardDoubled);
	}

	// the video was watched to the end
	public void onVideoAdFinished()
	{
		// Unsubscribing first keeps a later finished video from paying this popup again.
		GUI2D.Instance.EditorVideoAdPopup.onRewVideoAdFinished -= onVideoAdFinished;
		pay(GameBalance.BUTTERFLY_REWARDS[1]);
	}

	public override void onClosePopup()
	{
		onTake();
	}

	private void pay(int coins)
	{
		User.Instance.addCoin(coins);
		User.Instance.saveData();
		GUI2D.Instance.CloseButterflyRewardPopup();
	}
}
