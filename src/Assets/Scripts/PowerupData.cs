/*
 * Holds one power-up's type, display name, remaining lifeTime and flags. isOver reports a used-up
 * lifetime, and reset refills it and clears IsActive.
 */
using UnityEngine;

public class PowerupData
{
	public PowerupData(ePowerup t, float lf, string n, bool o = false)
	{
		type 		= t;
		lifeTime 	= lf;
		name		= n;
		oneShot 	= o;
	}
	
	/// <summary>
	/// This form leaves name empty.
	/// </summary>
	public PowerupData(ePowerup t, float lf)
	{
		type 		= t;
		lifeTime 	= lf;
		oneShot 	= false;;
	}
	
	bool isActive = false;
	
	public ePowerup type;
	public string name = string.Empty;
	public float lifeTime;
	public bool oneShot;
	public bool permanent = false;
	
	public bool IsActive
	{
		get { return isActive; } 
		set { isActive = value; }
	}
	
	public bool isOver()
	{
		return (lifeTime <= 0.0f);
	}
	
	public void reset(float lf)
	{
		lifeTime 	= lf;
		isActive 	= false;
	}
}
