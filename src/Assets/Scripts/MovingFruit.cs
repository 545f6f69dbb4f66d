/*
 * Drives a pickup that wanders one grid step at a time until the snake eats it. Start marks its
 * cell in patternParent and enters Idle, and Update runs the Idle and Moving states only while the
 * game is in play. A pass through Moving with actionTimer at zero picks a free neighbour direction
 * and returns to Idle. Idle waits mIdleTime and turns toward that target halfway through. The next
 * Moving pass slides to the target over maxMovTime and clears the cell it left. OnTriggerEnter
 * handles the snake's head eating it, or a body segment crushing it when it is a frog.
 */
using UnityEngine;

public class MovingFruit : RoadObject
{
	public float mSpeed		= 1.0f;
	public float mIdleTime	= 1.0f;

	eAiState	aiState;
	Vector3		startPos;
	Vector3		movingTarget	= new Vector3( 0.0f, 0.0f, 0.0f );
	/// <summary>
	/// Current step per axis, [0] along x and [1] along z, each -1, 0 or 1; after planning at most
	/// one of them is non-zero.
	/// </summary>
	int[]		moveDir			= new int[2];
	float		maxMovTime		= 0.5f;
	float		moveSpeedMul;
	AudioSource src;


	private const float eMoveSpeedMul	= 0.5f;

	void Start ()
	{
		startPos = transform.position;
		patternParent.updateCell(transform.localPosition, 1);
		changeToIdleState();
		setMaxMoveTime();
		// With the default mSpeed of 1 this is 0.5, so a butterfly step with maxMovTime 0.25 takes
		// 0.25 / 0.5 = 0.5 seconds.
		moveSpeedMul = eMoveSpeedMul * mSpeed;

		// Only a butterfly's own AudioSource is stopped, and only if sound is disabled when it
		// spawns.
		if(isButterFly())
		{
			src = GetComponent<AudioSource>();
			if((src != null) && (User.Instance.SoundEnabled == false))
				src.Stop();
		}
	}

	/// <summary>
	/// Called again on every return to Idle, so each new step picks up the current
	/// MoveBasicTimeStamp.
	/// </summary>
	void setMaxMoveTime()
	{
		maxMovTime = objectType == eRoadObjectType.ButterFly ? 0.25f : Gamelogic.GM().MoveBasicTimeStamp;
	}
	
	void OnTriggerEnter(Collider other)
	{
		switch(other.gameObject.layer)
		{
		case (int)Constants.eLayers.SnakeHead:
			patternParent.updateCell(transform.localPosition, 0);
			Gamelogic.GM().feedTheSnake();
			Gamelogic.GM().playParticleEffect(Constants.eParticelType.FruitEat, transform, objectType);
			// Destroy takes effect at the end of the frame, so the scoring below still runs.
			Destroy(gameObject);
			// Moving types other than frog and butterfly only feed the snake and play the effect.
			if(isFrog())
			{
				Gamelogic.GM().playDelayedSFX(SoundManager.eSoundClip2D.fx_Frog2, 0.1f);
				User.Instance.addStat((int)Constants.eUserStats.FroggEaten, 1);
				Gamelogic.GM().addScore(GameBalance.getGameObjectScoreVal(objectType), true);
				Gamelogic.GM().incPickups();
				GameServicesManager.Instance.increaseAchievement("<ACHIEVEMENT_ID_FROG_1>", 1);
				GameServicesManager.Instance.increaseAchievement("<ACHIEVEMENT_ID_FROG_2>", 1);
				GameServicesManager.Instance.increaseAchievement("<ACHIEVEMENT_ID_FROG_3>", 1);
			}
			else if(objectType == eRoadObjectType.ButterFly)
			{
				SoundManager.Instance.PlayRandom2D(SoundManager.eSoundClip2D.fx_Bite1, 3, 1);
				Gamelogic.GM().addScore(GameBalance.getGameObjectScoreVal(objectType), true);
				Gamelogic.GM().butterFlyTaken();
				Gamelogic.GM().incPickups();
				GameServicesManager.Instance.unlockAchievement("<ACHIEVEMENT_ID_BUTTERFLY_1>");
				GameServicesManager.Instance.increaseAchievement("<ACHIEVEMENT_ID_BUTTERFLY_2>", 1);
				GameServicesManager.Instance.increaseAchievement("<ACHIEVEMENT_ID_BUTTERFLY_3>", 1);
			}

		break;

		case (int)Constants.eLayers.SnakeElem:
			// Reads the RoadObject on this fruit's own object, not on the collider; a body segment
			// removes only frogs, with no feeding or score.
			RoadObject rObj = gameObject.GetComponent<RoadObject>();
			if(rObj.isFrog())
			{
				patternParent.updateCell(transform.localPosition, 0);
				Gamelogic.GM().playParticleEffect(Constants.eParticelType.FruitEat, transform, objectType);
				Destroy(gameObject);
			}
		break;
		}
	}
	
	void Update ()
	{
		// Timers advance only inside the state updates, so all AI pauses outside play.
		if(!Gamelogic.GM().isIngame())
			return;

		switch(aiState)
		{
		case eAiState.Idle:
			updateIdle();
			break;
		case eAiState.Moving:
			updateMoving();

			break;
		}
	}

