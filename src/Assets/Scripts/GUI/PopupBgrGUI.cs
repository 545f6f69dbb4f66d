using UnityEngine;

//-------------------------------------------------------------------------
// The dark background behind a popup (its first child): a tap on it is a tap beside the popup.

public class PopupBgrGUI : MonoBehaviour
{
	public void onTap()
	{
		Popup popup = transform.parent != null ? transform.parent.GetComponent<Popup>() : null;
		if(popup != null)
		{
			popup.onBgrTap();
		}
	}
}
