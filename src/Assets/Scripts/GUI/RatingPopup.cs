using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// Asks for a rating in the store (Results opens it; User.RatingState/RatingTimer as Results says). Later asks again
// after RATING_LATER_REMINDER hours of play, its close button after RATING_DEFAULT_REMINDER hours.

public class RatingPopup : Popup
{
	public Text		titleLbl;
	public Text		descLbl;
	public Text		laterLbl;
	public Text		neverLbl;

	protected override void Start()
	{
		base.Start();
		titleLbl.text	= Localization.Instance.getText(Constants.eLocStrings.RATEUS_TITLE);
		descLbl.text	= Localization.Instance.getText(Constants.eLocStrings.RATEUS_DESC);
		laterLbl.text	= Localization.Instance.getText(Constants.eLocStrings.RATEUS_LATER);
		neverLbl.text	= Localization.Instance.getText(Constants.eLocStrings.RATEUS_NEVER);
	}

	public void onRate()
	{
		GUI2D.playTapSound();
		Application.OpenURL(Constants.STORE_URL);
		answer(2, 0);
	}

	public void onLater()
	{
		GUI2D.playTapSound();
		answer(1, Constants.RATING_LATER_REMINDER);
	}

	public void onNever()
	{
		GUI2D.playTapSound();
		answer(2, 0);
	}

	public override void onClosePopup()
	{
		GUI2D.playTapSound();
		answer(1, Constants.RATING_DEFAULT_REMINDER);
	}

	private void answer(int state, int hours)
	{
		User.Instance.RatingState = state;
		User.Instance.RatingTimer = hours * 3600L;
		User.Instance.saveData();
		GUI2D.Instance.CloseRatingPopup();
	}
}
