// Stand-in for the ad network plugin. No ad is fetched: an interstitial is only printed, and the rewarded video
// is the editor's video popup (GUI/EditorVideoAdPopup): watching it to the end pays the reward that PlayerPrefs
// "BLSRwrdType" names (Constants.eVideoRewards), closing it skips the reward.
using UnityEngine;

namespace GalnoDex
{
	public class AdManager
	{
		private const string REWARD_TYPE_KEY = "BLSRwrdType";

		private static AdManager instance;

		public static AdManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new AdManager();
				}
				return instance;
			}
		}

		//--------------------------------------------------------------

		public void ShowAd(bool interstitial)
		{
			Debug.Log(interstitial ? "[ads] an interstitial ad would show" : "[ads] a banner ad would show");
		}

		// the editor's video is there while the device is online
		public bool canShowRewardedVideoAd()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		// forgets the reward the last video was for
		public void resetVideoAdReward()
		{
			PlayerPrefs.SetInt(REWARD_TYPE_KEY, 0);
		}

		// opens the video popup and hands its "watched to the end" to the reward's handler
		public void showRewardedVideoAd()
		{
			GUI2D gui = GUI2D.Instance;
			if (gui == null || gui.EditorVideoAdPopup != null)
			{
				return;
			}
			EditorVideoAdPopup.OnRewVideoAdFinished handler = rewardHandler(gui, (Constants.eVideoRewards)PlayerPrefs.GetInt(REWARD_TYPE_KEY, 0));
			gui.CreateEditorVideoAdPopup();
			if (handler != null)
			{
				gui.EditorVideoAdPopup.onRewVideoAdFinished += handler;
			}
			else
			{
				Debug.Log("[ads] rewarded video without a reward");
			}
		}

		private EditorVideoAdPopup.OnRewVideoAdFinished rewardHandler(GUI2D gui, Constants.eVideoRewards reward)
		{
			switch (reward)
			{
			case Constants.eVideoRewards.FreeCoinDoubled:
				if (gui.FreeGiftPopup != null)
				{
					return gui.FreeGiftPopup.onVideoAdFinished;
				}
				if (gui.MainMenuGUI != null)
				{
					return gui.MainMenuGUI.onVideoAdFinished;
				}
				break;
			case Constants.eVideoRewards.ButterFlyRewardDoubled:
				if (gui.ButterflyRewardPopup != null)
				{
					return gui.ButterflyRewardPopup.onVideoAdFinished;
				}
				break;
			}
			return null;
		}

		public void deInit()
		{
			instance = null;
		}
	}
}
