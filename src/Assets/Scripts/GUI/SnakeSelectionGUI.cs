/*
 * Drives the snake selection screen. On start it spawns one menu model and one strip marker per
 * snake. After that, the arrow handlers move an index that two things follow: the UI strip, at 50
 * units per snake, and the menu camera, at eMovementX per snake. Navigation stays locked until
 * startup finishes, and while either the strip slide or the camera move is running. Leaving by
 * play, back or gambling first stores the shown snake if it is owned and destroys the spawned
 * models. Buying hooks into the shared purchase popup's delegates and unhooks again on either
 * outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SnakeSelectionGUI : WindowGUI{

  public RectTransform topInfoPanelPos;

  public Text collectedSnakesLbl;
  public Text snakeBadgeLbl;
  public RectTransform snakeSpeechBgr;
  public RectTransform snakeGamblingParent;
  public Text snakeSpeechLbl;
  public Image snakeSelectionImg;
  public Image snakeLockedImg;
  public RectTransform snakeSelectionParent;
  public Text categorySnakeLbl;

  public Button[] buttons;
  public Button[] arrows;

  /// <summary>
  /// One slot per snake listed by GameBalance; destroySnakes clears them so the menu models do not
  /// outlive the screen.
  /// </summary>
  private MenuSnake[] snakes = new MenuSnake[GameBalance.getSnakes().Length];
  private RectTransform[] snakeSelectionEmptyMarks = new RectTransform[GameBalance.getSnakes().Length];
  private SnakeInfo[] snakeInfos;

  /// <summary>
  /// Index into snakeInfos of the snake on show; it stays 0 if the stored selection matches no
  /// snake.
  /// </summary>
  private int lastSelectedSnakeIdx = 0;

  public bool needFadeOut = false;
  // Cam variables

  private bool isCamAnimating = false;
  /// <summary>
  /// Both flags are set by the arrow handlers but cleared in different places: isArrowAnimating
  /// when the strip slide ends, isCamAnimating when moveCamera ends. Both must be false before the
  /// index can move again.
  /// </summary>
  private bool isArrowAnimating = false;
  private const float eCamMoveAnimTime = 0.5f;
  /// <summary>
  /// World spacing of the menu models along x; moveCamera uses the same spacing so the camera lands
  /// on model i.
  /// </summary>
  private const float eMovementX = 10.0f;
  private float camTargetX;


  public RectTransform mapBadge;

  /// <summary>
  /// False until _start has built everything, and set false again while play or back fades out.
  /// </summary>
  private bool inputEnabled = false;

  public Text snakeNameLbl;

	// Use this for initialization
	void Start () {
    StartCoroutine(_start());
	}

  IEnumerator _start()
  {
    // Create all snakes
    snakeInfos = GameBalance.getSnakes();

    // Collected snakes
    collectedSnakesLbl.text = Constants.COLORCODES[0] + User.Instance.Snakes.Count + "</color>/" + snakeInfos.Length;

    int collectableSnakes = GameBalance.getSnakes().Length-User.Instance.Snakes.Count;
    // Integer division gives whole gambles, e.g. 250 coins at a price of 100 yields 2, which is
    // shown on the badge.
    int affordableGambles = User.Instance.Coin/GameBalance.GAMBLING_PRICE;
    
    if (collectableSnakes > 0 && affordableGambles > 0)
    {
      snakeBadgeLbl.text = "" + affordableGambles;
      buttons[0].gameObject.SetActive(true);
    }
    else
    {
      buttons[0].gameObject.SetActive(false);
    }

    for (int i = 0; i < snakeInfos.Length; ++i)
    {
      if ((int)snakeInfos[i].sType == User.Instance.LastSelectedSnake)
      {
        snakeNameLbl.text = snakeInfos[i].name;
        categorySnakeLbl.text = Constants.SNAKE_COLOR_CODES[(int)snakeInfos[i].sCategory] + Localization.Instance.getText(Constants.eLocStrings.SNAKE_COMMON + (int)snakeInfos[i].sCategory) + "</color>";

        lastSelectedSnakeIdx = i;
        // Shifts the strip left by one 50-unit cell per index so the selected marker sits centred,
        // e.g. index 3 moves it by -150.
        snakeSelectionParent.transform.localPosition += new Vector3((-1) * i * 50, 0.0f, 0.0f);
      }
      GameObject pfb = Instantiate(Resources.Load("SnakeSelection/" + snakeInfos[i].sType.ToString() + "_Menu")) as GameObject;
      pfb.transform.parent = Game.Instance.menuWorlds[(int)Game.eMenuWorld.MainMenu];
      // Model i is placed i * eMovementX from the camera offset, matching the target formula in
      // moveCamera.
      pfb.transform.position += new Vector3(i * eMovementX + Game.eMenuCamOffsetX, 0.0f, 0.0f);
      snakes[i] = pfb.GetComponent<MenuSnake>();

      GameObject snakeSelectionCell = GUI2D.Instance.CreateSnakeSelectionEmptyMark(snakeSelectionParent.transform);
      snakeSelectionCell.transform.localPosition = new Vector3(i * 50, 0.0f, 0.0f);
      snakeSelectionEmptyMarks[i] = snakeSelectionCell.GetComponent<RectTransform>();
    }
    yield return null;
    // With first set, changeNextSnake snaps the camera instead of animating it, and picks the
    // entry speech line.
    changeNextSnake(true);
    yield return null;
    GUI2D.Instance.FadeOut(0.75f);

    if (User.Instance.isTutorialCompleted((int)Constants.eTutorial.GOLD_IS_SEXY) &&
      !User.Instance.isTutorialCompleted((int)Constants.eTutorial.CLOSE_SNAKE_SELECTION_AFTER_GOLD_TUTORIAL))
    {
      // When the gold tutorial is done but its follow-up is not, the animator under the gambling
      // parent is switched on.
      Animator a = snakeGamblingParent.GetComponentInChildren<Animator>();
      if (a != null)
      {
        a.enabled = true;
      }
    }

    inputEnabled = true;
  }

  // Update is called once per frame
  void Update()
  {
    if (Input.GetKeyUp(KeyCode.Escape))
    {
      onBack();
    }
  }

  public void onNextSnake()
  {
    if (isArrowAnimating == true || isCamAnimating == true)
    {
      return;
    }
    if (inputEnabled == false)
    {
      return;
    }
    // At the last snake the call returns before the animation flags are set, so nothing gets
    // locked.
    if (lastSelectedSnakeIdx < snakeInfos.Length-1)
    {
      ++lastSelectedSnakeIdx;
    }
    else
    {
      return;
    }
    isArrowAnimating = true;
    isCamAnimating = true;
    GUI2D.playTapSound();
    // The index is already advanced, so changeNextSnake at the end of the slide shows the new
    // snake; -50 slides the strip one cell left.
    StartCoroutine(_animateSnake(-50.0f));
  }

  public void onPrevSnake()
  {
    if (isArrowAnimating == true || isCamAnimating == true)
    {
      return;
    }
    if (inputEnabled == false)
    {
      return;
    }
    if (lastSelectedSnakeIdx > 0)
    {
      --lastSelectedSnakeIdx;
    }
    else
    {
      return;
    }

    isArrowAnimating = true;
    isCamAnimating = true;
    GUI2D.playTapSound();
    StartCoroutine(_animateSnake(50.0f));
  }

  IEnumerator _animateSnake(float offsetX)
  {
    Vector3 sPos = snakeSelectionParent.transform.localPosition;
    float targetX = sPos.x + offsetX;
    float t = 0.0f;
    // Slides the strip by offsetX over 0.25 seconds; t is clamped so the last frame lands exactly
    // on targetX.
    while (t < 0.25f)
    {
      t += Time.deltaTime;
      if (t > 0.25f)
      {
        t = 0.25f;
      }
      float x = Mathf.Lerp(sPos.x, targetX, t/0.25f);
      snakeSelectionParent.transform.localPosition = new Vector3(x, sPos.y, sPos.z);
      yield return null;
    }

    // This starts the camera move, which clears isCamAnimating itself; only the arrow flag is
    // cleared here.
    changeNextSnake();
    isArrowAnimating = false;
  }

  void updateActualSnake()
  {
    int newSnake = (int)snakeInfos[lastSelectedSnakeIdx].sType;
    // A locked snake on show is never stored as the selection, so the user keeps the last owned
    // one.
    if (User.Instance.LastSelectedSnake != newSnake && User.Instance.hasSnake(newSnake))
    {
      User.Instance.LastSelectedSnake = newSnake;
    }
    // Play, back and gambling all pass through here, so the menu models are removed before the
    // state change.
    destroySnakes();
  }

  void changeNextSnake(bool first = false)
  {
    snakeNameLbl.text = snakeInfos[lastSelectedSnakeIdx].name;
    categorySnakeLbl.text = Constants.SNAKE_COLOR_CODES[(int)snakeInfos[lastSelectedSnakeIdx].sCategory] + Localization.Instance.getText(Constants.eLocStrings.SNAKE_COMMON + (int)snakeInfos[lastSelectedSnakeIdx].sCategory) + "</color>";

    StartCoroutine(moveCamera(first));
    if (mapBadge != null)
    {
      mapBadge.gameObject.SetActive(snakeInfos[lastSelectedSnakeIdx].sCategory == eSnakeCategory.Unique);
    }
    // The lock image and buttons[2] show only for locked snakes; buttons[1] shows only for owned
    // ones.
    if (User.Instance.hasSnake((int)snakeInfos[lastSelectedSnakeIdx].sType) == false)
    {
      snakeLockedImg.gameObject.SetActive(true);
      buttons[1].gameObject.SetActive(false);
      buttons[2].gameObject.SetActive(true);
    }
    else
    {
      snakeLockedImg.gameObject.SetActive(false);
      buttons[1].gameObject.SetActive(true);
      buttons[2].gameObject.SetActive(false);
    }

    if (first == true)
    {
      // Random.Range(0, 100) returns 0 to 99, so 49 of 100 rolls show a hint on entry. The rest
      // show a stat line, or the snake's own line when getStatAsString returns null.
      if (Random.Range(0, 100) > 50)
      {
        snakeSpeechLbl.text = Localization.Instance.getText(Constants.getHintString());
      }
      else
      {
        string stat = User.Instance.getStatAsString();
        if (stat == null)
        {
          snakeSpeechLbl.text = Localization.Instance.getText(Constants.getSnakeString(snakeInfos[lastSelectedSnakeIdx].sType));
        }
        else
        {
          snakeSpeechLbl.text = stat;
        }
      }
    }
    else
    {
      snakeSpeechLbl.text = Localization.Instance.getText(Constants.getSnakeString(snakeInfos[lastSelectedSnakeIdx].sType));
    }
    // Each arrow hides at its end of the list, e.g. arrows[0] at index 0.
    arrows[0].gameObject.SetActive(lastSelectedSnakeIdx != 0);
    arrows[1].gameObject.SetActive(lastSelectedSnakeIdx != snakeInfos.Length-1);
  }

  public void onPlay()
  {
    if (inputEnabled == false)
    {
      return;
    }
    // Turning input off blocks a second tap during the 0.75 second fade, whose length matches the
    // wait in _onPlay.
    inputEnabled = false;
    GUI2D.playTapSound();
    updateActualSnake();
    GUI2D.Instance.CreateFadeGUI(true, 0.75f);
    StartCoroutine(_onPlay());
  }

  IEnumerator _onPlay()
  {
    yield return new WaitForSeconds(0.75f);
    Game.Instance.changeState(eGameState.SnakeSelection, eGameState.Ingame);
    User.Instance.saveData();
  }

  public void onBack()
  {
    if (inputEnabled == false)
    {
      return;
    }
    inputEnabled = false;
    GUI2D.playTapSound();
    updateActualSnake();
    GUI2D.Instance.CreateFadeGUI(true, 0.75f);
    StartCoroutine(_onBack());
  }

  IEnumerator _onBack()
  {
    yield return new WaitForSeconds(0.75f);
    Game.Instance.changeState(eGameState.SnakeSelection, eGameState.MainMenu);
    User.Instance.saveData();
  }

  public void onGambleSnake()
  {
    if (inputEnabled == false)
    {
      return;
    }
    GUI2D.playTapSound();
    updateActualSnake();
    // Unlike play and back, the switch to gambling has no fade and leaves inputEnabled set.
    Game.Instance.changeState(eGameState.SnakeSelection, eGameState.SnakeGambling);
    User.Instance.saveData();
  }

  void destroySnakes()
  { 
    for (int i = 0; i < snakes.Length; ++i)
    {
      if (snakes[i] != null)
      {
        Destroy(snakes[i].gameObject);
      }
      // Slots are nulled after destruction, so a second call skips them.
      snakes[i] = null;
    }
  }

  public void onBuy()
  {
    if (inputEnabled == false)
    {
      return;
    }
    GUI2D.playTapSound();
    string bodyTxt = string.Format(Localization.Instance.getText(Constants.eLocStrings.SNAKE_IAP_DESC), Constants.COLORCODES[0] + snakeInfos[lastSelectedSnakeIdx].name + "</color>");
    GUI2D.Instance.CreateSnakePurchaseGUI(bodyTxt, Constants.getSnakeIAP((int)snakeInfos[lastSelectedSnakeIdx].sType));
    // This subscription is balanced by onSnakeBoughtFailed, which both outcomes call to
    // unsubscribe.
    GUI2D.Instance.SnakePurchaseGUI.acceptDelegate += new SnakePurchaseGUI.AcceptDelegate(onSnakeBought);
    GUI2D.Instance.SnakePurchaseGUI.cancelDelegate += new SnakePurchaseGUI.CancelDelegate(onSnakeBoughtFailed);
  }

  public void onSnakeBought()
  {
    // Unsubscribes first. Removing with a newly built delegate still matches, because C# delegate
    // equality compares target and method.
    onSnakeBoughtFailed();
    User.Instance.addSnake((int)snakeInfos[lastSelectedSnakeIdx].sType);
    snakeLockedImg.gameObject.SetActive(false);
    buttons[1].gameObject.SetActive(true);
    buttons[2].gameObject.SetActive(false);

    // Recomputed because owning one more snake lowers the collectable count and may hide the
    // gamble button.
    int collectableSnakes = GameBalance.getSnakes().Length-User.Instance.Snakes.Count;
    int affordableGambles = User.Instance.Coin/GameBalance.GAMBLING_PRICE;
    if (collectableSnakes > 0 && affordableGambles > 0)
    {
      snakeBadgeLbl.text = "" + affordableGambles;
      buttons[0].gameObject.SetActive(true);
    }
    else
    {
      buttons[0].gameObject.SetActive(false);
    }

    collectedSnakesLbl.text = Constants.COLORCODES[0] + User.Instance.Snakes.Count + "</color> / " + snakeInfos.Length;
    User.Instance.saveData();
  }

  public void onSnakeBoughtFailed()
  {
    GUI2D.Instance.SnakePurchaseGUI.acceptDelegate -= new SnakePurchaseGUI.AcceptDelegate(onSnakeBought);
    GUI2D.Instance.SnakePurchaseGUI.cancelDelegate -= new SnakePurchaseGUI.CancelDelegate(onSnakeBoughtFailed);
  }

  IEnumerator moveCamera(bool isFirst)
  {
    float t = 0.0f;
    Vector3 sPos = Game.Instance.menuCamera.transform.position;
    // The target is the model's x plus 2, e.g. index 3 gives 30 + eMenuCamOffsetX + 2.
    camTargetX = lastSelectedSnakeIdx * eMovementX + Game.eMenuCamOffsetX + 2.0f;
    if (isFirst == true)
    {
      Game.Instance.menuCamera.transform.position = new Vector3(camTargetX, sPos.y, sPos.z);
    }
    else
    {
      while (t < eCamMoveAnimTime)
      {
        float step = Time.deltaTime;
        // t advances five times faster than real time, so the 0.5 second span takes about 0.1
        // seconds; at 60 frames per second that is about six steps of 0.083.
        t += step * 5.0f;
        if (t > eCamMoveAnimTime)
        {
          t = eCamMoveAnimTime;
        }
        float x = Mathf.Lerp(sPos.x, camTargetX, t/eCamMoveAnimTime);
        Game.Instance.menuCamera.transform.position = new Vector3(x, sPos.y, sPos.z);
        yield return new WaitForSeconds(step);
      }
    }

    // Reached on both the snap path and the animated path, which unlocks navigation.
    isCamAnimating = false;
  }
}
