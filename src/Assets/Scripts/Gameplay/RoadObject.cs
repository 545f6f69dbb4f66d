/*
 * Describes one spawned object on the road and classifies object types by enum ranges. Static
 * helpers answer type questions (obstacle, death floor, egg, fruit, frog, breakable) and give
 * footprint sizes. Awake runs the subclass awaken hook and then fills objectCellSize with the same
 * table getObjectSize uses, and RoadPattern reads that size to mark occupied grid cells. Each
 * instance carries the ID and pattern that RoadPattern copies in, tracks a deactivated flag and
 * one attached child, and on destroyObject either goes back to the RoadGenerator pool or is
 * destroyed.
 */
using UnityEngine;

public class RoadObject : MonoBehaviour
{
	public eRoadObjectType objectType;
    public GameObject tutorialObject;

	[HideInInspector]
    public int[] objectCellSize = new int[] { 1, 1 };

	[HideInInspector]
	public int ID;

    [HideInInspector]
    public RoadPattern patternParent;
    public bool needSpawnChilds = false;
    public bool isBreakAble = false;
    [HideInInspector]
    public bool isPowerup = false;

    /// <summary>
    /// Holds a single object: attaching another overwrites the reference, and deactivate destroys
    /// only the latest one.
    /// </summary>
    GameObject		attachedObj;
    bool			deactivated				= false;

    public bool IsDeactivated
    {
        get { return deactivated; }
    }

    /// <summary>
    /// The Start/End marker values are excluded, so only values strictly between them count; the
    /// static obstacle and death floor tests below work the same way.
    /// </summary>
    public static bool isDynamicObstacle(eRoadObjectType rot)
    {
		return rot > eRoadObjectType.StartDynamicObstacle && rot < eRoadObjectType.EndDynamicObstacle;
    }

    public static bool isStaticObstacle(eRoadObjectType rot)
    {
        return rot > eRoadObjectType.StartStaticObstacle && rot < eRoadObjectType.EndStaticObstacle;
    }

    public static bool isDeathFloor(eRoadObjectType rot)
    {
        return rot > eRoadObjectType.StartDeathFloor && rot < eRoadObjectType.EndDeathFloor;
    }

    /// <summary>
    /// Unlike the marker ranges above, both named ends are included here, and likewise in isFruit.
    /// </summary>
    public static bool isEgg(eRoadObjectType rot)
    {
        return rot >= eRoadObjectType.EggInvincible && rot <= eRoadObjectType.EggTail;
    }

    public static bool isBreakable(eRoadObjectType rt)
    {
        // Includes _breakable_wall itself and stops before the _breakable___end marker.
        return rt >= eRoadObjectType._breakable_wall && rt < eRoadObjectType._breakable___end;
    }

    public static bool isFruit(eRoadObjectType rot)
    {
        return rot >= eRoadObjectType.Fruit_Orange && rot <= eRoadObjectType.Fruit_Pear;
    }

    /// <summary>
    /// Six frog types, one for each theme case in getFrogType; isFrog scans this list.
    /// </summary>
    readonly static eRoadObjectType[] frogs =
    {
        eRoadObjectType.FrogAsia,
        eRoadObjectType.FrogBallRoom,
        eRoadObjectType.FrogBattleGround,
        eRoadObjectType.FrogDesert,
        eRoadObjectType.FrogGreen,
        eRoadObjectType.FrogStadium
    };

    /// <summary>
    /// Any theme without a case falls back to FrogGreen, the same result as Forest.
    /// </summary>
    public static eRoadObjectType getFrogType(eRoadTheme rt)
    {
        switch (rt)
        {
            case eRoadTheme.Forest: return eRoadObjectType.FrogGreen;
            case eRoadTheme.Desert: return eRoadObjectType.FrogDesert;
            case eRoadTheme.Asia: return eRoadObjectType.FrogAsia;
            case eRoadTheme.Unknown: return eRoadObjectType.FrogBattleGround;
            case eRoadTheme.BallRoom: return eRoadObjectType.FrogBallRoom;
            case eRoadTheme.Stadium: return eRoadObjectType.FrogStadium;
            default: return eRoadObjectType.FrogGreen;
        }
    }

