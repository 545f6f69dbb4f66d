/*
 * Component on each snake segment. It picks which visual variant is shown, forwards trigger hits
 * to the game logic, keeps a bitmask of flags, and swaps materials for ghost mode, using the
 * Shield bit as its marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SnakeElem : MonoBehaviour
{
	
	[HideInInspector]
	public Vector3 moveTarget;
	[HideInInspector]
	public Vector3 origiPos;
	[HideInInspector]
	public float rotNextY;
	[HideInInspector]
	public float rotPrevY;

	[HideInInspector]
	public int snakeElemIdx = -1;

	[HideInInspector]
	public GameObject actVisual;

	public List<SkidMark> skidmark;
	public GameObject deathAnimPos;

	[HideInInspector]
	public int sFlags;

	public List<GameObject>	visualObj 	= new List<GameObject>();
	public List<Material>	sMaterials	= new List<Material>();

	public bool noTail;

	public void setVisual()
	{
		setVisual(snakeElemIdx);
	}

	public void setVisual(int sIdx)
	{
		int _c = visualObj.Count;
		// A single variant is used as is, without toggling its active state.
		if(_c == 1)
		{
			actVisual = visualObj[0];
			return;
		}

		// Segments cycle through the variants starting at index 2: with 3 variants, sIdx 2, 3, 4
		// and 5 pick 0, 1, 2 and 0.
		int	idx = (sIdx-2) % _c;
		for(int i=0; i<_c; i++)
		{
			visualObj[i].SetActive(idx == i);
			if(idx == i)
				actVisual = visualObj[i];
		}
	}

	public void setVisibility(bool vis)
	{
		actVisual.gameObject.SetActive(vis);
	}

	void OnTriggerEnter(Collider other)
	{
		Gamelogic.GM().OnTriggerEnter(this, other);
	}

	// Bitmask
	public void addFlags(eSnakeFlags flag)
	{
		sFlags |= (int)flag;
	}
	
	public void remFlag(eSnakeFlags flag)
	{
		sFlags &= ~(int)flag;
	}
	
	public bool isShieldFlagOn()
	{
		return (sFlags & (int)eSnakeFlags.Shield) != 0;
	}

	public void stopSFX()
	{
		AudioSource src = GetComponent<AudioSource>();
		if(src != null)
			src.Stop();
	}

	public void playStartAnim(bool needPlaySfx = true)
	{
		Animator at = GetComponent<Animator>();
		if(at != null)
			StartCoroutine(_playStartAnim(at, needPlaySfx));
	}

	IEnumerator _playStartAnim(Animator at, bool needPlaySfx)
	{
		// The Animator runs for only one second and is then disabled again.
		at.enabled = true;
		if(needPlaySfx)
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_Bubble, 1);

		yield return new WaitForSeconds(1.0f);
		at.enabled = false;
	}

	public void updateGhostMode(bool on)
	{
		// sMaterials[0] is the ghost material and sMaterials[1] receives the replaced one. The
		// Shield flag stops a repeated call with the same value from swapping twice, so the saved
		// original is not overwritten. Renderers whose name contains shadow are left alone.
		MeshRenderer[] arr = actVisual.GetComponentsInChildren<MeshRenderer>();
		for(int i=0; i<arr.Length; i++)
		{
			if(arr[i].gameObject.name.Contains("shadow"))
				continue;

			if(on)
			{
				if(!isShieldFlagOn())
				{
					sMaterials[1] = arr[i].material;
					arr[i].material = sMaterials[0];
					addFlags(eSnakeFlags.Shield);
				}

			} else 
			if(isShieldFlagOn()) 
			{
				arr[i].material = sMaterials[1];
				remFlag(eSnakeFlags.Shield);
			}
		}
	}
}
