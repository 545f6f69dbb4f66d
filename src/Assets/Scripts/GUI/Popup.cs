using UnityEngine;

//-------------------------------------------------------------------------
// A window over the others, on a dark background (GUI2D.CreatePopupBgrGUI). GUI2D's Close... methods call close();
// onClosePopup is the handler of the popup's own close button.

public abstract class Popup : WindowGUI
{
	protected bool			closeOnBgrTap = false;	// a tap beside the popup (on its background) is its close button

	protected virtual void Start()
	{
		GUI2D.Instance.CreatePopupBgrGUI(transform);
	}

	public virtual void close()
	{
		Destroy(gameObject);
	}

	public abstract void onClosePopup();

	// a video for a bigger reward: the ad stand-in pays it through the handler the reward type names
	protected void showRewardedVideo(Constants.eVideoRewards reward)
	{
		GUI2D.playTapSound();
		if(GalnoDex.AdManager.Instance.canShowRewardedVideoAd())
		{
			GalnoDex.AdManager.Instance.resetVideoAdReward();
			PlayerPrefs.SetInt("BLSRwrdType", (int)reward);
			GalnoDex.AdManager.Instance.showRewardedVideoAd();
		}
		else
		{
			GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.WARNING), Localization.Instance.getText(Constants.eLocStrings.VIDEOAD_IS_NOT_AVAILABLE));
		}
	}

	// the background was tapped
	public void onBgrTap()
	{
		if(closeOnBgrTap)
		{
			onClosePopup();
		}
	}
}
