/*
 * Runs one scripted event when a road trigger is entered: onEnter may first switch off a box
 * collider, then, chosen by eventParam, shows a tutorial popup or toggles direct movement. The
 * tutorial cases form a chain in which each popup marks the previous step completed and saves.
 * FRUIT is marked by the wall case, ENEMY by the trap case, COMMON by the powerup case and
 * POWERUPS by DirectControlOff. Whenever a popup is shown, the game mode is paused and arrow
 * prefabs from Storage.Instance.tutorialArrows are attached to matching objects of the RoadPattern
 * on the trigger's parent; without that component no arrows appear.
 */
using UnityEngine;

public class EventTrigger : MonoBehaviour
{
    public Constants.eEventTrigger eventParam;
    /// <summary>
    /// When true, onEnter disables the first BoxCollider on this object or its children before any
    /// event logic, so this happens even if the tutorial step is already done.
    /// </summary>
    public bool isOneShot = true;

    public void onEnter() {
        BoxCollider bc = this.GetComponentInChildren<BoxCollider>();

        if (bc && isOneShot) {
            bc.enabled = false;
        }

        switch (eventParam) {
            #region TUTORIAL
                // Only checks FRUIT and completes nothing, since FRUIT is marked done later by the
                // TutorialWall case; fruits, frogs and coins get arrow prefab 1.
                case Constants.eEventTrigger.TutorialFruit: {
                        if (!User.Instance.isTutorialCompleted((int)Constants.eTutorial.FRUIT)) {
                            Gamelogic.GM().pause();
                            GUI2D.Instance.CreateTutorialPopup((int)Constants.eTutorial.FRUIT, 0f);

                            RoadPattern rp = this.transform.parent.GetComponent<RoadPattern>();
                            if (rp != null) {
                                int c = rp.roadObjects.Count;
                                for (int i = 0; i < c; ++i) {
                                    if (RoadObject.isFruit(rp.roadObjects[i].objectType) || 
                                        rp.roadObjects[i].isFrog() ||
                                        rp.roadObjects[i].objectType == eRoadObjectType.Coin) {
                                        GameObject g = (GameObject)Instantiate(Storage.Instance.tutorialArrows[1]);
                                        // Parenting first and then copying the world position pins
                                        // the arrow onto the object so it moves with it.
                                        g.transform.parent = rp.roadObjects[i].transform;
                                        g.transform.position = rp.roadObjects[i].transform.position;
                                    }
                                }
                            }
                        }
                    } break;

                case Constants.eEventTrigger.TutorialWall:
                case Constants.eEventTrigger.TutorialTrap: {

                        // Set only when a popup was shown, so already finished steps add no
                        // arrows.
                        bool arrow = false;
                        if (eventParam == Constants.eEventTrigger.TutorialTrap) {
                            // Runs on every trap trigger, even when the COMMON popup is skipped.
                            GUI2D.Hud.updateDashBtnAnim(false);

                            if (!User.Instance.isTutorialCompleted((int)Constants.eTutorial.COMMON)) {
                                User.Instance.completeTutorial((int)Constants.eTutorial.ENEMY);
                                User.Instance.saveData();
                                Gamelogic.GM().pause();
                                GUI2D.Instance.CreateTutorialPopup((int)Constants.eTutorial.COMMON, 0f);
                                arrow = true;
                            }
                        }
                        else {
                            if (!User.Instance.isTutorialCompleted((int)Constants.eTutorial.ENEMY)) {
                                User.Instance.completeTutorial((int)Constants.eTutorial.FRUIT);
                                User.Instance.saveData();
                                Gamelogic.GM().pause();
                                GUI2D.Instance.CreateTutorialPopup((int)Constants.eTutorial.ENEMY, 0f);
                                arrow = true;
                                // Unlike the trap case, the dash animation is switched on only
                                // when the ENEMY popup is actually shown.
                                GUI2D.Hud.updateDashBtnAnim(true);
                            }
                        }

                        RoadPattern rp = this.transform.parent.GetComponent<RoadPattern>();
                        if (rp != null && arrow) {
                            int c = rp.roadObjects.Count;
                            for (int i = 0; i < c; ++i) {
                                // Gate switches get arrow 1, while spike traps, breakable objects
                                // and gates get arrow 0, both through attachObject.
                                if (rp.roadObjects[i].objectType == eRoadObjectType.GateSwitch) {
                                    GameObject g = (GameObject)Instantiate(Storage.Instance.tutorialArrows[1]);
                                    if (rp.roadObjects[i].transform) { rp.roadObjects[i].attachObject(g); }
                                }
                                else if (rp.roadObjects[i].objectType == eRoadObjectType.SpikeTrap || 
                                    rp.roadObjects[i].isBreakAble ||
                                    rp.roadObjects[i].isGate()) {
                                        GameObject g = (GameObject)Instantiate(Storage.Instance.tutorialArrows[0]);
                                        if (rp.roadObjects[i].transform) { rp.roadObjects[i].attachObject(g); }
                                }
                            }
                        }
                    } break;

                // Marks COMMON done, shows POWERUPS and points arrow 2 at each EggInvincible
                // object.
                case Constants.eEventTrigger.TutorialPowerup: {
                        if (!User.Instance.isTutorialCompleted((int)Constants.eTutorial.POWERUPS)) {
                            User.Instance.completeTutorial((int)Constants.eTutorial.COMMON);
                            User.Instance.saveData();
                            Gamelogic.GM().pause();
                            GUI2D.Instance.CreateTutorialPopup((int)Constants.eTutorial.POWERUPS, 0f);
                            RoadPattern rp = this.transform.parent.GetComponent<RoadPattern>();
                            if (rp != null) {
                                int c = rp.roadObjects.Count;
                                for (int i = 0; i < c; ++i) {
                                    if (rp.roadObjects[i].objectType == eRoadObjectType.EggInvincible) {
                                        GameObject g = (GameObject)Instantiate(Storage.Instance.tutorialArrows[2]);
                                        g.transform.parent = rp.roadObjects[i].transform;
                                        g.transform.position = rp.roadObjects[i].transform.position;
                                    }
                                }
                            }
                        }
                    } break;

                case Constants.eEventTrigger.DirectControlOn: {
                        Gamelogic.GM().directMovementOn();
                    } break;

                // Closes the tutorial chain without a popup or pause by marking POWERUPS completed
                // and saving.
                case Constants.eEventTrigger.DirectControlOff: {
                        Gamelogic.GM().directMovementOff();
                        User.Instance.completeTutorial((int)Constants.eTutorial.POWERUPS);
                        User.Instance.saveData();
                    } break;
                #endregion
        }
    }
}
