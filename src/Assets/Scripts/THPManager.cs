using UnityEngine;
using UnityEngine.SceneManagement;

// In the start scene (0), kept over scene loads: first run asks the language, then the consent (until it is given),
// then loads the game.
public class THPManager : MonoBehaviour
{
	public static THPManager Instance = null;

	// not Invalid: every road after the start road is this pattern (testing patterns)
	public eRoadPatternType DEBUG_PATTERN = eRoadPatternType.Invalid;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (User.Instance.AutoDetail == 1)
		{
			Util.setGraphicsQuality((Constants.eGraphicsQuality)User.Instance.GraphicsQuality);
		}

		if (!User.Instance.isLangSet)
		{
			GUI2D.Instance.ShowLocalizationGUI(true);	// its confirm calls enterMainMenu
		}
		else
		{
			enterMainMenu();
		}
	}

	public void enterMainMenu()
	{
		if (User.Instance.UserWantToSeeAD == 0)
		{
			GUI2D.Instance.CreateUserConsentPopup(0);	// its buttons call changeToMenu
		}
		else
		{
			changeToMenu();
		}
	}

	// the game scene starts and shows the main menu
	public void changeToMenu()
	{
		SceneManager.LoadScene((int)GameScenes.Game);
	}
}
