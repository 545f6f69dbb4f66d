using UnityEngine;

// A particle effect. When played it removes its GameObject after lifeTime (an effect shown by other means,
// e.g. Obstacle.obsParticle, stays).
public class Particle : MonoBehaviour
{
	public float lifeTime = 1f;

	private float timer = -1f;

	public void play()
	{
		gameObject.SetActive(true);
		timer = lifeTime;
	}

	void Update()
	{
		if (timer < 0f)
			return;

		timer -= Time.deltaTime;
		if (timer <= 0f)
		{
			timer = -1f;
			Destroy(gameObject);
		}
	}
}
