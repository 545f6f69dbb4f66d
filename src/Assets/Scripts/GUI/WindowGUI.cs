using UnityEngine;

//-------------------------------------------------------------------------
// The base of the windows GUI2D shows on its canvas.

public class WindowGUI : MonoBehaviour
{
	// the window takes the canvas' width (GUI2D.setComponentScaleX)
	public void setScaleX()
	{
		GUI2D.setComponentScaleX(gameObject);
	}
}