	private void changeAIState(eAiState newState)
	{
		aiState = newState;
	}

	float	actionTimer;
	bool	needToTurn;
	
	private void updateIdle()
	{
		actionTimer -= Time.deltaTime;
		// With mIdleTime 1, the turn toward movingTarget happens once when 0.5 s remain, and the
		// move starts when the timer reaches 0.
		if(actionTimer <= (mIdleTime * 0.5f))
		{
			if(needToTurn)
			{
				needToTurn = false;
				transform.LookAt(movingTarget);
			}
			
			if(actionTimer <= 0.0f)
				changeToMoveState();
		}
	}
	
	private void changeToIdleState()
	{
		actionTimer = mIdleTime;
		setMaxMoveTime();
		changeAIState(eAiState.Idle);
	}
	
	private void changeToMoveState()
	{
		// A zero target means none has been picked yet, as after Start, so 0 sends updateMoving
		// into planning; otherwise the small positive start value begins the slide, since
		// updateMoving treats exactly 0 as plan.
		actionTimer = (movingTarget.sqrMagnitude == 0.0f) ?
			0.0f : Time.deltaTime * moveSpeedMul;
		changeAIState(eAiState.Moving);
	}

	const float eMoveMagnitude	= 1.0f;

	Vector3		localPos;
	int[]		enabledDir;

	private void updateMoving()
	{
		// Exactly 0 is the planning signal, set by changeToMoveState when there is no target, or
		// at the end of a finished step.
		if(actionTimer == 0.0f)
		{
			startPos = transform.position;
			localPos = transform.localPosition;
			// The cell being left stays marked until the step ends.
			patternParent.updateCell(localPos, 1);

			System.Collections.Generic.List<int> hMove = new System.Collections.Generic.List<int>();
			System.Collections.Generic.List<int> vMove = new System.Collections.Generic.List<int>();

			enabledDir = patternParent.getEnabledMoveTarget(transform.localPosition);
			// An axis not currently in use may always change; an axis in use changes with a 21 in
			// 100 chance (0..20 out of 0..99), otherwise it keeps its direction if that is still
			// free.
			bool[]	changeWay = {moveDir[0] == 0 ? true : Random.Range(0, 100) <= 20,
							   moveDir[1] == 0 ? true : Random.Range(0, 100) <= 20};

			// enabledDir slots map as [2] +x, [3] -x, [1] +z, [0] -z.
			if(enabledDir[2] != 0)
				hMove.Add(1);

			if(enabledDir[3] != 0)
				hMove.Add(-1);

			if(enabledDir[1] != 0)
				vMove.Add(1);

			if(enabledDir[0] != 0)
				vMove.Add(-1);

			int arrIndex = Random.Range(0, hMove.Count);
			// rMove 0 prefers the x axis and 1 the z axis. If one axis has no free direction the
			// other is used, and if neither has one both components end at 0, so the target is the
			// start position.
			int rMove = Random.Range(0, 2);

			if(hMove.Count > 0)
			{
				if((rMove == 0) || vMove.Count == 0)
				{
					int lastMove = 0;
					// Keeps the current x direction if it is still free; otherwise it ends on the
					// last free entry.
					for(int i=0; i<hMove.Count; i++)
					{
						if(moveDir[0] == hMove[i])
						{
							lastMove = moveDir[0];
							break;
						
						} else
						{
							lastMove = hMove[i];
						}
					}

					moveDir[0] = changeWay[0] ? hMove[arrIndex] : lastMove;
					moveDir[1] = 0;
				}


			} else
			{
				moveDir[0] = 0;
			}

			arrIndex = Random.Range(0, vMove.Count);
			if(vMove.Count > 0)
			{
				if((rMove == 1) || hMove.Count == 0)
				{
					int lastMove = 0;
					for(int i=0; i<vMove.Count; i++)
					{
						if(moveDir[1] == vMove[i])
						{
							lastMove = moveDir[1];
							break;
						
						} else
						{
							lastMove = vMove[i];
						}
					}

					moveDir[1] = changeWay[1] ? vMove[arrIndex] : lastMove;
					moveDir[0] = 0;
				}
			} else
			{
				moveDir[1] = 0;
			}

			movingTarget = startPos + new Vector3(moveDir[0], 0.0f, moveDir[1]) * eMoveMagnitude;
			needToTurn = true;
			// Back to Idle so the fruit pauses and turns before travelling.
			changeToIdleState();
		} else // if(actionTimer == 0.0f)
		{
			actionTimer += Time.deltaTime * moveSpeedMul;
			if(actionTimer > maxMovTime)
				actionTimer = maxMovTime;

			// t = actionTimer / maxMovTime runs from just above 0 to 1; butterflies use Slerp and
			// the others Mathfx.Berp.
			Vector3	newPos = isButterFly() ? Vector3.Slerp(startPos, movingTarget, actionTimer / maxMovTime) : Mathfx.Berp(startPos, movingTarget, actionTimer / maxMovTime);  


			transform.position = newPos;
			// The clamp above makes equality reachable; resetting to 0 makes the next frame plan
			// from the new position.
			if(actionTimer == maxMovTime)
			{
				patternParent.updateCell(localPos, 0);
				actionTimer = 0.0f;
			}
		}
	}
}
