/*
 * Runs the in-game overlay: the score label, powerup indicators, the countdown, the pause panel,
 * the touch controls for both control schemes, floating combo text and the goal counter. Button
 * handlers send an index to the game logic's setButton and tint the matching image through
 * setButtonState, which picks the Pro image array or the D-pad array from the user's control
 * method. The D-pad handlers share lastDPADButtonPressed with setDPADIcon, setKickButton and
 * updateDashBtnAnim, which all use it to find the highlighted arrow and the extra objects stored
 * four slots after it in DPAD_Buttons. Timed effects run as coroutines, and destroyHUD stops them
 * all at once.
 */
using SimpleJSON;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUD : WindowGUI {

  public Text _321GOLbl;
  public Button pauseBtn;
  public Button dashBtn;
  public RectTransform topInfoPanelPos;

  /// <summary>
  /// setButtonState reads indices 0 (left), 1 (right) and 2 (nitro); setControlMethods also reaches
  /// indices 3 and 4 in soccer mode.
  /// </summary>
  public Image[] proBtnImgs = new Image[3];

	/// <summary>
	/// Indexed by the control method value, so each scheme has its own root object.
	/// </summary>
	public RectTransform[] controlSet;
	/// <summary>
	/// Slots 0 to 3 are left, right, up and down; the slot at direction + 4 holds that direction's
	/// extra object, shown in soccer mode.
	/// </summary>
	public Image[] DPAD_Buttons;
	/// <summary>
	/// updateDashBtnAnim uses slot 0 for Pro controls and the last D-pad direction + 1 otherwise,
	/// or 3 when no direction was pressed yet.
	/// </summary>
	public RectTransform[] animParents;

	public RectTransform[] powerupComps;
	public Text snakeGoodMeter;
	public Image[] powerupMasks;
	public Button[] debugButtons;
	public RectTransform pausePanel;
	public Button snakeGamblingBtn;
	public Button snakeSelectionBtn;
	public Text collectableSnakeLbl;
	public Text hiScoreLbl;

	public RectTransform goalsComp;
	public Text goalsLbl;

	public Text[] tutorialLbls;

    /// <summary>
    /// Starts at -1 so the updateScore(0) call in Start still writes the label, because 0 differs
    /// from -1.
    /// </summary>
    private float lastScore = -1f;
    /// <summary>
    /// -1 means no D-pad direction has been highlighted yet.
    /// </summary>
    private int lastDPADButtonPressed = -1;

    /// <summary>
    /// Set when the dash animation is turned on; a nitro press or a D-pad direction change turns it
    /// off again.
    /// </summary>
    private bool dashAnimEnabled = false;
    private static readonly Color eInactiveButtonColor = new Color(1f, 1f, 1f, 0.588f);
    private static readonly Color eActiveButtonColor = new Color(1f, 1f, 1f, 0.862f);
    private Vector3 snakeGoodMeterStartPos;
    /// <summary>
    /// Kept so a new meter update can stop the previous timer before starting its own.
    /// </summary>
    private Coroutine snakeGoodMeterRoutine;
    /// <summary>
    /// Seconds the meter stays visible after its last update.
    /// </summary>
    private const float eSnakeGoodMeterAnimTime = 8f; 

	/// <summary>
	/// Resets the score label, shows the controls for the stored method, shows tutorial labels only
	/// while the fruit tutorial is open under Pro controls, and shows the goal counter in soccer
	/// mode.
	/// </summary>
	private void Start () {
        updateScore(0);
        setDebugButtonVis(false);
        setControlMethods(User.Instance.ControlMethod);
        lastDPADButtonPressed = -1;

        if(!User.Instance.isTutorialCompleted((int)Constants.eTutorial.FRUIT) && User.Instance.ControlMethod == (int)Constants.eControl.Pro){
            setTutorialTexts(true);
        }

        if(Gamelogic.GM().isSoccerMode()){
          goalsComp.gameObject.SetActive(true);
        }
	}


    public void updateScore(int score ){
		// The label is rewritten only when the score changes, e.g. two calls with 120 in a row
		// format the text once.
		if(lastScore != score){
			lastScore = score;
		    hiScoreLbl.text = Util.scoreFormatByPoint(score);
		}
    }


    public void destroyHUD () {
        StopAllCoroutines();
    }

    /// <summary>
    /// An index past the array is ignored. A maskHeight of -1 leaves the mask alone; any other
    /// value becomes its y scale, so 0.5 shows half the mask.
    /// </summary>
    public void setPowerupComp(int idx, bool vis, float maskHeight = -1f){
    	if(idx < powerupComps.Length){
	    	powerupComps[idx].gameObject.SetActive(vis);
	        if(vis && maskHeight != -1f){
	        	powerupMasks[idx].transform.localScale = new Vector3(powerupMasks[idx].transform.localScale.x, maskHeight, powerupMasks[idx].transform.localScale.z);
	        }
    	}
    }

    // ---buttons---


			private void setButtonState(int idx, bool isActive = true){
				// Index 2 is the nitro image under Pro controls but the up arrow under the D-pad,
				// because each scheme has its own image array.
				if(User.Instance.ControlMethod == (int)Constants.eControl.Pro){
					proBtnImgs[idx].color = isActive ? eActiveButtonColor : eInactiveButtonColor;
					} else {
						DPAD_Buttons[idx].color = isActive ? eActiveButtonColor : eInactiveButtonColor;
				}
			}
            /// <summary>
            /// Nitro is game button 4 but image 2; pressing it also stops the dash hint animation
            /// if it is running.
            /// </summary>
            public void OnNitroPressed () {
              setButtonState(2, true);
              Gamelogic.GM().setButton(4, true);
              if(dashAnimEnabled){
                  updateDashBtnAnim(false);
                  dashAnimEnabled = false;
              }
            }

            public void OnNitroReleased () {
              setButtonState(2, false);
            }

            /// <summary>
            /// Left and right map to game buttons 0 and 1 and to the images with the same indices.
            /// </summary>
            public void onLeftPressed () {
                Gamelogic.GM().setButton(0, true);
                setButtonState(0, true);
            }


            public void onRightPressed () {
                Gamelogic.GM().setButton(1, true);
                setButtonState(1, true);
            }

            public void onLeftReleased () {
              setButtonState(0, false);
            }

            public void onRightReleased () {
              setButtonState(1, false);
        	}



    public void setDebugButtonVis(bool vis) {
    }

    public void onRestartWithGreenSnake() {
        Gamelogic.restartWithSnake((int)eSnakeType.GreenSnake);
    }
    public void onRestartWithBlueSnakee() {
        Gamelogic.restartWithSnake((int)eSnakeType.BlueRacer);
    }
    public void onRestartWithTrainSnake() {
        Gamelogic.restartWithSnake((int)eSnakeType.Train);
    }

	// pause

    public void onPause() {
			// Pausing is ignored outside play, so the panel cannot open over menus or the
			// countdown.
			if(!Gamelogic.GM().isIngame()){
				return;
			}
        Gamelogic.GM().pause();
        // Hides the control set while paused; start321 shows it again once its countdown ends.
        setControlMethods(User.Instance.ControlMethod, false);
        pausePanel.gameObject.SetActive(true);

				// E.g. 10 snakes in total with 7 owned leaves 3 to collect; 250 coins at a price
				// of 100 gives 2 gambles by integer division. The gambling button needs both above
				// zero, otherwise the selection button is shown.
				int collectableSnakes = GameBalance.getSnakes().Length - User.Instance.Snakes.Count;
				int affordableGambles = User.Instance.Coin / GameBalance.GAMBLING_PRICE;
				if(collectableSnakes > 0 && affordableGambles > 0) {
						setSnakeGamblingComp(affordableGambles, true);
						setSnakeSelectionComp(false);
				} else {
						setSnakeGamblingComp(0, false);
						setSnakeSelectionComp(true);
				}
    }

    /// <summary>
    /// Only resumes the game and hides the panel; the controls come back through the start321 path.
    /// </summary>
    public void onResume() {
        Gamelogic.GM().resume();
        pausePanel.gameObject.SetActive(false);
    }

    public void delayedStart() {
        StartCoroutine(_delayedStart());
    }

    /// <summary>
    /// Shows 3, 2 and 1 for one second each and START! for 0.4 seconds, about 3.4 seconds in total,
    /// then starts the game mode.
    /// </summary>
    IEnumerator _delayedStart() {
        _321GOLbl.transform.gameObject.SetActive(true);

        _321GOLbl.text = "3";
        GUI2D.playTapSound();
        yield return new WaitForSeconds(1.0f);

        _321GOLbl.text = "2";
        GUI2D.playTapSound();
        yield return new WaitForSeconds(1.0f);

        _321GOLbl.text = "1";
        GUI2D.playTapSound();
        yield return new WaitForSeconds(1.0f);

        _321GOLbl.text = "START!";
        GUI2D.playTapSound();
        yield return new WaitForSeconds(0.4f);

        _321GOLbl.transform.gameObject.SetActive(false);
        Gamelogic.Instance.startGameMode();
    }

		public void start321() {
        StartCoroutine(_start321GO());
    }

    /// <summary>
    /// Same countdown as _delayedStart, but it ends by resuming the paused game and showing the
    /// controls again instead of starting a mode.
    /// </summary>
    IEnumerator _start321GO() {
        _321GOLbl.transform.gameObject.SetActive(true);

        _321GOLbl.text = "3";
        GUI2D.playTapSound();
        yield return new WaitForSeconds(1.0f);

        _321GOLbl.text = "2";
        GUI2D.playTapSound();
        yield return new WaitForSeconds(1.0f);

        _321GOLbl.text = "1";
        GUI2D.playTapSound();
        yield return new WaitForSeconds(1.0f);

        _321GOLbl.text = "START!";
        GUI2D.playTapSound();
				yield return new WaitForSeconds(0.4f);

				_321GOLbl.transform.gameObject.SetActive(false);
        Gamelogic.GM().onResume();
        setControlMethods(User.Instance.ControlMethod, true);
    }

    public void onExit() {
        Gamelogic.GM().exitToMenu();
    }

		public void onSnakeGambling() {
			// Leaves the game and passes the menu state to open, here the gambling screen.
			Gamelogic.GM().exitToMenu((int)eGameState.SnakeGambling);
		}
		public void onSnakeSelection() {
			Gamelogic.GM().exitToMenu((int)eGameState.SnakeSelection);
		}

		/// <summary>
		/// Sends game button 2 and lights the up image on every press. A repeat of the current
		/// direction stops here; the arrow highlight moves only when the previous direction is not
		/// down (3), so a reverse press sends input but keeps the down arrow lit.
		/// </summary>
		public void onDPAD_UpPressed () {
			int idx = 2;
			Gamelogic.GM().setButton(idx, true);
			setButtonState(idx, true);
			if(lastDPADButtonPressed == idx){
				return;
			}

			if(lastDPADButtonPressed == -1 || lastDPADButtonPressed != 3){
				setDPADIcon(idx);
			}
		}

		/// <summary>
		/// Same as the up handler, with down as 3 and up (2) as the opposite that keeps the old
		/// highlight.
		/// </summary>
		public void onDPAD_DownPressed () {
			int idx = 3;
			Gamelogic.GM().setButton(idx, true);
			setButtonState(idx, true);
			if(lastDPADButtonPressed == idx){
				return;
			}

			if(lastDPADButtonPressed == -1 || lastDPADButtonPressed != 2){
				setDPADIcon(idx);
			}
		}

		/// <summary>
		/// Left is 0; the highlight stays put when the last direction was right (1).
		/// </summary>
		public void onDPAD_LeftPressed () {
			int idx = 0;
			Gamelogic.GM().setButton(idx, true);
			setButtonState(idx, true);
			if(lastDPADButtonPressed == idx){
				return;
			}

			if(lastDPADButtonPressed == -1 || lastDPADButtonPressed != 1){
				setDPADIcon(idx);
			}
		}
		/// <summary>
		/// Right is 1; the highlight stays put when the last direction was left (0).
		/// </summary>
		public void onDPAD_RightPressed () {
			int idx = 1;
			Gamelogic.GM().setButton(idx, true);
			setButtonState(idx, true);
			if(lastDPADButtonPressed == idx){
				return;
			}

			if(lastDPADButtonPressed == -1 || lastDPADButtonPressed != 0){
				setDPADIcon(idx);
			}
		}


		/// <summary>
		/// Releases only dim the image; no release is sent to the game logic.
		/// </summary>
		public void onDPAD_UpReleased () {
			setButtonState(2, false);
		}
		public void onDPAD_DownReleased () {
			setButtonState(3, false);
		}
		public void onDPAD_LeftReleased () {
			setButtonState(0, false);
		}
		public void onDPAD_RightReleased () {
			setButtonState(1, false);
		}



		/// <summary>
		/// Shows or hides the root for control method ct. In soccer mode with Pro controls it also
		/// hides image 4 and shows image 3, and this swap runs whether vis is true or false.
		/// </summary>
		public void setControlMethods(int ct, bool vis = true){
			controlSet[ct].gameObject.SetActive(vis);
		    if(Gamelogic.GM().isSoccerMode()){
		      if(ct == (int)Constants.eControl.Pro){
		        proBtnImgs[4].gameObject.SetActive(false);
		        proBtnImgs[3].gameObject.SetActive(true);
		      }
		    }
		}

		/// <summary>
		/// Gives the previous arrow dpadIcons[0] and hides its extra object in soccer mode, then
		/// gives the new arrow dpadIcons[1] and shows its extra object only while the ball is
		/// taken. It records the new direction and stops a running dash animation.
		/// </summary>
		public void setDPADIcon(int btn){
			if(lastDPADButtonPressed != -1){
				DPAD_Buttons[lastDPADButtonPressed].sprite = GUI2D.Instance.dpadIcons[0];
		        if(Gamelogic.GM().isSoccerMode()){
		          DPAD_Buttons[lastDPADButtonPressed+4].gameObject.SetActive(false);
		        }
			}
	        DPAD_Buttons[btn].sprite = GUI2D.Instance.dpadIcons[1];
	        if(Gamelogic.GM().isSoccerMode() && Gamelogic.GM().isBallTaken()){
	          DPAD_Buttons[btn+4].gameObject.SetActive(true);
	        }
		    lastDPADButtonPressed = btn;

        if(dashAnimEnabled){
            updateDashBtnAnim(false);
            dashAnimEnabled = false;
        }
		}

		/// <summary>
		/// Pro controls show or hide the dash button; the D-pad toggles the extra object of the
		/// current direction and does nothing before any direction was pressed.
		/// </summary>
		public void setKickButton(bool vis){
	        if(User.Instance.ControlMethod == (int)Constants.eControl.Pro){
	          setDashBtnVis(vis);
	        } else if(lastDPADButtonPressed != -1){
	          DPAD_Buttons[lastDPADButtonPressed+4].gameObject.SetActive(vis);
	        }
		}
		public void setDashBtnVis(bool vis){
			dashBtn.gameObject.SetActive(vis);
		}

        /// <summary>
        /// turn on/off nitro animation
        /// </summary>
        public void updateDashBtnAnim(bool e){
            int idx = 0;
            if(User.Instance.ControlMethod == (int)Constants.eControl.Pro){
                idx = 0;
            } else {
                // E.g. last direction up (2) picks animParents[3]; left (0) picks 1; none picks 3.
                // Slot 0 stays reserved for Pro.
                idx = lastDPADButtonPressed == -1 ? 3 : lastDPADButtonPressed + 1;
            }
            // An index past animParents does nothing. Turning on enables the Animator and sets the
            // flag; turning off goes through disableDashAnim.
            if(idx < animParents.Length){
                Animator anim = animParents[idx].GetComponent<Animator>();
                if(anim != null){
                    if(!e){
                        StartCoroutine(disableDashAnim(anim));
                    } else {
                        anim.enabled = e;
                    }
                }

                if(e){
                    dashAnimEnabled = true;
                }
            }
        }

        /// <summary>
        /// Rebinds to reset the animated values, waits to the end of the frame, then disables the
        /// Animator and zeroes the rotation so no leftover tilt stays on the button.
        /// </summary>
        IEnumerator disableDashAnim(Animator am){
            am.Rebind();
            yield return new WaitForEndOfFrame();
            am.enabled = false;
            am.gameObject.transform.eulerAngles = new Vector3(0f,0f,0f);
        }

    // powerup hud components

        public void updateSnakeGoodMeter(string text) {
            // The start position is saved only while the meter is hidden, so an update during a
            // running animation does not store a moved position.
            if(!snakeGoodMeter.gameObject.activeSelf){
                snakeGoodMeterStartPos = snakeGoodMeter.transform.position;
            }
            snakeGoodMeter.text = text;
            // Stopping the old timer restarts the full 8 seconds on each update.
            if(snakeGoodMeterRoutine != null){
                StopCoroutine(snakeGoodMeterRoutine);
            }
            snakeGoodMeterRoutine = StartCoroutine(_updateSnakeGoodMeter(text));
        }

        /// <summary>
        /// After the wait it puts the meter back at its saved position, rebinds its Animator if
        /// present and hides it.
        /// </summary>
        IEnumerator _updateSnakeGoodMeter(string text) {
            snakeGoodMeter.transform.gameObject.SetActive(true);

            yield return new WaitForSeconds(eSnakeGoodMeterAnimTime);

            snakeGoodMeter.transform.position = snakeGoodMeterStartPos;
            Animator anim = snakeGoodMeter.GetComponent<Animator>();
            if(anim != null){
                anim.Rebind();
            }
            snakeGoodMeter.transform.gameObject.SetActive(false);
        }

        // --- collectable icon ---

          public void setSnakeGamblingComp(int count, bool vis) {
              // The count label is only written when the button is shown.
              snakeGamblingBtn.gameObject.SetActive(vis);
              if(vis) {
                  collectableSnakeLbl.text = count + string.Empty;
              }
          }
          public void setSnakeSelectionComp(bool vis) {
              snakeSelectionBtn.gameObject.SetActive(vis);
          }

    // combo text
        public void setIngameText(Vector3 pos, string text) {
          StartCoroutine(_setIngameText(pos, text));
        }

        /// <summary>
        /// Moves the world point 1.5 units along z, projects it through the game camera and anchors
        /// a new text instance there under this HUD. Over 1 second the text fades out and rises 100
        /// local units, then it is destroyed. t is clamped to the duration, so the last frame lands
        /// at exactly +100; at t = 0.5 it is at +50.
        /// </summary>
        IEnumerator _setIngameText(Vector3 pos, string text) {
          float startZ=1.5f;
          pos.z += startZ;

            RectTransform ingameTextTr = Instantiate(GUI2D.Instance.ingameText);
            Text ingameText = ingameTextTr.GetComponentInChildren<Text>();

            ingameTextTr.transform.SetParent(transform, false);
            ingameTextTr.transform.localPosition = new Vector3(0f,0f,0f);

            float moveDist = 100f;
            float duration = 1f;

            Vector3 viewportPoint = Gamelogic.Instance.actGameCamera.GetComponent<Camera>().WorldToViewportPoint(pos);
            ingameTextTr.anchorMin = viewportPoint;
            ingameTextTr.anchorMax = viewportPoint;

            ingameText.text = text;
            ingameText.CrossFadeAlpha(0, duration, false);

            Vector3 actPos = ingameTextTr.transform.localPosition;

            float t = 0f;
            float startY = actPos.y;
            while (t < duration) {
                t += Time.deltaTime;
                if (t > duration) {
                    t = duration;
                }

                float y = Mathf.Lerp(startY, startY+moveDist, (t/duration));
                ingameTextTr.transform.localPosition = new Vector3(actPos.x, y, actPos.z);
                yield return null;
            }
						Destroy(ingameTextTr.gameObject);

            yield return 1;
        }

    // GOAL
            public void setGoal(int goals){
              goalsLbl.text = goals + string.Empty;
            }

    /// <summary>
    /// Shows or hides every tutorial label together.
    /// </summary>
    public void setTutorialTexts(bool enable){
      for(int a=0; a<tutorialLbls.Length; a++){
        tutorialLbls[a].gameObject.SetActive(enable);
      }
    }

}
