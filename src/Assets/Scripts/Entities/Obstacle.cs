/*
 * An obstacle road object whose resource name comes from its obstacle type and theme.
 * activatedBySwitcher hides its whole GameObject. A soccer goal is marked as a tutorial object
 * until the SOCCER tutorial is done, and a breakable wall runs its MaterialAnimator only while
 * activated.
 */
using UnityEngine;


public class Obstacle : RoadObject
{
    public eObstacleType type = eObstacleType.Unknown;
    public eRoadTheme theme;
    public Particle obsParticle;

    public override string getObjectTypeString() {
        return Util.getObstacleResourceName(type, theme);
    }

    /// <summary>
    /// Gate overrides this to slide open instead of hiding.
    /// </summary>
    public override void activatedBySwitcher() {
        this.gameObject.SetActive(false);
    }

    protected override void awaken() {
        if (objectType == eRoadObjectType.SoccerGoal && !User.Instance.isTutorialCompleted((int)Constants.eTutorial.SOCCER)) {
            setTutorialObject(true);
        }
    }

    public override void activate()
    {
        base.activate();

        if (objectType == eRoadObjectType._breakable_wall) {
            MaterialAnimator ma = this.GetComponent<MaterialAnimator>();
            if (ma != null) { ma.enabled = true; }
        }
    }

    public override void deactivate()
    {
        base.deactivate();

        if (objectType == eRoadObjectType._breakable_wall) {
            MaterialAnimator ma = this.GetComponent<MaterialAnimator>();
            if (ma != null) { ma.enabled = false; }
        }
    }
}
