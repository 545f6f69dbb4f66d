using UnityEngine;

// The looping material animation of breakable walls: no art here, so being enabled is all it does.
public class MaterialAnimator : MonoBehaviour
{
}
