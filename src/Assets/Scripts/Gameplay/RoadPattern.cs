/*
 * Builds one road pattern's objects from its child RoadObjectElement markers and keeps an
 * occupancy grid of the cells they cover. createRoadObjects allocates the grid rows, rolls each
 * element's spawn chance, and takes each object from the pool or instantiates it from the
 * element's resource. It then marks the object's rotated footprint in cells and finally connects
 * switchers to their linked objects by ID. updateCell, getEnabledMoveTarget and isObstacleOnPos
 * read the grid, so they need createRoadObjects to have allocated the rows first. The remaining
 * methods manage the roadObjects list, an activation flag and the mapping from pattern type to
 * difficulty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoadPattern : MonoBehaviour
{
    public eRoadPatternType		rpType		= eRoadPatternType.EasyRoad_1;
	public eRoadPatternDiff		difficulty;
	public bool 				canStartPattern = true;

    [HideInInspector]
	public RoadObjectElement[] 	roadObjectElements;
	[HideInInspector]
	public List<RoadObject>		roadObjects 		= new List<RoadObject>();
	[HideInInspector]
	public int[][]				cells				= new int[GameBalance.PATTERN_SIZE[0]][];

    bool						isActivated			= false;

	Transform					roadTrans;

	static int					_ID					= 0;		// ID counter
	int							ID					= 0;

	public Transform RoadTrans
	{
		get { return roadTrans; }
		set { roadTrans = value; }
	}

	void Awake()
	{
		// Each pattern takes the next value of the shared static counter.
		ID					= _ID++;
		roadObjects.Clear();
	}

	/// <summary>
	/// Create initial road objects when road starts
	/// </summary>
	public void createRoadObjects()
	{
		// [1] make cell references
		for (int i = 0; i < cells.Length; i++) 
		{
			// Rows are rebuilt and zeroed on each call, which discards occupancy from any earlier
			// build.
			cells[i]		= new int[GameBalance.PATTERN_SIZE[1]];			// X
			for (int j = 0; j < cells[i].Length; j++)
			{
				cells[i][j]	= 0;
			}
		}

		// [2] create road objects
		roadObjectElements	= GetComponentsInChildren<RoadObjectElement>();
        GameObject parent   = null;

        // Outside play mode no holder object is made and the elements stay where they are.
        if (Application.isPlaying)
        {
			parent			= new GameObject("RO_Parent");
			parent.transform.parent	= this.transform;
		}

        List<Switcher> switchers = new List<Switcher>();

        // In frenzy mode breakable walls are dropped here, and switchers are removed together with
        // their linked objects after the loop.
        bool isFrenzyMode = Gamelogic.GM() != null && Gamelogic.GM().isFrenzyMode();
        int obstacleShadowCount = 0;
        eRoadTheme theme = (eRoadTheme)User.Instance.getRoadTheme();

		for (int i = 0; i < roadObjectElements.Length; i++)
		{
			// is picked to spawn?
            bool shouldSpawn = roadObjectElements[i].objectType == eRoadObjectType.CoinSpawner || UnityEngine.Random.Range(0, 100) <= roadObjectElements[i].SpawnChance && // or spawned due to chance
                !(isFrenzyMode && roadObjectElements[i].objectType == eRoadObjectType._breakable_wall);
			// The expression groups as CoinSpawner || (roll && not a frenzy wall), so coin
			// spawners spawn even in frenzy mode. Outside play mode the result is ignored and
			// every element is built.
			if(Application.isPlaying && !shouldSpawn)
			{
				continue;
			}

            RoadObject ro = null;
            // Either way the result must carry a RoadObject component, because its fields are set
            // right after.
            if (!RoadGenerator.isPoolableObject(roadObjectElements[i].objectType))           // if the object is poolable then use special getter
            {
                UnityEngine.Object go = roadObjectElements[i].getRoadObjResource();        // its static and no need pooling
                GameObject goInstance = Instantiate(go) as GameObject;

                ro = goInstance.GetComponent<RoadObject>();
            }
            else
            {
                ro = RoadGenerator.Instance.getRoadObjectFromPool(roadObjectElements[i].objectType, (int)theme);
            }
			
			// Copying the element ID lets the switcher pass below find this object; the object
			// then takes the element's parent, position and rotation.
			ro.ID					= roadObjectElements[i].ID;
			ro.transform.parent		= roadObjectElements[i].transform.parent;
			ro.transform.position	= roadObjectElements[i].transform.position;
			ro.transform.eulerAngles= roadObjectElements[i].transform.eulerAngles;
            ro.patternParent        = this;
            if (ro.isButterFly())
            {
                Gamelogic.GM().ButterFly = ro;
            }
            // if is obstacle 1x1 , setup obstacle shadow visiblity
            if (User.Instance.GraphicsQuality > (int)Constants.eGraphicsQuality.Med && theme == eRoadTheme.Unknown && ro.objectType == eRoadObjectType.DObstacle_1x1 && ((Obstacle)ro).obsParticle != null && obstacleShadowCount < 2)
            {
                // At most two shadow particles are lit per pattern. The first qualifying 1x1
                // obstacle always gets one, and each later one gets a 34-in-100 roll (0–33 out of
                // 0–99) until a second is lit.
                if (obstacleShadowCount == 0 || (obstacleShadowCount == 1 && UnityEngine.Random.Range(0, 100) <= 33))
                {
                    ((Obstacle)ro).obsParticle.gameObject.SetActive(true);
                    obstacleShadowCount++;
                }
            }

            if (roadObjectElements[i].linkedObjects.Count > 0)      // has linked objects
            {
                // The cast requires that any element with links spawns a Switcher. The element's
                // list is assigned by reference, not copied.
                Switcher sw = (Switcher)ro;
                switchers.Add(sw);
                sw.linkedObjects = roadObjectElements[i].linkedObjects;
            }
            roadObjects.Add(ro);

			// Marks the object's own cell and returns its {row, column}; the switch below extends
			// this to the full footprint according to rotation.
			int[] xy 				= updateCell(ro.transform.localPosition, 1);
			int c 					= 0;
			int cc 					= 0;
			// start defaults to {0, 0}, and the 0-degree case relies on that.
			int[] start				= new int[2];
			int[] end				= new int[2];

			// Rows are visited as xy[0] - j and columns as xy[1] + k. At 0 degrees a 5x2 obstacle
			// (size {2, 5}) covers rows xy[0]-1 to xy[0] and columns xy[1] to xy[1]+4. At 180
			// degrees it covers rows xy[0] to xy[0]+1 and columns xy[1]-4 to xy[1]. Angles other
			// than 90, 180 and 270 use the 0 case.
			switch(Mathf.RoundToInt(ro.transform.eulerAngles.y))
			{
			case 90:
				start	= new int[] { 0, -(ro.objectCellSize[0]-1)};
				end		= new int[] { ro.objectCellSize[1], 1};
				break;

			case 180:
				start	= new int[] { -(ro.objectCellSize[0]-1), -(ro.objectCellSize[1]-1)};
				end		= new int[] { 1, 1};
				break;

			case 270:
				start	= new int[] { -(ro.objectCellSize[1]-1), 0};
				end		= new int[] { 1, ro.objectCellSize[0]};
				break;

			default:		// 0
				end		= new int[] { ro.objectCellSize[0], ro.objectCellSize[1]};
				break;
			}

			// update cells
			for(int j = start[0]; j < end[0]; j++)
			{
				c 				= xy[0] - j;
				for(int k = start[1]; k < end[1]; k++)
				{
					cc			= xy[1] + k;
					// Footprint cells outside the grid are skipped rather than clamped, so an
					// object near an edge marks only the part that fits.
					if(c >= cells.Length || c < 0 || cc >= cells[c].Length || cc < 0)
					{
						continue;
					}
                    cells[c][cc] = 1;
                }
			}

			if (Application.isPlaying)
            {
				// The element moves under RO_Parent only after its object has taken the element's
				// old parent.
				roadObjectElements[i].transform.parent = parent.transform;
			}
		}     // for each road object element



        int count = roadObjects.Count;
        // Each linked element is matched to the first spawned object with the same ID, so a linked
        // element that did not spawn finds no match. count is decremented on each removal so the
        // inner bound keeps up with the list.
        for (int i = 0; i < switchers.Count; i++)                                   // connect switcher <-> switcher
        {
            bool roadHasBrownColor = false;
            for (int k = 0; k < switchers[i].linkedObjects.Count; k++)      // for each linked objects     (go, base.gate)
            {
                for (int n = 0; n < count; n++)
                {
                    if (roadObjects[n] != null && roadObjects[n].ID == switchers[i].linkedObjects[k].ID)       // found pair
                    {
                        if (!isFrenzyMode)      // normal mode
                        {
                            switchers[i].connectedObject.Add(roadObjects[n]);

                            ObjectConnector oc = roadObjects[n].GetComponent<ObjectConnector>();
                            if (oc != null)
                            {
                                // The material index is the switcher's position capped at the last
                                // variation: with 3 variations, switchers 0 and 1 use their own
                                // index and switcher 2 onward uses index 2. The switcher gets the
                                // same material below when any of its linked objects had a
                                // connector.
                                oc.baseRenderer.material = i < oc.materialVariations.Count - 1 ? oc.materialVariations[i] : oc.materialVariations[oc.materialVariations.Count - 1];
                                roadHasBrownColor = true;           // enable normal color for this switcher
                            }
                        }
                        else
                        {
                            roadObjects[n].destroyObject(false);     // remove linked object
                            roadObjects.RemoveAt(n);
                            count--;
                            n--;
                        }
                        break;
                    }
                }      // for collected objects
            }          // for linked objects

            if (roadHasBrownColor)
            {
                ObjectConnector oc = switchers[i].GetComponent<ObjectConnector>();
                oc.baseRenderer.material = i < oc.materialVariations.Count - 1 ? oc.materialVariations[i] : oc.materialVariations[oc.materialVariations.Count - 1];
            }

            if (isFrenzyMode)   // remove switchers if current is frenzy mode
            {
                // The switcher is destroyed and dropped from the local list, and i is stepped back
                // so the next switcher isn't skipped. Its linked objects were already destroyed
                // and removed above.
                GameObject.Destroy(switchers[i].gameObject);
                switchers.RemoveAt(i);
                i--;
            }
        }    // for switchers
    }

    /// <summary>
    /// update cells based on pos parameter
	/// value = { 1: occupied }
	/// return the value where this pos belongs
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="val"></param>
    public int[] updateCell(Vector3 pos, int val)		// return the position where this pos belongs
    {
		// The cast truncates toward zero and the clamp pins the result to the grid, so pos.z = 2.7
		// gives row 2, and any negative or too-large coordinate maps to the nearest edge cell.
		int x						= Mathf.Clamp((int)pos.z, 0, cells.Length-1);
		int y						= Mathf.Clamp((int)pos.x, 0, cells[x].Length-1);
		cells[x][y]					= val;

        return new int[] { x, y };
    }

    /// <summary>
	/// returns free cells around {0: top, 1: botton, 2: right, 3: left}
	/// value = { 0: enable, 1: disable }
	/// </summary>
	/// <param name="pos"></param>
	/// <returns></returns>
	public int[] getEnabledMoveTarget(Vector3 pos)
	{
		int x						= Mathf.Clamp((int)pos.z, 0, cells.Length-1);
		int y						= Mathf.Clamp((int)pos.x, 0, cells[x].Length-1);
        // Each entry starts at 1 and becomes 0 when its neighbour is off the grid or occupied.
        // Entry 0 checks row x-1, 1 checks row x+1, 2 checks column y+1 and 3 checks column y-1,
        // so at row 0 entry 0 is always 0.
        int[] ret                   = new int[] { 1, 1, 1, 1 };
        
		if (x == 0 || (x-1 >= 0 && cells[x-1][y] == 1))
        {
            ret[0]                  = 0;
        }
        if (x >= cells.Length-1 || (x+1 <= cells.Length-1 && cells[x+1][y] == 1))
        {
            ret[1]                  = 0;
        }
        if (y == 0 || (y - 1 >= 0 && cells[x][y - 1] == 1))
        {
            ret[3]                  = 0;
        }
        if (y >= cells[x].Length-1 || (y + 1 <= cells[x].Length-1 && cells[x][y + 1] == 1))
        {
            ret[2]                  = 0;
        }

        return ret;
	}

    /// <summary>
    /// returns true only and only if there is some object  where 'pos' parameter belongs
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public bool isObstacleOnPos(Vector3 pos)
	{
		// Uses the same truncating clamp as updateCell, so a position outside the pattern reports
		// the nearest edge cell.
		int x						= Mathf.Clamp((int)pos.z, 0, cells.Length-1);
		int y						= Mathf.Clamp((int)pos.x, 0, cells[x].Length-1);
		return cells[x][y]			== 1;
    }

    /// <summary>
	/// Gets all road objects
	/// </summary>
	/// <returns></returns>
	public RoadObject[] getRoadObjects()
    {
        // ToArray returns a new array, so changing it leaves the list unchanged.
        return roadObjects.ToArray();
    }

	/// <summary>
	/// Activates this roadpattern.
	/// </summary>
	public void activate()
	{
		// Only the flag changes; a repeated call returns early with no other effect.
		if(isActivated)
		{
			return;
		}
		isActivated				= true;
	}
	/// <summary>
	/// Clears the road objects.
	/// </summary>
	public void clearRoadObjects()
    {
        // The step runs i-- then i++, which leaves i at 0. Each pass therefore handles the first
        // entry and removes it until the list is empty, and null entries are removed without a
        // destroy call.
        for (int i = 0; i < roadObjects.Count; i--, i++)
        {
            if (roadObjects[i] != null)
            {
                roadObjects[i].destroyObject();
            }
            roadObjects.RemoveAt(i);
        }
    }

    /// <summary>
    /// Deletes the road object.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void deleteRoadObject(int id)
    {
        for (int i = 0; i < roadObjects.Count; i++)
        {
            if (roadObjects[i] != null && roadObjects[i].ID == id)
            {
                // Removes only the first matching list entry; the object itself is not destroyed
                // here.
                roadObjects.RemoveAt(i);
                break;
            }
        }
    }

	/// <summary>
	/// Deactivate road pattern
	/// </summary>
	/// <param name="forceDeactivate">If set to <c>true</c> force deactivate.</param>
	public void deactivate(bool forceDeactivate = false)
	{
		// forceDeactivate clears the flag even when the pattern was not active.
		if(!isActivated && !forceDeactivate)
		{
			return;
		}
		isActivated				= false;
	}

    /// <summary>
	/// Converts pattern type to eRoadPatternDiff
	/// </summary>
    /// <param name="rpt"></param>
	/// <returns></returns>
	public static eRoadPatternDiff getRoadPatternDiff(eRoadPatternType rpt)
	{
		// Each range excludes its Start/End markers, and a type that falls in no range, such as a
		// marker itself, maps to Start.
		if (rpt > eRoadPatternType.Easy_Start && rpt < eRoadPatternType.Easy_End)
        {
			return eRoadPatternDiff.Easy;
        }
		else if (rpt > eRoadPatternType.Med_Start && rpt < eRoadPatternType.Med_End)
        {
            return eRoadPatternDiff.Med;
        }
        else if (rpt > eRoadPatternType.Hard_Start && rpt < eRoadPatternType.Hard_End)
        {
            return eRoadPatternDiff.Hard;
        }
        else if (rpt > eRoadPatternType.Soccer_Start && rpt < eRoadPatternType.Soccer___end)
        {
            return eRoadPatternDiff.Soccer;
        }

        return eRoadPatternDiff.Start;
	}
}
