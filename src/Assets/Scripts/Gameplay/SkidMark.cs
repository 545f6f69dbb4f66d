/*
 * Holds a skid mark's renderer, type and timers; isOver and isFadeOut report true once lifeTime or
 * fadeTime reaches zero or below.
 */
using UnityEngine;

public class SkidMark : MonoBehaviour
{
	public MeshRenderer		visual;
	public eSkidMarkType	type;

    [HideInInspector]
	public bool				startFadeOut			= false;
	[HideInInspector]
	public float			lifeTime				= 5.0f;
	[HideInInspector]
	public float			fadeTime				= 1.0f;

	public bool isOver()
	{
		return lifeTime <= 0;
	}

	public bool isFadeOut()
	{
		return fadeTime <= 0;
	}
}
