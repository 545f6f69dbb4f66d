/*
 * Holds a menu snake's type, its unlocked material and a stored original material; setParticles
 * shows or hides each particle object, skipping null entries.
 */
using UnityEngine;

public class MenuSnake : MonoBehaviour
{
    public eSnakeType type          = eSnakeType.GreenSnake;
    public Material unlockedMat;
    public GameObject[] particles;

    [HideInInspector]
    public Material origiMat;

    public void setParticles(bool enabled)
    {
        for (int i = 0; i < particles.Length; i++)
        {
            if(particles[i] != null)
            {
                particles[i].gameObject.SetActive(enabled);
            }
        }
    }
}
