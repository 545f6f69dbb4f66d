using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// GUI2D's information (mode 1: OK) and question (mode 2: cancel and confirm) popup. OK and confirm raise
// acceptDelegate, cancel raises declineDelegate; then it closes through GUI2D.

public class ConfirmPopUp : Popup
{
	public delegate void AcceptDelegate();
	public delegate void DeclineDelegate();

	public Text			titleLbl;
	public Text			descLbl;
	public Button		okBtn;			// mode 1
	public Button		cancelBtn;		// mode 2
	public Button		confirmBtn;		// mode 2
	public Text			okLbl;
	public Text			cancelLbl;
	public Text			confirmLbl;

	public bool			earlyInit = false;	// opened in the start scene: the buttons keep their English captions
	public AcceptDelegate	acceptDelegate;
	public DeclineDelegate	declineDelegate;

	private int			mode = 2;

	//--------------------------------------------------------------

	protected override void Start()
	{
		base.Start();
		if(!earlyInit)
		{
			okLbl.text		= Localization.Instance.getText(Constants.eLocStrings.OK);
			cancelLbl.text	= Localization.Instance.getText(Constants.eLocStrings.CANCEL);
			confirmLbl.text	= Localization.Instance.getText(Constants.eLocStrings.OK);
		}
	}

	// canOverTap: a tap beside the popup answers it as its close button does
	public void setMode(int mode, bool canOverTap)
	{
		this.mode = mode;
		closeOnBgrTap = canOverTap;
		okBtn.gameObject.SetActive(mode == 1);
		cancelBtn.gameObject.SetActive(mode != 1);
		confirmBtn.gameObject.SetActive(mode != 1);
	}

	public void setTitle(string title)
	{
		titleLbl.text = title;
	}

	public void setDesc(string desc)
	{
		descLbl.text = desc;
	}

	//--------------------------------------------------------------

	public void onAccept()
	{
		GUI2D.playTapSound();
		if(acceptDelegate != null)
		{
			acceptDelegate();
		}
		GUI2D.Instance.destroyConfirmPopup();
	}

	public void onDecline()
	{
		GUI2D.playTapSound();
		if(declineDelegate != null)
		{
			declineDelegate();
		}
		GUI2D.Instance.destroyConfirmPopup();
	}

	public override void onClosePopup()
	{
		if(mode == 1)
		{
			onAccept();
		}
		else
		{
			onDecline();
		}
	}
}