    public static bool isFrog(eRoadObjectType rt)
    {
        for (int i = 0; i < frogs.Length; i++)
        {
            if (frogs[i] == rt)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns a new array on each call, so callers may change it freely; for example SoccerGoal
    /// gives {2, 4} and a type with no case gives {1, 1}.
    /// </summary>
    public static int[] getObjectSize(eRoadObjectType rt)
    {
        int[] objectCellSize = new int[] { 1, 1 };
        switch (rt)
        {
            case eRoadObjectType.DObstacle_2x1:
                objectCellSize[1] = 2;
                objectCellSize[0] = 1;
                break;

            case eRoadObjectType.DObstacle_2x2:
                objectCellSize[1] = 2;
                objectCellSize[0] = 2;
                break;

            case eRoadObjectType.DObstacle_3x1:
                objectCellSize[1] = 3;
                objectCellSize[0] = 1;
                break;

            case eRoadObjectType.DObstacle_3x2:
                objectCellSize[1] = 3;
                objectCellSize[0] = 2;
                break;

            case eRoadObjectType.DObstacle_3x3:
                objectCellSize[1] = 3;
                objectCellSize[0] = 3;
                break;

            case eRoadObjectType.DObstacle_4x4:
                objectCellSize[1] = 4;
                objectCellSize[0] = 4;
                break;

            case eRoadObjectType.DObstacle_5x2:
                objectCellSize[1] = 5;
                objectCellSize[0] = 2;
                break;

            case eRoadObjectType._2x1_fence:
                objectCellSize[1] = 2;
                objectCellSize[0] = 1;
                break;

            case eRoadObjectType._3x1_fence:
                objectCellSize[1] = 3;
                objectCellSize[0] = 1;
                break;

            case eRoadObjectType.SoccerGoal:
                objectCellSize[1] = 4;
                objectCellSize[0] = 2;
                break;
        }
        return objectCellSize;
	}
	
    void Awake () 
	{
		// The subclass hook runs before the size table; Switcher uses it to create its
		// connectedObject list.
		awaken ();

		// Writes into the existing field array with the same values getObjectSize returns, so a
		// type added to one switch needs adding to the other as well.
		switch (objectType)
		{
		    case eRoadObjectType.DObstacle_2x1:
                objectCellSize[1] = 2;
                objectCellSize[0] = 1;
                break;

		    case eRoadObjectType.DObstacle_2x2:
                objectCellSize[1] = 2;
                objectCellSize[0] = 2;
                break;

		    case eRoadObjectType.DObstacle_3x1:
                objectCellSize[1] = 3;
                objectCellSize[0] = 1;
                break;

		    case eRoadObjectType.DObstacle_3x2:
                objectCellSize[1] = 3;
                objectCellSize[0] = 2;
                break;

		    case eRoadObjectType.DObstacle_3x3:
                objectCellSize[1] = 3;
                objectCellSize[0] = 3;
                break;

		    case eRoadObjectType.DObstacle_4x4:
                objectCellSize[1] = 4;
                objectCellSize[0] = 4;
                break;

		    case eRoadObjectType.DObstacle_5x2:
                objectCellSize[1] = 5;
                objectCellSize[0] = 2;
                break;

		    case eRoadObjectType._2x1_fence:
                objectCellSize[1] = 2;
                objectCellSize[0] = 1;
                break;

		    case eRoadObjectType._3x1_fence:
                objectCellSize[1] = 3;
                objectCellSize[0] = 1;
                break;

		    case eRoadObjectType.SoccerGoal:
                objectCellSize[1] = 4;
                objectCellSize[0] = 2;
                break;
		}
    }

	protected virtual void awaken()
	{
	}

	public virtual string getObjectTypeString()
	{
		return Util.getRoadObjectResourceName (objectType);
	}

	void Start () 
	{
	}

	/// <summary>
	/// Only clears the flag here; subclasses override this to do more.
	/// </summary>
	public virtual void activate()
	{
		deactivated = false;
	}

	public virtual void deactivate()
	{
		deactivated = true;	

		// The attached child is destroyed and the reference cleared, so a later deactivate has
		// nothing left to remove.
		if(attachedObj != null)
		{
			Destroy(attachedObj);
			attachedObj		= null;
		}
	}


	public void setTutorialObject(bool vis)
	{
		if(tutorialObject != null)
		{
			tutorialObject.SetActive(vis);
		}
	}

	public void attachObject(GameObject go)
	{
		attachedObj						= go;
		// Parenting makes the attached object follow this one, and its position is snapped to this
		// object's origin.
		go.transform.parent				= transform;
		go.transform.position			= transform.position;
	}

	public virtual void activatedBySwitcher()
	{
	}

	/// <summary>
	/// Instance form of the same exclusive range test as the static isDeathFloor.
	/// </summary>
	public bool isDeathFloor()
    {
		return objectType > eRoadObjectType.StartDeathFloor && objectType < eRoadObjectType.EndDeathFloor;
    }

    public bool isEgg()
    {
        return objectType >= eRoadObjectType.EggInvincible && objectType <= eRoadObjectType.EggTail;
    }

    public bool isFrog()
    {
        return isFrog(objectType);
    }

    public bool isButterFly()
    {
        return objectType == eRoadObjectType.ButterFly;
    }

    public bool isGate()
    {
        return objectType == eRoadObjectType.Gate;
    }

    public bool isTrap()
    {
        return objectType == eRoadObjectType.SpikeTrap;
    }

    /// <summary>
    /// Destroies the road object,
    /// but its updated to use ObjPool! be aware...
    /// </summary>
    public virtual void destroyObject(bool immediately = false)
    {
        // Because poolable types return early, the immediately flag has no effect on them; other
        // objects go at once with DestroyImmediate or at the end of the frame with Destroy.
        if (RoadGenerator.isPoolableObject(objectType))      // if the object type is poolable then dont destroy it
        {                                               // instead: add the object to pool!
            RoadGenerator.Instance.addRoadObjectToPool(this);
            return;
        }
        else if (immediately)
        {
            GameObject.DestroyImmediate(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
