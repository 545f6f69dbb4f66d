/*
 * Manages the root UI canvas as a singleton registered in Awake. It loads screen and popup prefabs
 * by path from Resources/GUI, parents them under the canvas or a given transform with zero local
 * position and unit scale, and keeps one field per kind of screen. A Show or Create method builds
 * a fresh instance; the matching Close or destroy method removes it and sets the field back to
 * null, so getters read null between uses. The main menu, results, HUD and snake selection screens
 * each host the shared top info panel, and closing any of them also closes that panel. Most popups
 * are removed through their own close() call rather than Destroy.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------------------------

public class GUI2D : MonoBehaviour
{	
	//-------------------------------------------------------------------------

    public static GUI2D Instance;
	
	//--------------------------------------------------------------

	private Canvas       canvas;
	/// <summary>
	/// RectTransform of this canvas object; its rect size is what the width and height getters
	/// report and what setComponentScaleX stretches elements to.
	/// </summary>
	private RectTransform _rect;

	public RectTransform Rect
	{
		get{ return _rect;}
	}
	
    //-------------------------------------------------------------------------

    public Sprite[] powerupIcons;
	/// <summary>
	/// Read by getControlMethodIcon: slot 0 is the DPAD icon and slot 1 the Pro icon, so the array
	/// needs at least two entries.
	/// </summary>
	public Sprite[] controlMethods;
	public Sprite[] dpadIcons;
	public Sprite[] flags;

    public RectTransform ingameText;
		
	/// <summary>
	/// Starts at the second element of Constants.BASE_RESOLUTION.
	/// </summary>
	public float screenHeight				= Constants.BASE_RESOLUTION[1];
	
    //-------------------------------------------------------------------------

	private TopInfoPanel  topInfoPanel;
	private MainMenu mainMenuGUI;
	/// <summary>
	/// Prefab reference cloned by CreatePopupBgrGUI, whereas every other screen here is loaded by
	/// path from Resources.
	/// </summary>
	public  PopupBgrGUI p_PopupBgrGUI;
	[HideInInspector]
	public  FadeGUI 	 fadeGUI;
    private Results      results;
    private HUD          hud;
	
	/// <summary>
	/// Shared by the info, early-info and cancel/confirm popups; CreateConfirmPopup reuses it while
	/// it is non-null.
	/// </summary>
	private ConfirmPopUp confirmPopUp;
        
	private SnakeSelectionGUI snakeSelectionGUI;
	private SnakeGamblingGUI  snakeGamblingGUI;
    private SettingsGUI       settingsGUI;
	private ButterflyRewardPopup butterflyRewardPopup;
	private CreditsPopup	  creditsPopup;
	private FreeGiftPopup	  freeGiftPopup;
	private EditorVideoAdPopup  editorVideoAdPopup;
	private TutorialPopup       tutorialPopup;
	private SpecialOffer		specialOffer;
	private RatingPopup   		ratingPopup;
    private LocalizationGUI   	localizationGUI;
	private SnakePurchaseGUI	snakePurchaseGUI;
	private GameServicesGUI  	gameServicesGUI;
	private UserConsentPopup   	userConsentPopup;

	//-------------------------------------------------------------------------

	void Awake () 
	{
		// If another GUI2D registered earlier, its component is destroyed at once, so the static
		// Instance always points at the newest one.
		if(Instance != null)
		{
			DestroyImmediate(Instance);
		}
		
		Instance = this;
		// Both components are cached once here; every later method assumes Awake has run on an
		// object carrying both a Canvas and a RectTransform.
		canvas		  = GetComponent<Canvas>();
		_rect		  = GetComponent<RectTransform>();
	}
	
	public void Awaken()
	{

	}
	
	//--------------------------------------------------------------
	
	public float getRootCanvasWidth()
	{
		// Reported in the root RectTransform's own units, not in screen pixels.
		return _rect.rect.width;
	}
	
	public float getRootCanvasHeight()
	{
		return _rect.rect.height;
	}

	//--------------------------------------------------------------
	public static void playTapSound()
	{
		// Static so button handlers in other classes, such as GameServicesGUI, can call it without
		// holding the instance.
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_GuiTap, 0, 1f);
	}

	public static void setComponentScaleX(GameObject comp)
	{
		// Aspect ratio as width over height; a 1080x1920 portrait screen gives 0.5625.
		float ratio = (float)Screen.width / (float)Screen.height;
 		// Only at a ratio of 0.5 or more is the element widened: a 1080x1920 screen (0.5625) is
 		// stretched, while a 1080x2400 screen (0.45) leaves the element unchanged.
 		if(ratio >= 0.5f)
		{
			RectTransform r = comp.GetComponent<RectTransform>();
			// Sets the horizontal size relative to the current anchors, so the element's width
			// equals the root canvas width read through the singleton.
			r.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Instance.getRootCanvasWidth());
		}
	}
	
	//--------------------------------------------------------------
	
	public Sprite getPowerupIcons(int ID)
	{
		return null;
	}
	
	public Sprite getControlMethodIcon(int ID)
	{
		// The int is cast to Constants.eControl; any value other than DPAD or Pro falls to default
		// and returns null.
		switch((Constants.eControl)ID)
		{
		case Constants.eControl.DPAD:	return controlMethods[0];
		case Constants.eControl.Pro:	return controlMethods[1];
		default: break;
		}		
		return null;
	}
	
	//--------------------------------------------------------------
	
	public Camera getGUICamera()
	{
		// Canvas.worldCamera is null when the canvas has no camera assigned.
		return canvas.worldCamera;
	}
	
	//--------------------------------------------------------------
	
	public Canvas getRootCanvas()
	{
		return canvas;
	}
	
	//--------------------------------------------------------------
	
	public TopInfoPanel TopInfoPanel
	{
		get{return topInfoPanel;}
		set{topInfoPanel = value;}
	}
	
	public void CreateTopInfoPanel(Transform parent, int siblingIndex = 0)
	{
		// Forwards siblingIndex with no vertical offset; the default of 0 puts the panel first
		// among parent's children.
		CreateTopInfoPanelWithOffSet(parent, 0, siblingIndex);
	}
	
	/// <summary>
	/// siblingIndex selects placement: 0 makes the panel the first child, -1 (the default here)
	/// leaves it where SetParent put it, and any other value goes to SetSiblingIndex.
	/// </summary>
	public void CreateTopInfoPanelWithOffSet(Transform parent, float yOffset, int siblingIndex = -1)
	{
		// Each call clones a new panel and overwrites topInfoPanel without closing an earlier one,
		// so callers close the old panel first.
		Object obj = Resources.Load ("GUI/TopInfoPanel");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(parent, false);
  		// The offset is added to the prefab's own local position after parenting with
  		// worldPositionStays false; a yOffset of 40 moves the panel 40 units up from where the
  		// prefab places it.
  		Clone.transform.localPosition += new Vector3(0, yOffset, 0);
   		Clone.transform.localScale = Vector3.one;
		if(siblingIndex == 0)
		{
			Clone.transform.SetAsFirstSibling();
		}
		else if(siblingIndex != -1)
		{
			Clone.transform.SetSiblingIndex(siblingIndex);
		}

		topInfoPanel = Clone.GetComponent<TopInfoPanel>();
	}
	
	
	public void CloseTopInfoPanel()
	{
		// The null check makes repeated calls harmless; Destroy only takes effect at the end of
		// the frame, but the field is cleared now so TopInfoPanel reads null at once.
		if(this.topInfoPanel != null)
		{
			GameObject.Destroy(topInfoPanel.gameObject);
			this.topInfoPanel = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void ShowMainMenuGUI()
	{
		// Any existing main menu, together with its top info panel, is torn down first, so
		// repeated calls leave exactly one menu.
		CloseMainMenuGUI();
		Object obj = Resources.Load ("GUI/MainMenu");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		mainMenuGUI = Clone.GetComponent<MainMenu>();
		mainMenuGUI.setScaleX();
		// The panel is placed as the first child of the menu's topInfoPanelPos object, so it lives
		// inside the menu's hierarchy.
		CreateTopInfoPanel(mainMenuGUI.topInfoPanelPos.transform, 0);
	}
	
	public bool HasMainMenuGUI()
	{
		return mainMenuGUI != null;	
	}
	
	public MainMenu MainMenuGUI
	{
		get{return mainMenuGUI;}
		set{mainMenuGUI = value;}
	}
	
	public void CloseMainMenuGUI()
	{
		if(this.mainMenuGUI != null)
		{
			// The panel is closed before the menu is destroyed, which clears the topInfoPanel
			// field that the other screens also use.
			CloseTopInfoPanel();
			GameObject.Destroy(mainMenuGUI.gameObject);
			this.mainMenuGUI = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public PopupBgrGUI CreatePopupBgrGUI(Transform parent)
	{
		// Made the first sibling so it draws behind popup content under the same parent; no field
		// keeps it, so the caller owns the returned object.
		PopupBgrGUI popupBgrGUI = Instantiate(p_PopupBgrGUI);
		popupBgrGUI.transform.SetParent(parent, false);
		popupBgrGUI.transform.localPosition = Vector3.zero;
		popupBgrGUI.transform.localScale = Vector3.one;
		popupBgrGUI.transform.SetAsFirstSibling();
		return popupBgrGUI;
	}
	
	public void FadeOut( float fTime = 0.75f )
	{
		// Does nothing if no fade overlay exists; fTime is passed through, 0.75 by default.
		if(fadeGUI != null)
			fadeGUI.fadeOut( fTime );
	}
	
	public FadeGUI CreateFadeGUI(bool isLoadingMode, float fadeTime = 0.75f)
	{
		// Replaces any existing overlay instead of stacking a second one.
		if(fadeGUI != null)
		{
			destroyFadeGUI();
		}
		Object obj = Resources.Load ("GUI/FadeBgr");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		// Last sibling under the canvas, so the overlay draws above every screen created earlier.
		Clone.transform.SetAsLastSibling();
		fadeGUI = Clone.GetComponent<FadeGUI>();
		fadeGUI.setScaleX();
		// FadeTime is assigned before init(isLoadingMode) runs.
		fadeGUI.FadeTime = fadeTime;
		fadeGUI.init(isLoadingMode);
		
		return fadeGUI;
	}
	
	/// <summary>
	/// Same setup from the same FadeBgr prefab as CreateFadeGUI, but it is initialised through
	/// smallLoadingInit and sets no fade time.
	/// </summary>
	public FadeGUI CreateSmallFadeGUI()
	{
		if(fadeGUI != null)
		{
			destroyFadeGUI();
		}
		Object obj = Resources.Load ("GUI/FadeBgr");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		Clone.transform.SetAsLastSibling();
		fadeGUI = Clone.GetComponent<FadeGUI>();
		fadeGUI.setScaleX();
		fadeGUI.smallLoadingInit();
		
		return fadeGUI;
	}

	/// <summary>
	/// Also built from FadeBgr; it differs only in calling splashInit.
	/// </summary>
	public FadeGUI CreateSplash()
	{
		if(fadeGUI != null)
		{
			destroyFadeGUI();
		}
		Object obj = Resources.Load ("GUI/FadeBgr");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		Clone.transform.SetAsLastSibling();
		fadeGUI = Clone.GetComponent<FadeGUI>();
		fadeGUI.setScaleX();
		fadeGUI.splashInit();
		
		return fadeGUI;
	}
	
	public void destroyFadeGUI()
	{
		if(fadeGUI != null)
		{
			// The fade is stopped before its object is destroyed and the field cleared; FadeOut
			// called afterwards does nothing.
			fadeGUI.stopFade();
			GameObject.Destroy(fadeGUI.gameObject);
			this.fadeGUI = null;
		}
	}
	
	//--------------------------------------------------------------
	                
	public void CreateResults(ResultsData rData, bool needToShowAd)
	{
		// No existing results screen is closed here first, so callers call CloseResults before
		// creating another one.
		Object obj = Resources.Load ("GUI/Results");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
        
		this.results = Clone.GetComponent<Results>();
		// Results data is set before scaling and before the top info panel is attached under
		// topInfoPanelPos.
		this.results.setResults(rData, needToShowAd);
		this.results.setScaleX();
		
		CreateTopInfoPanel(this.results.topInfoPanelPos.transform, 0);
	}
	
//--------------------------------------------------------------
	
	public Results ResultsGUI
	{
		get{return results;}
	}
	
	public void CloseResults()
	{
		if(this.results != null)
		{
			CloseTopInfoPanel();
			GameObject.Destroy(results.gameObject);
			this.results = null;
		}
	}
	
	//--------------------------------------------------------------
                    
	public void CreateHUD()
	{
		// Like CreateResults, this closes no earlier HUD first; DestroyHUD removes both the HUD
		// and its top info panel.
		Object obj = Resources.Load ("GUI/HUD");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		hud = Clone.GetComponent<HUD>();
		hud.setScaleX();
				CreateTopInfoPanel(hud.topInfoPanelPos.transform, 0);
	}
	
	public static HUD Hud
	{
		// Static shortcut through the singleton: it reads null before CreateHUD or after
		// DestroyHUD, and throws if no GUI2D has registered.
		get{return Instance.hud;}
	}
	
	public void DestroyHUD()
	{
		if(hud != null)
		{
			CloseTopInfoPanel();
			GameObject.Destroy(hud.gameObject);
			this.hud = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public ConfirmPopUp ConfirmPopUp
	{
		get{return confirmPopUp;}
		set{confirmPopUp = value;}
	}
	
	public void CreateConfirmPopup(bool earlyInit = false)
	{
		// Returns early while a confirm popup is tracked, so the info and cancel variants
		// reconfigure that same popup instead of stacking another.
		if (confirmPopUp != null)
			return;
		
		Object obj = Resources.Load ("GUI/ConfirmPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		confirmPopUp = Clone.GetComponent<ConfirmPopUp>();
	}
	
	public void CreateEarlyInfoPopup(string title, string desc, bool canOverTap = true)
	{
		CreateConfirmPopup();
		// earlyInit is set only here; CreateInfoPopup does not reset it, so a reused popup keeps a
		// true value set earlier.
		this.ConfirmPopUp.earlyInit = true;
		// Mode 1 is used by both info variants, and mode 2 by CreateCancelConfirmPopup, which
		// always passes true for canOverTap.
		this.ConfirmPopUp.setMode(1, canOverTap);
		this.ConfirmPopUp.setTitle(title);
		this.ConfirmPopUp.setDesc(desc);
	}
	
	public void CreateInfoPopup(string title, string desc, bool canOverTap = true)
	{
		CreateConfirmPopup();
		this.ConfirmPopUp.setMode(1,canOverTap);
		this.ConfirmPopUp.setTitle(title);
		this.ConfirmPopUp.setDesc(desc);
	}
	
	public void CreateCancelConfirmPopup()
	{
		CreateConfirmPopup();
		// Title and description are left for the caller to set through ConfirmPopUp.
		this.ConfirmPopUp.setMode(2, true);
	}
	
	public void destroyConfirmPopup()
	{
		// Confirm and info popups share one field, so either name closes whichever is open.
		destroyInfoPopup();
	}
	
	public void destroyInfoPopup()
	{
		if(this.ConfirmPopUp != null)
		{
			// Closing goes through the popup's own close() rather than Destroy; clearing the field
			// lets the next CreateConfirmPopup build a fresh popup.
			this.ConfirmPopUp.close();
			this.ConfirmPopUp = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void ShowSnakeSelectionGUI()
	{
		CloseSnakeSelectionGUI();
		Object obj = Resources.Load ("GUI/SnakeSelectionGUI");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		snakeSelectionGUI = Clone.GetComponent<SnakeSelectionGUI>();
		snakeSelectionGUI.setScaleX();
		CreateTopInfoPanel(snakeSelectionGUI.topInfoPanelPos.transform, 0);
	}
	
	public SnakeSelectionGUI SnakeSelectionGUI
	{
		get{return snakeSelectionGUI;}
		set{snakeSelectionGUI = value;}
	}
	
	public void CloseSnakeSelectionGUI()
	{
		if(this.snakeSelectionGUI != null)
		{
			CloseTopInfoPanel();
			GameObject.Destroy(snakeSelectionGUI.gameObject);
			this.snakeSelectionGUI = null;
		}
	}
	
	/// <summary>
	/// Returns the clone; no field tracks it, so the caller is responsible for removing it.
	/// </summary>
	public GameObject CreateSnakeSelectionEmptyMark(Transform parent)
	{
		Object obj = Resources.Load ("GUI/SnakeSelectionEmpty");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(parent, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		
		return Clone;
	}
	
	//--------------------------------------------------------------
	
	public void ShowSnakeGamblingGUI()
	{
		// Unlike the main menu and snake selection screens, the gambling screen gets no top info
		// panel, and closing it leaves any current panel alone.
		CloseSnakeGamblingGUI();
		Object obj = Resources.Load ("GUI/SnakeGamblingGUI");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		snakeGamblingGUI = Clone.GetComponent<SnakeGamblingGUI>();
		snakeGamblingGUI.setScaleX();
	}
	
	public SnakeGamblingGUI SnakeGamblingGUI
	{
		get{return snakeGamblingGUI;}
		set{snakeGamblingGUI = value;}
	}
	
	public void CloseSnakeGamblingGUI()
	{
		if(this.snakeGamblingGUI != null)
		{
			GameObject.Destroy(snakeGamblingGUI.gameObject);
			this.snakeGamblingGUI = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void ShowSettingsGUI()
	{
		CloseSettingsGUI();
		Object obj = Resources.Load ("GUI/SettingsGUI");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		settingsGUI = Clone.GetComponent<SettingsGUI>();
		settingsGUI.setScaleX();
	}
	
	public SettingsGUI SettingsGUI
	{
		get{return settingsGUI;}
		set{settingsGUI = value;}
	}
	
	public void CloseSettingsGUI()
	{
		if(this.settingsGUI != null)
		{
			GameObject.Destroy(settingsGUI.gameObject);
			this.settingsGUI = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void CreateButterflyRewardPopup()
	{
		Object obj = Resources.Load ("GUI/ButterflyRewardPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		this.butterflyRewardPopup = Clone.GetComponent<ButterflyRewardPopup>();
	    // The description is the localized format string with its placeholder filled by the first
	    // entry of GameBalance.BUTTERFLY_REWARDS.
	    this.butterflyRewardPopup.setDesc( string.Format( Localization.Instance.getText( Constants.eLocStrings.BUTTERFLY_REWARD_DESC ), GameBalance.BUTTERFLY_REWARDS[0] ) );
	}
	
	public ButterflyRewardPopup ButterflyRewardPopup
	{
		get{return butterflyRewardPopup;}
		set{butterflyRewardPopup = value;}
	}
	
	public void CloseButterflyRewardPopup()
	{
		if(this.butterflyRewardPopup != null)
		{
			// Like the other popups below, this one is dismissed through its own close(), and the
			// field is cleared so the property reads null afterwards.
			this.butterflyRewardPopup.close();
			this.butterflyRewardPopup = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public CreditsPopup CreditsPopup
	{
		get{return creditsPopup;}
		set{creditsPopup = value;}
	}
	
	public void CreateCreditsPopup()
	{
		Object obj = Resources.Load ("GUI/CreditsPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		creditsPopup = Clone.GetComponent<CreditsPopup>();
	}
	
	public void destroyCreditsPopup()
	{
		if(this.CreditsPopup != null)
		{
			this.CreditsPopup.close();
			this.CreditsPopup = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void CreateFreeGiftPopup(bool offlineMode = false)
	{
		Object obj = Resources.Load ("GUI/FreeGiftPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		freeGiftPopup = Clone.GetComponent<FreeGiftPopup>();
		// offlineMode is passed to init as soon as the component is found.
		freeGiftPopup.init(offlineMode);
	}
	
	public FreeGiftPopup FreeGiftPopup
	{
		get{return freeGiftPopup;}
		set{freeGiftPopup = value;}
	}
	
	public void CloseFreeGiftPopup()
	{
		if(this.freeGiftPopup != null)
		{
			this.freeGiftPopup.close();
			this.freeGiftPopup = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void CreateEditorVideoAdPopup()
	{
		Object obj = Resources.Load ("GUI/EditorVideoAdPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		editorVideoAdPopup = Clone.GetComponent<EditorVideoAdPopup>();
	}
	
	public EditorVideoAdPopup EditorVideoAdPopup
	{
		get{return editorVideoAdPopup;}
		set{editorVideoAdPopup = value;}
	}
	
	public void CloseEditorVideoAdPopup()
	{
		if(this.editorVideoAdPopup != null)
		{
			this.editorVideoAdPopup.close();
			this.editorVideoAdPopup = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void CreateTutorialPopup(int tutIdx, float okTimer = 0.0f)
	{
		Object obj = Resources.Load ("GUI/Tutorial");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		tutorialPopup = Clone.GetComponent<TutorialPopup>();
		// The tutorial index is applied first, then the OK timer, which defaults to 0.
		tutorialPopup.setTutorialComponent(tutIdx);
		tutorialPopup.setOkTimer(okTimer);
	}
	
	public TutorialPopup TutorialPopup
	{
		get{return tutorialPopup;}
		set{tutorialPopup = value;}
	}
	
	public void CloseTutorialPopup()
	{
		if(this.tutorialPopup != null)
		{
			this.tutorialPopup.close();
			this.tutorialPopup = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void CreateSpecialOffer()
	{
		Object obj = Resources.Load ("GUI/SpecialOffer");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		specialOffer = Clone.GetComponent<SpecialOffer>();
	}
	
	public SpecialOffer SpecialOffer
	{
		get{return specialOffer;}
		set{specialOffer = value;}
	}
	
	public void CloseSpecialOffer()
	{
		if(this.specialOffer != null)
		{
			this.specialOffer.close();
			this.specialOffer = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public RatingPopup RatingPopup
	{
		get{return ratingPopup;}
		set{ratingPopup = value;}
	}
	
	public void CreateRatingPopup()
	{
		Object obj = Resources.Load ("GUI/RatingPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		ratingPopup = Clone.GetComponent<RatingPopup>();
	}
	
	public void CloseRatingPopup()
	{
		if(this.ratingPopup != null)
		{
			this.ratingPopup.close();
			this.ratingPopup = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void ShowLocalizationGUI(bool firstRun = false)
	{
		CloseLocalizationGUI();
		Object obj = Resources.Load ("GUI/LocalizationGUI");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		localizationGUI = Clone.GetComponent<LocalizationGUI>();
		// firstRun chooses initFirstRun over init; either one runs before setScaleX.
		if(firstRun)
		{
			localizationGUI.initFirstRun();
		}
		else
		{
			localizationGUI.init();
		}
		localizationGUI.setScaleX();
	}
	
	public LocalizationGUI LocalizationGUI
	{
		get{return localizationGUI;}
		set{localizationGUI = value;}
	}
	
	public void CloseLocalizationGUI(bool needReloadSettings = false)
	{
		if(this.localizationGUI != null)
		{
			GameObject.Destroy(localizationGUI.gameObject);
			this.localizationGUI = null;
		}
		
		// When asked, the settings screen is destroyed and rebuilt from its prefab; this happens
		// even if no localization screen was open.
		if(needReloadSettings)
		{
			CloseSettingsGUI();
			ShowSettingsGUI();
		}
	}
	
	//--------------------------------------------------------------
	
	public void CreateSnakePurchaseGUI(string desc, string item)
	{
		Object obj = Resources.Load ("GUI/SnakePurchaseGUI");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		snakePurchaseGUI = Clone.GetComponent<SnakePurchaseGUI>();
		snakePurchaseGUI.init(desc, item);
	}
	
	public SnakePurchaseGUI SnakePurchaseGUI
	{
		get{return snakePurchaseGUI;}
		set{snakePurchaseGUI = value;}
	}
	
	public void CloseSnakePurchaseGUI()
	{
		if(this.snakePurchaseGUI != null)
		{
			this.snakePurchaseGUI.close();
			this.snakePurchaseGUI = null;
		}
	}
	
	//--------------------------------------------------------------
	
	public void CreateMoreGamesPopup()
	{
		// The clone is not stored in any field, so GUI2D has no close method for it.
		Object obj = Resources.Load ("GUI/MoreGamesPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
	}
	
	//--------------------------------------------------------------

	public void CreateGameServicesGUI()
	{
		Object obj = Resources.Load ("GUI/GameServicesPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		gameServicesGUI = Clone.GetComponent<GameServicesGUI>();
	}
	
	public GameServicesGUI GameServicesGUI
	{
		get{return gameServicesGUI;}
		set{gameServicesGUI = value;}
	}
	
	public void CloseGameServicesGUI()
	{
		if(this.gameServicesGUI != null)
		{
			this.gameServicesGUI.close();
			this.gameServicesGUI = null;
		}
	}

	//--------------------------------------------------------------

	public void CreateUserConsentPopup(int mode = 0)
	{
		Object obj = Resources.Load ("GUI/UserConsentPopup");
		GameObject Clone = Instantiate(obj) as GameObject;
		Clone.transform.SetParent(canvas.transform, false);
		Clone.transform.localPosition = Vector3.zero;
		Clone.transform.localScale = Vector3.one;
		userConsentPopup = Clone.GetComponent<UserConsentPopup>();
		// mode is assigned before the check; only mode 1 also calls disableBlackBgr, and other
		// values leave the background as the prefab sets it.
		userConsentPopup.mode = mode;
		if(mode == 1)
		{
			userConsentPopup.disableBlackBgr();
		}
	}
	
	public void CloseUserConsentPopup()
	{
		if(this.userConsentPopup != null)
		{
			this.userConsentPopup.close();
			this.userConsentPopup = null;
		}
	}

	//--------------------------------------------------------------
	
	public static float topInfoPanelYOffset = 40.0f;
}
