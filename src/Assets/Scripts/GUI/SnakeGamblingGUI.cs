using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// The snake gambling machine: GameBalance.GAMBLING_PRICE coins for a snake by SnakeGambling's rules; a new snake
// is added and selected. Entered from the snake selection, the results and the pause panel; back goes to the
// snake selection.

public class SnakeGamblingGUI : WindowGUI
{
	public Text				coinLbl;
	public Text				priceLbl;
	public RectTransform	rewardComp;		// the snake won, shown after a round
	public Text				snakeNameLbl;
	public Text				newSnakeLbl;

	//--------------------------------------------------------------

	void Start()
	{
		SnakeGambling.updateOldSnakes();
		priceLbl.text = Constants.COLORCODES[0] + GameBalance.GAMBLING_PRICE + "</color>@";
		coinLbl.text = User.Instance.Coin + "@";
		GUI2D.Instance.FadeOut(0.75f);
	}

	void Update()
	{
		// android back button
		if(Input.GetKeyUp(KeyCode.Escape) && GUI2D.Instance.ConfirmPopUp == null)
		{
			onBack();
		}
	}

	public void onGamble()
	{
		GUI2D.playTapSound();
		if(!User.Instance.spendCoin(GameBalance.GAMBLING_PRICE))
		{
			GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.WARNING), "NOT ENOUGH COINS! A SNAKE COSTS " + Constants.COLORCODES[0] + GameBalance.GAMBLING_PRICE + "</color>@");
			return;
		}

		SnakeGamblingReward reward = SnakeGambling.gamblingSnake();
		SnakeInfo info = GameBalance.getSnakeInfo((int)reward.sType);
		if(reward.wasNewSnake)
		{
			User.Instance.addSnake((int)reward.sType);
			User.Instance.LastSelectedSnake = (int)reward.sType;
			if(info.sCategory == eSnakeCategory.Unique)
			{
				User.Instance.LastUniqueSnakeRewarded = User.Instance.GamblingRound;
			}
		}
		User.Instance.saveData();

		rewardComp.gameObject.SetActive(true);
		snakeNameLbl.text = info.name;
		newSnakeLbl.text = Localization.Instance.getText(Constants.eLocStrings.SNAKEGAMBLING_NEW);
		newSnakeLbl.gameObject.SetActive(reward.wasNewSnake);
		coinLbl.text = User.Instance.Coin + "@";
	}

	public void onBack()
	{
		GUI2D.playTapSound();
		Game.Instance.changeState(eGameState.SnakeGambling, eGameState.SnakeSelection);
	}
}
