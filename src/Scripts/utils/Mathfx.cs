using UnityEngine;

public static class Mathfx
{
	// Bouncy ease from start to end: a spring that overshoots the end and settles on it (value 0..1).
	public static float Berp(float start, float end, float value)
	{
		value = Mathf.Clamp01(value);
		float k = 1f - value;
		float spring = 1f - Mathf.Cos(value * Mathf.PI * 2.5f) * k * k * k;
		return start + (end - start) * spring;
	}

	public static Vector3 Berp(Vector3 start, Vector3 end, float value)
	{
		return new Vector3(Berp(start.x, end.x, value), Berp(start.y, end.y, value), Berp(start.z, end.z, value));
	}
}
