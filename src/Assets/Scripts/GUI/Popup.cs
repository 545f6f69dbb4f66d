using UnityEngine;

//-------------------------------------------------------------------------
// A window over the others, on a dark background (GUI2D.CreatePopupBgrGUI). GUI2D's Close... methods call close();
// onClosePopup is the handler of the popup's own close button.

public abstract class Popup : WindowGUI
{
	protected PopupBgrGUI	popupBgr;
	protected bool			closeOnBgrTap = false;	// a tap beside the popup (on its background) is its close button

	protected virtual void Start()
	{
		popupBgr = GUI2D.Instance.CreatePopupBgrGUI(transform);
	}

	public virtual void close()
	{
		Destroy(gameObject);
	}

	public abstract void onClosePopup();

	// the background was tapped
	public void onBgrTap()
	{
		if(closeOnBgrTap)
		{
			onClosePopup();
		}
	}
}
