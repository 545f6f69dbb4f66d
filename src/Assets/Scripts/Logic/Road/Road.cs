/*
 * A pooled road segment holding one RoadPattern. createGroundRoadPattern loads the pattern prefab
 * by difficulty and type, places it at the road's origin and lets it create its road objects.
 * deactivate clears and destroys that pattern, so the road returns to the pool empty.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
    public eRoadType roadType = eRoadType.Forest_1;
    
    private Transform roadTrans;
    public Transform RoadTrans { get { return roadTrans; } set { roadTrans = value; } }
    [HideInInspector] public int rTheme;

    private RoadPattern rPattern;
    public RoadPattern RoadPattern { get { return rPattern; } }


    void Awake() {
        // Cached transform that RoadGenerator reads to find the road's z.
        this.roadTrans = this.transform;
    }

	void Start () {
	}

    public void createGroundRoadPattern(eRoadPatternType rp, int lTheme) {
        Object res = Resources.Load(Util.getRoadPatternResourceName(RoadPattern.getRoadPatternDiff(rp), rp));
        GameObject g = (GameObject)Instantiate(res);
        rPattern = g.GetComponent<RoadPattern>();
        rPattern.transform.parent = this.transform;
        rPattern.transform.localPosition = new Vector3(0f, 0f, 0f);

        if (rp == eRoadPatternType.StartRoad) {
            // Only the start road gets the theme's ground piece, set 20 units behind the pattern
            // origin.
            Object resG = Resources.Load("RoadPatterns/" + ((eRoadTheme)lTheme).ToString() + "Ground");
            GameObject gh = (GameObject)Instantiate(resG);
            gh.transform.parent = rPattern.transform;
            gh.transform.localPosition = new Vector3(0f, 0f, -20f);
        }

        rPattern.createRoadObjects();
    }

    public void destroyPattern() {
        if (rPattern != null)
        {
            rPattern.clearRoadObjects();
            Destroy(rPattern.gameObject);
        }
    }

    public void deactivate()
    {
        this.destroyPattern();
    }

    public RoadObject[] getRoadObjects() {
        if (rPattern != null) {
            return rPattern.getRoadObjects();
        }
        // Null when no pattern has been created.
        return null;
    }
}
