/*
 * Main menu screen: game mode carousel, high score, gift timer, gambling badge, tutorial prompts
 * and the exit confirmation. Start reads user state once to fill the labels, hand out and announce
 * the soccer snake and start hint animations. Update polls every frame for the gift timer, coin
 * changes, the gold tutorial and Escape. Popup handlers add themselves to the confirm popup's
 * delegates and remove themselves in their callbacks. onNextGM and onPrevGM step actGMIdx around
 * the mode table and store the chosen mode.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using GalnoDexCore;


public class MainMenu : WindowGUI {

	public RectTransform playButtonParent;
	public RectTransform snakeSelectionParent;

	public Button gameCenterBtn;
	public Button noAdsBtn;
	public RectTransform topInfoPanelPos;

		public Text gameModeLbl;
    public RectTransform badgeParent;
    public Text badgeLbl;
    /// <summary>
    /// Holds the game mode enum value; actGMIdx holds its position in the mode table.
    /// </summary>
    private int actualGameMode = 0;


    public Text giftTimerLbl;

    public RectTransform giftAnim;
    public RectTransform giftComponent;

    public Text HiScoreLbl;  
    public Button[] gameModeSelection;

	public Image[] gameCenterImgs;

    /// <summary>
    /// Last seen coin count, so the badge is rebuilt only when coins change.
    /// </summary>
    private int lastCoin = -1;
    /// <summary>
    /// Recomputed every frame in Update from the user's bonus timer.
    /// </summary>
    private sTimeInfo giftTimer;
    private int actGMIdx = 0;

	private void Start () {
        updateSnakeGamblingBadge();
        lastCoin = User.Instance.Coin;
		actualGameMode = User.Instance.getGameMode();

		actGMIdx = GameBalance.getGameModeDataIdx((eGameModes)actualGameMode);
		gameModeLbl.text = GameBalance.getGameModeData(actGMIdx).name;
		updateHiScore();

        // On the first welcome the soccer team snake is added and saved before the tutorial popup
        // opens.
        if(!User.Instance.isTutorialCompleted((int)Constants.eTutorial.WELCOME)){
            User.Instance.addSnake((int)eSnakeType.Soccer_Team);
            User.Instance.saveData();
            GUI2D.Instance.CreateTutorialPopup((int)Constants.eTutorial.WELCOME);
        }
        // The play button animates until the fruit tutorial is completed.
        if(!User.Instance.isTutorialCompleted((int)Constants.eTutorial.FRUIT)){
            Animator anim = playButtonParent.GetComponentInChildren<Animator>();
            if(anim != null){
                anim.enabled = true;
            }
        }

        // The snake selection button animates after the gold tutorial until the tutorial that
        // closes snake selection is done.
        if(User.Instance.isTutorialCompleted((int)Constants.eTutorial.GOLD_IS_SEXY) 
          && !User.Instance.isTutorialCompleted((int)Constants.eTutorial.CLOSE_SNAKE_SELECTION_AFTER_GOLD_TUTORIAL) 
        ){
            Animator anim = snakeSelectionParent.GetComponentInChildren<Animator>();
            if(anim != null){
                anim.enabled = true;
            }
        }
				// The mode arrows stay hidden until the game modes tutorial is done.
				if(!User.Instance.isTutorialCompleted((int)Constants.eTutorial.GAME_MODES)){
					gameModeSelection[0].gameObject.SetActive(false);
					gameModeSelection[1].gameObject.SetActive(false);
				} else {
					gameModeSelection[0].gameObject.SetActive(true);
					gameModeSelection[1].gameObject.SetActive(true);
					updateGameModeSelectionAnim();
				}

        // The offer button is hidden once the offer is active, or while the tutorial that closes
        // snake selection is still open.
        if(User.Instance.isSpecialOfferActivated() || !User.Instance.isTutorialCompleted((int)Constants.eTutorial.CLOSE_SNAKE_SELECTION_AFTER_GOLD_TUTORIAL)){
          hideSpecialOfferBtn();
        }

        // The soccer gift popup shows once: the flag is cleared, the snake added, the tutorial
        // completed and the data saved in the same step. Accepting it opens the game modes
        // tutorial.
        if(User.Instance.NeedToShowSoccerModeTutorial){
          GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.SNAKE_IAP_TITLE), string.Format(Localization.Instance.getText(Constants.eLocStrings.PURCHASE_NEW_SNAKE), GameBalance.getSnakeInfo(eSnakeType.Soccer_Team).name));
          GUI2D.Instance.ConfirmPopUp.acceptDelegate += onAcceptSnakeGift;
          User.Instance.NeedToShowSoccerModeTutorial = false;
          User.Instance.addSnake((int)eSnakeType.Soccer_Team);
          User.Instance.completeTutorial((int)Constants.eTutorial.SOCCER_GIFT);
          User.Instance.saveData();     
        }

		// --- new ads
		GalnoDex.AdManager.Instance.ShowAd(true);

		gameCenterImgs[0].gameObject.SetActive(true);
	}
	
	/// <summary>
	/// All mode arrows animate while needGameModeJiggle() holds; the mode label animates only for
	/// modes that need it, otherwise its Animator stops and its rotation is reset.
	/// </summary>
	private void updateGameModeSelectionAnim(){
		if(User.Instance.needGameModeJiggle()){
			for(int a=0; a<gameModeSelection.Length; a++){
				Animator anim = gameModeSelection[a].transform.parent.GetComponent<Animator>();
				if(anim != null){
					anim.enabled = true;
				}
			}
		}
        if(User.Instance.needGameModeJiggle((eGameModes)actualGameMode)){
			Animator anim = gameModeLbl.transform.parent.GetComponent<Animator>();
			if(anim != null){
				anim.enabled = true;
			}
		} else {
			Animator anim = gameModeLbl.transform.parent.GetComponent<Animator>();
			if(anim != null){
				anim.enabled = false;
			}
			gameModeLbl.transform.parent.eulerAngles = new Vector3(0f,0f,0f);
		}
	}


  public void onAcceptSnakeGift(){
    // Removes itself first so the accept handler runs once.
    GUI2D.Instance.ConfirmPopUp.acceptDelegate -= onAcceptSnakeGift;
      GUI2D.Instance.CreateTutorialPopup((int)Constants.eTutorial.GAME_MODES);
  }
  public void hideSpecialOfferBtn(){
  	noAdsBtn.gameObject.SetActive(false);
  }

	private void updateHiScore(){
    int highScore = User.Instance.getHiScore(actualGameMode);
    string hiScoreTxt = Localization.Instance.getText(Constants.eLocStrings.MAINMENU_HIGHSCORE);

    // A score of 0 or less shows N/A; both cases wrap the value in the first color code.
    HiScoreLbl.text = highScore > 0 ? string.Format(hiScoreTxt, Constants.COLORCODES[0] + Util.scoreFormatByPoint(highScore) + "</color>") : string.Format(hiScoreTxt, Constants.COLORCODES[0] + "N/A</color>");
	}

	public void init(){
	}

	void Update() {
		// Remaining time is measured from BonusTimer against the gift limit in minutes.
		giftTimer = Util.getRemainigTime(User.Instance.BonusTimer, eTimeOffSet.Minute, (int)GameBalance.GIFT_TIME_LIMIT_IN_MIN);

        // Without a network connection the whole gift block is hidden.
        if(Util.isActivateNetworkConnection()){
            giftComponent.gameObject.SetActive(true);
            if(User.Instance.IsBonusTaken){
                giftTimerLbl.gameObject.SetActive(false);
                giftAnim.gameObject.SetActive(true);
            } else {
                // When the timer runs out the bonus is marked taken and saved once; on later
                // frames the IsBonusTaken branch just shows the animation.
                if(giftTimer.timeIsElapsed()){
                    User.Instance.setBonusTaken();
                    User.Instance.saveData();
                    giftTimerLbl.gameObject.SetActive(false);
                    giftAnim.gameObject.SetActive(true);
                } else {
                    giftTimerLbl.text = giftTimer.TimeInStrInMsc();
                    giftAnim.gameObject.SetActive(false);
                    giftTimerLbl.gameObject.SetActive(true);
                }
            }
        } else {
            giftComponent.gameObject.SetActive(false);
        }

        if(lastCoin != User.Instance.Coin){
            updateSnakeGamblingBadge();
            lastCoin = User.Instance.Coin;
        }
        // The TutorialPopup null check keeps this from opening a new popup each frame while one is
        // open.
        if(!User.Instance.isTutorialCompleted((int)Constants.eTutorial.GOLD_IS_SEXY) && User.Instance.Coin >= GameBalance.GAMBLING_PRICE && GUI2D.Instance.TutorialPopup == null){
            GUI2D.Instance.CreateTutorialPopup((int)Constants.eTutorial.GOLD_IS_SEXY);
            GUI2D.Instance.TutorialPopup.tutorialComponents[2].GetComponentInChildren<Text>().text = Localization.Instance.getText(Constants.eLocStrings.TUTORIAL_CRANE);
            snakeSelectionParent.GetComponentInChildren<Animator>().enabled = true;
        }

        // android back button
        if(Input.GetKeyUp(KeyCode.Escape)){
            // Escape, which is Android's back key, asks for exit confirmation.
            onExit();
        }
	}

    private void updateSnakeGamblingBadge(){
        // Same count as the HUD pause menu, e.g. 350 coins at a price of 100 shows a badge of 3.
        int collectableSnakes = GameBalance.getSnakes().Length - User.Instance.Snakes.Count;

        int affordableGambles = User.Instance.Coin / GameBalance.GAMBLING_PRICE;
        if(collectableSnakes > 0 && affordableGambles > 0) {
            badgeParent.gameObject.SetActive(true);
            badgeLbl.text = string.Empty + affordableGambles;
        } else {
            badgeParent.gameObject.SetActive(false);
        }
    }

    public void onExit() {
    	// Creates the confirm popup and subscribes both answers; either answer unsubscribes both
    	// through onExitDeclined.
    	GUI2D.Instance.CreateConfirmPopup(false);
    	GUI2D.Instance.ConfirmPopUp.setTitle(Localization.Instance.getText(Constants.eLocStrings.EXIT));

		GUI2D.Instance.ConfirmPopUp.setDesc(Localization.Instance.getText(Constants.eLocStrings.EXIT_FROM_GAME));
		GUI2D.Instance.ConfirmPopUp.declineDelegate += onExitDeclined;
    	GUI2D.Instance.ConfirmPopUp.acceptDelegate += onExitOk;
    }

    public void onExitDeclined() {
				// The popup may already be gone, so the handlers are removed only if it exists.
				if(GUI2D.Instance.ConfirmPopUp != null){
      		GUI2D.Instance.ConfirmPopUp.declineDelegate -= onExitDeclined;
      		GUI2D.Instance.ConfirmPopUp.acceptDelegate -= onExitOk;
				}
    }
    public void onExitOk() {
			// Unsubscribes before quitting.
			onExitDeclined();
      Application.Quit();
    }


    public void onPlay(){
      GUI2D.playTapSound();
			// Each menu button moves the game from MainMenu to its target state.
			Game.Instance.changeState(eGameState.MainMenu, eGameState.Ingame);
    }

		public void onSnakeSelection(){
			GUI2D.playTapSound();
			Game.Instance.changeState(eGameState.MainMenu, eGameState.SnakeSelection);
		}

    public void onOptions(){
      GUI2D.playTapSound();
			Game.Instance.changeState(eGameState.MainMenu, eGameState.Settings);
    }

  	public void onGameServices(){
      GUI2D.playTapSound();
  		GUI2D.Instance.CreateGameServicesGUI();
  	}

		// gamemode selection

	    public void onNextGM() {
	      // Wraps to the first mode after the last, e.g. with 3 modes index 2 becomes 0, then
	      // stores the mode id and refreshes the score, label and animations.
	      GUI2D.playTapSound();
	    	actGMIdx++;
				if(actGMIdx >= GameBalance.GAMEMODES.Length){
					actGMIdx = 0;
				}
				actualGameMode = (int)GameBalance.getGameModeData(actGMIdx).id;
				User.Instance.setGameMode((eGameModes)actualGameMode);
			updateHiScore();
				gameModeLbl.text = GameBalance.getGameModeData(actGMIdx).name;
				updateGameModeSelectionAnim();
	    }
	    /// <summary>
	    /// Wraps to the last mode below zero, e.g. index 0 becomes Length - 1.
	    /// </summary>
	    public void onPrevGM() {
        GUI2D.playTapSound();
				actGMIdx--;
				if(actGMIdx < 0){
					actGMIdx = GameBalance.GAMEMODES.Length-1;
				}
				actualGameMode = (int)GameBalance.getGameModeData(actGMIdx).id;
				User.Instance.setGameMode((eGameModes)actualGameMode);
			updateHiScore();
				gameModeLbl.text = GameBalance.getGameModeData(actGMIdx).name;
				updateGameModeSelectionAnim();
	    }

	// buttons
	//special offer
	    public void onSpecialOffer(){
	    	GUI2D.Instance.CreateSpecialOffer();
	    }
		//gift

		public void onGift(){
	      	// The gift works only while IsBonusTaken is set. With a rewarded video ready it resets
	      	// the reward, stores the reward type in PlayerPrefs and shows the ad; otherwise a
	      	// warning popup opens.
	      	if(!User.Instance.IsBonusTaken){
	        	return;
	      	}
	      GUI2D.playTapSound();
        if(GalnoDex.AdManager.Instance.canShowRewardedVideoAd()){
          GalnoDex.AdManager.Instance.resetVideoAdReward();
          PlayerPrefs.SetInt("BLSRwrdType", (int)Constants.eVideoRewards.FreeCoinDoubled);
          GalnoDex.AdManager.Instance.showRewardedVideoAd();
        } else {
          GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.WARNING), Localization.Instance.getText(Constants.eLocStrings.VIDEOAD_IS_NOT_AVAILABLE));
        }
		}

      public void onVideoAdFinished(){
        // Removes itself from the editor video popup event, adds the first free gift reward,
        // schedules the next bonus, saves and shows the reward popup.
        GUI2D.Instance.EditorVideoAdPopup.onRewVideoAdFinished -= onVideoAdFinished;
        User.Instance.addCoin(GameBalance.FREE_GIFT_REWARDS[0]);
        User.Instance.setNextBonus();
        User.Instance.saveData();
        GUI2D.Instance.CreateInfoPopup(Localization.Instance.getText(Constants.eLocStrings.REWARD), Localization.Instance.getText(Constants.eLocStrings.THANK_YOU_SUPPORT) + " " + Localization.Instance.getText(Constants.eLocStrings.FREE_GIFT_DESC) + " " + Constants.COLORCODES[0] + GameBalance.FREE_GIFT_REWARDS[0] + "</color>@");
      }


    public void onSnakeMoveChanged(){

    }

}
