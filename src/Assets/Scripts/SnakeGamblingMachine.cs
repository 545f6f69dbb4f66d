/*
 * Holds inspector references to a reward object and an animator, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnakeGamblingMachine : MonoBehaviour
{
	public GameObject	 snakeRewardGO;
	public Animator		 gamblingAnimator;
}
