/*
 * Drives the cover through bgr's alpha. init runs a fade from 0 to 1 over fadeTime and keeps the
 * cover. smallLoadingInit and splashInit set 0.5 and 1 at once. fadeOut stops any fade, hides the
 * three overlays and fades from the present alpha to 0 before removing the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------
// The black cover between the states: init fades it in over FadeTime, the splash and the small loading (purchases)
// cover at once, fadeOut fades it away and then removes it from GUI2D.

public class FadeGUI : WindowGUI
{
	public Image			bgr;
	public Text				loadingLbl;
	public RectTransform	smallLoading;
	public RectTransform	splash;

	private float			fadeTime = 0.75f;

	public float FadeTime
	{
		get{ return fadeTime; }
		set{ fadeTime = value; }
	}

	//--------------------------------------------------------------

	public void init(bool isLoadingMode)
	{
		loadingLbl.text = Localization.Instance.getText(Constants.eLocStrings.LOADING);
		loadingLbl.gameObject.SetActive(isLoadingMode);
		StartCoroutine(fade(0f, 1f, fadeTime, false));
	}

	public void smallLoadingInit()
	{
		smallLoading.gameObject.SetActive(true);
		setAlpha(0.5f);
	}

	public void splashInit()
	{
		splash.gameObject.SetActive(true);
		setAlpha(1f);
	}

	public void fadeOut(float fTime)
	{
		// Stopping a running fade-in first keeps two coroutines from writing the alpha at once.
		stopFade();
		loadingLbl.gameObject.SetActive(false);
		smallLoading.gameObject.SetActive(false);
		splash.gameObject.SetActive(false);
		// Starts from the present alpha, so after smallLoadingInit it fades from 0.5 to 0.
		StartCoroutine(fade(bgr.color.a, 0f, fTime, true));
	}

	public void stopFade()
	{
		StopAllCoroutines();
	}

	//--------------------------------------------------------------

	private IEnumerator fade(float from, float to, float time, bool remove)
	{
		float t = 0f;
		setAlpha(from);
		// With a time of 0 or less the loop is skipped and the alpha is set to the target at once.
		while(t < time)
		{
			yield return null;
			t += Time.deltaTime;
			// t can pass time on the last frame; Lerp clamps t/time to 1, e.g. time 0.75 and t 0.8
			// give exactly the target alpha.
			setAlpha(Mathf.Lerp(from, to, t / time));
		}
		setAlpha(to);

		if(remove)
		{
			// When this is GUI2D's current cover, GUI2D removes it; any other cover destroys only
			// its own object.
			if(GUI2D.Instance.fadeGUI == this)
			{
				GUI2D.Instance.destroyFadeGUI();
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}

	private void setAlpha(float a)
	{
		Color c = bgr.color;
		c.a = a;
		bgr.color = c;
	}
}
