/*
 * Singleton that streams road segments along the z axis and recycles them. Roads are pooled per
 * theme, and three wall types are pooled as road objects; both pools are parked far from the play
 * area under holder objects. updateRoads does nothing until two upload calls have raised poolState
 * to 2. After that, each call returns roads far behind the given distance to the pool, tracks the
 * road containing it, appends roads with queued patterns until at least 40 units lie ahead, and
 * places distance tags. reset returns every road and clears the pattern queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadGenerator : MonoBehaviour
{
    [HideInInspector]
    private const float eMinRemoveRoadDistance = 40f;

    public Camera mainCamera;

    public static RoadGenerator Instance { get { return _inst; } }
    private static RoadGenerator _inst = null;

    public float DEBUG_CAMERA_MOVE_SPEED = 5f;

    private Dictionary<int, List<Road>> roadPool = new Dictionary<int, List<Road>>();

    private int poolState = 0;
    private const int eStartRoadPoolSize = 5;
    private GameObject poolGO;

    private Dictionary<eRoadObjectType, List<RoadObject>> roadObjectPool = new Dictionary<eRoadObjectType, List<RoadObject>>();

    private const int eStartRoadObjectPoolSize = 50;
    private GameObject poolROGO;

    private Road actRoad;
    private List<GameObject> skydomes = new List<GameObject>();
    public int levelTheme = 0;

    private List<Road> actualRoads = new List<Road>();
    private List<eRoadPatternType> nextPatterns = new List<eRoadPatternType>();
    /// <summary>
    /// actZ[0] is the z where the next road starts and actZ[1] is the z of the last distance tag;
    /// reset zeroes all entries.
    /// </summary>
    private float[] actZ = new float[] { 0, 0, 0, 0 };
    private List<int> roadTypes = new List<int>();

    void Awake() {
        // Destroys only the older component, not its GameObject, then takes over as the instance.
        if (Instance != null) { DestroyImmediate(_inst); }
        _inst = this;
    }

    void Start() {
    }

    #region POOLING
        public void uploadPool() {
            poolGO = new GameObject("ROAD POOL");
            poolGO.transform.position = new Vector3(10000f, 10000f, 10000f);

            int i = 0;
            // Walks theme values from Forest while below 6, creating five roads of each theme's
            // first road type; these become the pool keys used by getRoadFromPool.
            for (eRoadTheme e = eRoadTheme.Forest; (int)e < 6; ++e) {
                i = (int)e;
                
                Object r = Resources.Load(Util.getRoadResourceName(getRoadType(i)));
                
                roadPool.Add(i, new List<Road>());

                for (int p = 0; p < eStartRoadPoolSize; ++p) {
                    GameObject g = (GameObject)Instantiate(r);
                    Road road = g.GetComponent<Road>();
                    road.rTheme = i;
                    road.transform.parent = poolGO.transform;
                    road.transform.localPosition = Vector3.zero;
                    roadPool[i].Add(road);
                }
            }

            // poolState counts upload calls of either kind, and updateRoads needs two.
            ++poolState;
        }

        public static bool isPoolableObject(eRoadObjectType rt) {
            for (int i = 0; i < poolableObjects.Length; ++i) {
                if (poolableObjects[i] == rt) {
                    return true;
                }
            }
            return false;
        }

        public void uploadRoadObjectPool(int lTheme) {
            if (poolROGO == null) {
                poolROGO = new GameObject("ROAD OBJECT POOL");
                poolROGO.transform.position = new Vector3(20000f, 10000f, 10000f);
            }

            eRoadObjectType rt = eRoadObjectType._1x1_wall;
            for (int c = 0; c < poolableObjects.Length; ++c) {
                rt = poolableObjects[c];

                // Only objects still in the pool lists are destroyed; ones handed out to roads
                // stay alive.
                if (roadObjectPool.ContainsKey(rt)) {
                    for (int i = 0; i < roadObjectPool[rt].Count; ++i) {
                        DestroyImmediate(roadObjectPool[rt][i].gameObject);
                    }
                }
            }
            roadObjectPool.Clear();

            for (int c = 0; c < poolableObjects.Length; ++c) {
                rt = poolableObjects[c];

                // Prefabs are read per theme from a path of the form Theme<theme name>/<object
                // name>, so calling again with another theme rebuilds the pool from that theme, 50
                // per type.
                Object r = Resources.Load("Theme" + ((eRoadTheme)lTheme).ToString() + "/" + Util.getRoadObjectName(rt.ToString()));

                roadObjectPool.Add(rt, new List<RoadObject>());

                for (int p = 0; p < eStartRoadObjectPoolSize; ++p) {
                    GameObject g = (GameObject)Instantiate(r);
                    RoadObject rot = g.GetComponent<RoadObject>();
                    rot.transform.parent = poolROGO.transform;
                    rot.transform.localPosition = Vector3.zero;
                    rot.deactivate();
                    roadObjectPool[rt].Add(rot);
                }
            }

            ++poolState;
        }

        public void addRoadObjectToPool(RoadObject ro) {
            // An already deactivated object is skipped, which keeps the same object from being
            // listed twice. The object type must be one of poolableObjects, or the dictionary
            // indexer throws.
            if (roadObjectPool == null || ro.IsDeactivated)
                return;

            ro.transform.parent = poolROGO.transform;
            ro.transform.localPosition = Vector3.zero;
            ro.deactivate();
            roadObjectPool[ro.objectType].Add(ro);
        }

        public RoadObject getRoadObjectFromPool(eRoadObjectType rot, int lTheme) {
            // Takes the oldest entry. An empty list makes a fresh instance that is not listed now
            // but joins the list once returned, so the pool grows with demand. As in
            // addRoadObjectToPool, rot must be a poolable type.
            RoadObject g = roadObjectPool[rot].Count > 0 ? roadObjectPool[rot][0] : null;

            if (g == null) {
                Object r = Resources.Load("Theme" + ((eRoadTheme)lTheme).ToString() + "/" + Util.getRoadObjectName(rot.ToString()));
                GameObject go = (GameObject)Instantiate(r);
                g = go.GetComponent<RoadObject>();
                g.transform.parent = poolROGO.transform;
                g.activate();
            }
            else {
                roadObjectPool[rot].RemoveAt(0);
                g.activate();
            }

            return g;
        }

        public bool isAnyRoadsExist() {
            return (actualRoads.Count > 0);
        }
    #endregion

    public Road ActualRoad { get { return actRoad; } }

	public void updateRoads(float dist) {
        if (this.poolState < 2) { return; }

        #region REMOVE OLD ROADS
        // Marks roads to drop in remOp and removes them afterwards, iterating backward, so the
        // indices used while scanning stay valid.
        int[] remOp = new int[actualRoads.Count];
        // rrSpace begins at 40 and loses the length of every kept road still ahead of dist. For
        // example, with 15 units of road ahead it is 25, and roads are appended, each taking
        // ROAD_LENGTH off, until it is no longer positive.
        float rrSpace = eMinRemoveRoadDistance;
        for (int i = 0; i < actualRoads.Count; ++i) {
            float actPos = actualRoads[i].RoadTrans.position.z + GameBalance.ROAD_LENGTH;

            // A road is released once dist passes its end by more than 40 units.
            if (dist > actPos + eMinRemoveRoadDistance) {
                actualRoads[i].deactivate();
                addRoadToPool(actualRoads[i].rTheme, actualRoads[i]);
                remOp[i] = 1;
            }
            else {
                remOp[i] = 0;
                // The current road is the one whose start is at or before dist and whose end is
                // beyond it.
                if (dist < actPos && dist >= actualRoads[i].RoadTrans.position.z) {
                    actRoad = actualRoads[i];
                }

                if (dist < actPos) {
                    rrSpace -= (actPos - dist);
                }
            }
        }

        for (int i = actualRoads.Count - 1; i >= 0; --i) {
            if (remOp[i] == 1) {
                actualRoads.RemoveAt(i);
            }
        }
        #endregion

        int roadIterationProcess = 1000;
        levelTheme = User.Instance.getRoadTheme();
        for (; rrSpace > 0f && roadIterationProcess > 0; rrSpace -= GameBalance.ROAD_LENGTH, --roadIterationProcess) {
            Road r = getNextRoad(levelTheme);
            r.transform.parent = Gamelogic.Instance.gameWorld;
            r.transform.position = new Vector3(0f, 0f, actZ[0]);
            eRoadPatternType p = generateRoadPatterns(r, actZ[0]);
            r.createGroundRoadPattern(p, levelTheme);

            actZ[0] += GameBalance.ROAD_LENGTH;
            actualRoads.Add(r);
        }

        // At most one tag is placed per call: when dist comes within 25 units of the last tag, the
        // next one is placed NEXT_DISTANCE_TAG_DIST further on.
        if (actZ[1] < dist + 25f) {
            actZ[1] += GameBalance.NEXT_DISTANCE_TAG_DIST;
            Object r = Resources.Load("GUI/DistanceTag");
            GameObject go = (GameObject)Instantiate(r);
            go.transform.parent = Gamelogic.Instance.gameWorld;
            go.transform.position = new Vector3(-1f, 0f, actZ[1]);
            DistanceTag dt = go.GetComponent<DistanceTag>();
            // Up to 999 the raw value is shown, up to 99999 whole thousands with K (2500 gives 2K,
            // truncated by the int cast), and above that O-O.
            string pos = ((actZ[1] <= 99999 && actZ[1] > 999)) ? (int)(actZ[1] / 1000f) + "K" : actZ[1] + "";
            dt.text.text = (actZ[1] > 99999) ? "O-O" : pos;
        }
    }

    private eRoadPatternType generateRoadPatterns(Road r, float dist) {
        eRoadPatternType rpt = eRoadPatternType.Invalid;

        // A debug pattern overrides the queue: the road at z 0 gets StartRoad and every later road
        // gets the debug pattern.
        if (THPManager.Instance.DEBUG_PATTERN != eRoadPatternType.Invalid) {
            return (dist > 0) ? THPManager.Instance.DEBUG_PATTERN : eRoadPatternType.StartRoad;
        }

        if (nextPatterns.Count > 0) {
            rpt = nextPatterns[0];
            nextPatterns.RemoveAt(0);
        } 
        else {
            // The queue is refilled from GameBalance only when empty, using the road's z, the
            // road, the user's game mode and whether the interactive tutorial is still pending;
            // its first entry is used at once.
            nextPatterns = GameBalance.getRoadPatternsByDist(dist, r, (eGameModes)User.Instance.getGameMode(), !User.Instance.isInterativeTutorialCompleted());
            rpt = nextPatterns[0];
            nextPatterns.RemoveAt(0);
        }


        return rpt;
    }

    public Road getRoadFromPool(int theme) {
        // The theme must be a key created by uploadPool; if its list is empty, a new road of that
        // theme is instantiated instead.
        Road r = roadPool[theme].Count > 0 ? roadPool[theme][0] : null;
        if (r == null) {
            Object roadResource = Resources.Load(Util.getRoadResourceName(getRoadType(theme)));
            GameObject g = (GameObject)Instantiate(roadResource);
            r = g.GetComponent<Road>();
            r.transform.parent = poolGO.transform;
            r.rTheme = theme;
        }
        else {
            roadPool[theme].RemoveAt(0);
        }
        return r;
    }

    public void addRoadToPool(int theme, Road r) {
        // Ignored before uploadPool has created the holder. The road is only reparented here, so
        // callers deactivate it first, as updateRoads and reset do.
        if (poolGO == null) { return; } 

        r.transform.parent = poolGO.transform;
        r.transform.localPosition = Vector3.zero;
        roadPool[theme].Add(r);
    }

    public static eRoadType getRoadType(int theme) {
        // Maps a theme to its first road type; values outside the listed themes fall back to
        // Forest_1.
        switch ((eRoadTheme)theme) {
            case eRoadTheme.Forest: { return eRoadType.Forest_1; } 
            case eRoadTheme.Desert: { return eRoadType.Desert_1; }
            case eRoadTheme.Asia: { return eRoadType.Asia_1; }
            case eRoadTheme.BallRoom: { return eRoadType.BallRoom_1; }
            case eRoadTheme.Unknown: { return eRoadType.Unknown_1; }
            case eRoadTheme.Stadium: {return eRoadType.Stadium_1; }
            default: { return eRoadType.Forest_1; }
        }
    }

    private static readonly eRoadObjectType[] poolableObjects = {
        eRoadObjectType._1x1_wall,
        eRoadObjectType._1x1_wall_bush,
        eRoadObjectType._breakable_wall
    };

    public Road getNextRoad(int theme) {
        return getRoadFromPool(theme);
    }

    public void reset() {
        for (int i = 0; i < actZ.Length; ++i) {
            actZ[i] = 0;
        }

        // Null entries are skipped; each remaining road is deactivated and pooled before the lists
        // are cleared.
        for (int i = 0; i < actualRoads.Count; ++i) {
            if (actualRoads[i] == null) { continue; }
            actualRoads[i].deactivate();
            addRoadToPool(actualRoads[i].rTheme, actualRoads[i]);
        }

        roadTypes.Clear();
        actualRoads.Clear();
        nextPatterns.Clear();

        RoadObjectElement.resetID();
        GameBalance.refreshPatternCache();
    }

    public void clearRoadObjects() {
        
    }

    #region GETTER
        public RoadObject[] getActualRoadObjects() {
            // Null until updateRoads has found a road containing the distance.
            if (actRoad != null) {
                return actRoad.getRoadObjects();
            }
            return null;
        }

        public List<RoadObject> getRoadObjects(eRoadObjectType rot) {
            List<RoadObject> rob = new List<RoadObject>();
            for (int r = 0; r < actualRoads.Count; ++r) {
                if (actualRoads[r] == null) { continue; }
                RoadObject[] ro = actualRoads[r].getRoadObjects();
                for (int i = 0; i < ro.Length; ++i) {
                    if (ro[i].objectType == rot)
                        rob.Add(ro[i]);
                }
            }
            return rob;
        }
    #endregion
}
