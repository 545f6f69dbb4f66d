using UnityEngine;

// Runs a looping material animation (e.g. the glow of breakable walls) while enabled.
public class MaterialAnimator : MonoBehaviour
{
	public float speed = 1f;	// loops per second

	[HideInInspector]
	public float phase;			// 0..1 along the loop

	void Update()
	{
		phase = Mathf.Repeat(phase + speed * Time.deltaTime, 1f);
	}
}
