using UnityEngine;

//-------------------------------------------------------------------------
// The rewarded video as the editor plays it: watching it to the end raises onRewVideoAdFinished (the reward's
// handler pays), closing it skips the video and pays nothing.

public class EditorVideoAdPopup : Popup
{
	public delegate void OnRewVideoAdFinished();
	public OnRewVideoAdFinished onRewVideoAdFinished;

	//--------------------------------------------------------------

	// button: the player watched the video to the end
	public void onVideoFinished()
	{
		GUI2D.playTapSound();
		if (onRewVideoAdFinished != null)
		{
			onRewVideoAdFinished();
		}
		GUI2D.Instance.CloseEditorVideoAdPopup();
	}

	// skipped: no reward
	public override void onClosePopup()
	{
		onRewVideoAdFinished = null;
		GUI2D.Instance.CloseEditorVideoAdPopup();
	}
}
