/*
 * Shows one tutorial panel chosen by index and closes it on OK. OK is ignored while a countdown
 * set by setOkTimer is still running. In-game tutorials resume gameplay, while others are recorded
 * as completed and saved; an optional callback fires afterwards.
 */
using UnityEngine;

public class TutorialPopup : Popup
{
  // Update is called once per frame
  void Update()
  {
    if (okTimer > 0.0f)
    {
      okTimer -= Time.deltaTime;
    }
  }

  public delegate void OnTutorialFinished();

  public RectTransform[] tutorialComponents;
  public OnTutorialFinished onTutorialFinished;
  private float okTimer = 0.0f;

  public void setOkTimer(float t)
  {
    okTimer = t;
  }

  public override void onClosePopup()
  {
  }

  private int _tutIdx;
  public void setTutorialComponent(int tutIdx)
  {
    _tutIdx = tutIdx;
    // Indices map to panels with gaps: from FRUIT_CHAIN on, the panel is index minus 3; from ENEMY
    // on, index minus 2 when it fits the array; below ENEMY, the index itself.
    if (_tutIdx >= (int)Constants.eTutorial.FRUIT_CHAIN)
    {
      tutorialComponents[_tutIdx - 3].gameObject.SetActive(true);
    }
    else if (_tutIdx >= (int)Constants.eTutorial.ENEMY && _tutIdx - 2 < tutorialComponents.Length)
    {
      tutorialComponents[_tutIdx - 2].gameObject.SetActive(true);
    }
    else if (tutIdx >= 0 && tutIdx < (int)Constants.eTutorial.ENEMY)
    {
      tutorialComponents[tutIdx].gameObject.SetActive(true);
    }
  }

  void tutorialFinished()
  {
    if (onTutorialFinished != null)
    {
      onTutorialFinished();
    }
  }

  public void onOk()
  {
    if (okTimer > 0.0f)
    {
      return;
    }
    // The listed tutorials resume gameplay and are not stored as completed; any other index is
    // completed and saved.
    switch (_tutIdx)
    {
    case (int)Constants.eTutorial.FRUIT:
    case (int)Constants.eTutorial.ENEMY:
    case (int)Constants.eTutorial.POWERUPS:
    case (int)Constants.eTutorial.COMMON:
    case (int)Constants.eTutorial.MULTIPLIERS:
      Gamelogic.GM().resume();
      if (_tutIdx == (int)Constants.eTutorial.COMMON)
      {
        GUI2D.Hud.setTutorialTexts(false);
      }
      break;
    default :
      User.Instance.completeTutorial(_tutIdx);
      User.Instance.saveData();
      break;
    }
    // The callback runs before the popup is closed.
    tutorialFinished();
    GUI2D.Instance.CloseTutorialPopup();
  }
}
