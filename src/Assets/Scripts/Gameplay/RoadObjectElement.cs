/*
 * Marks one placement inside a road pattern and chooses the resource to spawn there. Each element
 * takes a unique ID from a static counter in Awake, and RoadPattern copies that ID onto the
 * spawned RoadObject to resolve linkedObjects. getRoadObjResource checks type ranges in a fixed
 * order. For spawner types it rolls random chances against GameBalance values and the user's state
 * before picking a resource.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoadObjectElement : MonoBehaviour
{
	/// <summary>
	/// RoadPattern spawns the element when a 0–99 roll is at most this value, so 100 always spawns
	/// and 0 still spawns on a roll of 0.
	/// </summary>
	public int				SpawnChance				= 100;
	public eRoadObjectType	objectType;
	[HideInInspector]
	public bool				isPowerup				= false;
	[HideInInspector]
	public int				ID;
    /// <summary>
    /// Elements controlled by a switcher placed here; RoadPattern matches them to spawned objects
    /// by ID and casts the spawned object of any element with links to Switcher.
    /// </summary>
    public List<RoadObjectElement> linkedObjects = new List<RoadObjectElement>();

    static int				_ID					= 0;

    /// <summary>
    /// reset this roadobject's ID counter
    /// </summary>
    public static void resetID()
    {
        // Elements that wake after this call get IDs starting again from zero; links resolve to
        // the first object with a matching ID, so IDs within one pattern build need to stay
        // distinct.
        _ID = 0;
    }

    void Awake()
    {
        ID = _ID++;
	}

    public UnityEngine.Object getRoadObjResource()
    {
        // Read up front because both frog branches pick the frog for the current theme.
        eRoadTheme ct = (eRoadTheme)User.Instance.getRoadTheme();

        // The range checks run in this order, so a type that matches an earlier test never reaches
        // the switch below.
        if (RoadObject.isDynamicObstacle(objectType))		// dynamic obstacle
        {
            // A dynamic obstacle slot is filled with a concrete obstacle that GameBalance picks at
            // random.
            eObstacleType ot = GameBalance.getRandomObstacle(objectType);
            return Storage.Instance.getDynamicRoadObject(ot);
        }
        else if (RoadObject.isStaticObstacle(objectType) || RoadObject.isDeathFloor(objectType))	// static obstacle
        {
            return Storage.Instance.getStaticRoadObject(objectType);
        } else if(RoadObject.isFruit(objectType))
        {
            return Storage.Instance.getFixGameObject(objectType);
        }
        else if (RoadObject.isFrog(objectType))
        {
            return Storage.Instance.getStaticRoadObject(RoadObject.getFrogType(ct));
        }
        else
        {
            UnityEngine.Object go = null;
            switch (objectType)
            {
                case eRoadObjectType.FruitSpawner:
                    // All four tests must pass. Random.Range(0, 100) yields 0–99, so a
                    // BUTTERFLY_CHANCE of 10 passes on 10 of 100 rolls, and the null check on
                    // Gamelogic.GM() comes before its flag is read.
                    bool canSpawnButterFly = UnityEngine.Random.Range(0, 100) < GameBalance.BUTTERFLY_CHANCE && User.Instance.canSeeButterFly() && Gamelogic.GM() != null && Gamelogic.GM().CanGenerateButterFly;
                    if (canSpawnButterFly)
                    {
                        go = Storage.Instance.getFixGameObject(eRoadObjectType.ButterFly);
                        User.Instance.resetLastButterFlyTimer();
                        if (Gamelogic.GM() != null)
                        {
                            Gamelogic.GM().butterFlyGenerated();
                        }
                    }
                    else
                    {
                        // This test uses <= where the butterfly test uses <, so a chance of N
                        // passes on N+1 of 100 rolls.
                        bool spawnFrog = UnityEngine.Random.Range(0, 100) <= GameBalance.MOVING_FRUIT_CHANCE;
                        if (spawnFrog)
                        {
                            go = Storage.Instance.getStaticRoadObject(RoadObject.getFrogType(ct));
                        }
                        else
                        {
                            // Range(0, 3) yields 0, 1 or 2, so this picks Fruit_Orange or one of
                            // the two enum values after it; those three must stay adjacent in the
                            // enum.
                            go = Storage.Instance.getFixGameObject((eRoadObjectType)((int)eRoadObjectType.Fruit_Orange + UnityEngine.Random.Range(0, 3)));
                        }
                    }
                    break;

                case eRoadObjectType.CoinSpawner:
                    go = Storage.Instance.getFixGameObject(eRoadObjectType.Coin);
                    break;

                case eRoadObjectType.EggInvincible:
                    go = Storage.Instance.getFixGameObject(eRoadObjectType.EggInvincible);
                    break;

                case eRoadObjectType.PowerupSpawner:
                    // The egg types must follow EggMagnet in the same order as the powerup
                    // indices, so index 2 yields EggMagnet + 2. A result of -1 falls back to a
                    // random fruit.
                    int powerup = (int)GameMode.getNextPowerup(User.Instance.getGameMode());
                    if (powerup != -1)
                    {
                        go = Storage.Instance.getFixGameObject((eRoadObjectType)((int)eRoadObjectType.EggMagnet + powerup));
                    }
                    else // if no powerup found -> just spawn an random fruit
                    {
                        go = Storage.Instance.getFixGameObject((eRoadObjectType)((int)eRoadObjectType.Fruit_Orange + UnityEngine.Random.Range(0, 3)));
                    }
                    break;

                case eRoadObjectType.Gate:
                case eRoadObjectType.GateSwitch:
                case eRoadObjectType.SoccerBall:
                case eRoadObjectType.SoccerGoal:
                case eRoadObjectType.SpikeTrap:
                    go = Storage.Instance.getFixGameObject(objectType);
                    break;

                default:
                    // Any other type is loaded by resource path; Resources.Load returns null when
                    // nothing exists at that path.
                    go = Resources.Load(Util.getRoadObjectResourceName(objectType));
                    break;
            }
            return go;
        }
    }
}
