/*
 * Soccer game mode. The boost action kicks the held ball toward the goal, and the snake never
 * grows from food. Each goal adds score, coins and a goal count, which createResults reports.
 */
using System.Collections.Generic;
using UnityEngine;

public class GMSoccer : GameMode
{
  public GMSoccer():base()
  {
  }

  protected override void startBoost()
  {
    // Without a held ball the boost does nothing; after a kick the reference is dropped and the
    // kick button hidden.
    if (soccerBall == null)
    {
      return;
    }

    playBoostSFX();
    soccerBall.moveDir = new Vector3(moveDir[0], 0.0f, moveDir[1]);
    soccerBall.kickToGoal(snake[0].transform);
    soccerBall = null;
    lastPressed = 0;
    GUI2D.Hud.setKickButton(false);
  }

  protected override bool updateNormalSnakeMode()
  {
    bool moving = base.updateNormalSnakeMode();
    // The held ball only rolls on frames where the base update reports the snake as moving.
    if (moving && soccerBall != null)
    {
      soccerBall.rotateBall();
    }
    return moving;
  }

  protected override bool canFeedTheSnake()
  {
    return false;
  }

  public override void goalScored(Vector3 goalPos)
  {
    SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_GoalOvation);

    ++goalsScored;
    GUI2D.Hud.setGoal(goalsScored);
    GUI2D.Hud.updateSnakeGoodMeter("GOAL!!! +" + GameBalance.GOAL_SCORE);
    addScore(GameBalance.GOAL_SCORE, false);

    GUI2D.Hud.setIngameText(goalPos, "+" + GameBalance.GOAL_COIN_VAL + "@");
    
    // The first goal completes the soccer tutorial and clears the tutorial marking on every soccer
    // goal on the road.
    if (User.Instance.isTutorialCompleted((int)Constants.eTutorial.SOCCER) == false)
    {
      User.Instance.completeTutorial((int)Constants.eTutorial.SOCCER);
      List<RoadObject> goals = RoadGenerator.Instance.getRoadObjects(eRoadObjectType.SoccerGoal);
      for (int i = 0; i < goals.Count; ++i)
      {
        goals[i].setTutorialObject(false);
      }
    }
    User.Instance.addCoin(GameBalance.GOAL_COIN_VAL);
    User.Instance.saveData();
  }

  protected override void createResults()
  {
    base.createResults();
    // Slot 1 of the result values carries the goal count.
    rData.scoreVals[1] = goalsScored;
  }
}
