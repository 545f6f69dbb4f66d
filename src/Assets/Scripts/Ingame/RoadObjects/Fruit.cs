/*
 * Handles the snake head touching a pickup. Eggs grant a power-up, coins start a pickup animation,
 * and any other object feeds the snake; score, pickup count, stats and achievements are updated
 * along the way. Every case except coins destroys the object right after.
 */
using UnityEngine;

public class Fruit : RoadObject
{
  public Fruit()
  {
  }

	protected virtual void onTriggerEnter(Collider other)
  {
    // Only the snake head layer reacts; contacts from other layers are ignored.
    switch (other.gameObject.layer)
    {
    case (int)Constants.eLayers.SnakeHead:
      RoadObject gObj = base.gameObject.GetComponent<RoadObject>();
      // gObj is the first RoadObject on this game object, and its objectType selects the branch.
      if (gObj.isEgg() == true)
      {
        switch (gObj.objectType)
        {
        case eRoadObjectType.EggInvincible:
          Gamelogic.GM().activatePowerup(ePowerup.Invulnerablity);
          break;
        case eRoadObjectType.EggTimer:
          Gamelogic.GM().activatePowerup(ePowerup.SlowMotion);
          break;
        case eRoadObjectType.EggLife:
          Gamelogic.GM().activatePowerup(ePowerup.ExtraLife);
          break;
        }

        // Score and pickup count are added for every egg, including egg types without a power-up
        // case.
        Gamelogic.GM().addScore(GameBalance.getGameObjectScoreVal(gObj.objectType));
        Gamelogic.GM().incPickups();
        User.Instance.addStat((int)Constants.eUserStats.PowerupTaken, 1);
      }
      else if (gObj.objectType == eRoadObjectType.SoccerBall)
      {
        // Nothing to do at the moment
      }
      else if (gObj.objectType == eRoadObjectType.Coin)
      {
        Gamelogic.GM().coinPickedUp();
        Gamelogic.GM().addScore(GameBalance.getGameObjectScoreVal(gObj.objectType));

        // The coin stays alive. If a child animator exists, it plays, the BasicAnimator is
        // switched off and the box collider disabled so the coin cannot trigger again;
        // coinPickedUp destroys it when called.
        Animator anim = GetComponentInChildren<Animator>();
        if (anim != null)
        {
          anim.enabled = true;

          BasicAnimator basicAnim = GetComponentInChildren<BasicAnimator>();
          if (basicAnim != null)
          {
            basicAnim.enabled = false;
          }

          BoxCollider col = GetComponent<BoxCollider>();
          if (col != null)
          {
            col.enabled = false;
          }
        }
        return;
      }
      else
      {
        Gamelogic.GM().playParticleEffect(Constants.eParticelType.FruitEat, transform, objectType);
        Gamelogic.GM().feedTheSnake();
        Gamelogic.GM().incPickups();

        Gamelogic.GM().addScore(GameBalance.getGameObjectScoreVal(gObj.objectType));
        User.Instance.addStat((int)Constants.eUserStats.FruitEaten, 1);
        GameServicesManager.Instance.increaseAchievement("ACHIEVEMENT_ID_PLACEHOLDER_1", 1);
        GameServicesManager.Instance.increaseAchievement("ACHIEVEMENT_ID_PLACEHOLDER_2", 1);
        GameServicesManager.Instance.increaseAchievement("ACHIEVEMENT_ID_PLACEHOLDER_3", 1);
      }

      // Reached by eggs, soccer balls and other pickups; coins return before this point.
      destroyObject(false);
      break;
    }
	}

  /// <summary>
  /// Unity calls this message; forwarding it to the virtual method lets subclasses override the
  /// handling.
  /// </summary>
  void OnTriggerEnter(Collider other)
  {
     onTriggerEnter(other);
  }

  public void coinPickedUp()
  {
    destroyObject(false);
  }
}
