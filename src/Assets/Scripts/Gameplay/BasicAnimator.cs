using UnityEngine;

// Spins its transform around y and bobs it up and down (pickups).
public class BasicAnimator : MonoBehaviour
{
	public float rotateSpeed	= 90f;		// degrees per second
	public float bobHeight		= 0.1f;
	public float bobSpeed		= 2f;		// radians per second

	private Vector3	startPos;
	private float	t;

	void Start()
	{
		startPos = transform.localPosition;
	}

	void Update()
	{
		t += Time.deltaTime;
		transform.Rotate(0f, rotateSpeed * Time.deltaTime, 0f);
		transform.localPosition = startPos + new Vector3(0f, Mathf.Sin(t * bobSpeed) * bobHeight, 0f);
	}
}
