/*
 * Picks a graphics quality once from device memory and screen size, stores and applies it, sets
 * AutoDetail to 1 so a later Start skips the choice, then disables itself.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	private int fpsMode = 1; // 1 = Automatic FPS
	string fpsVal = string.Empty;
	float accum   = 0f; // FPS accumulated over the interval
	float frames  = 0f; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	float avgFPS = 0f;
	public const float eMinFPSTimeLimit = 2f;
	float timer = 0;
	float totalFps;
	float counter;

	static int debugMode = 0;
	float updateInterval = 0.25f;

	// Use this for initialization
	void Start()
	{
		timeleft = updateInterval;

		if (fpsMode != 0 && User.Instance.AutoDetail == 1)
		{
			enabled = false;
		}
		else
		{
			if (User.Instance.AutoDetail != 1)
			{
				int gq = (int)Constants.eGraphicsQuality.High;
				// systemMemorySize is in megabytes. At or below the limit, a screen wider than the
				// tablet diagonal gets Low and a smaller one gets Med; above it, High stays. For
				// example, 1024 MB with 10 inches gives Low, 1024 MB with 5.5 inches gives Med,
				// and 3000 MB gives High.
				if (SystemInfo.systemMemorySize <= Constants.MIN_MEMORY_LIMIT_ANDROID)
				{
					if (Util.getDeviceDiagonalSizeInInches() > Constants.TABLET_SCREEN_DIAGONAL_SIZE)
					{
						gq = (int)Constants.eGraphicsQuality.Low;
					}
					else
					{
						gq = (int)Constants.eGraphicsQuality.Med;
					}
				}

				User.Instance.GraphicsQuality = gq;
				Util.setGraphicsQuality((Constants.eGraphicsQuality)gq);
				User.Instance.AutoDetail = 1;
				Debug.Log("FPS(Quality): " + gq);
				User.Instance.saveData();
			}

			enabled = false;
		}
	}
}
