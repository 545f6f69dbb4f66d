using UnityEngine;
using UnityEngine.UI;

// The distance marker beside the road (RoadGenerator places one every 50 units and writes its text).
public class DistanceTag : MonoBehaviour
{
	public Text text;
}
