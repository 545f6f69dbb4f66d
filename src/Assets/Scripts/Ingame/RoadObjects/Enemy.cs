/*
 * Moves an enemy in steps of one unit, each lasting 0.5 seconds, and picks a new direction at the
 * start of every step; the idle state switches straight to moving.
 */
using UnityEngine;

public class Enemy : RoadObject
{
  private eAiState aiState = eAiState.Idle;

  private Vector3 movingTarget;
  private Vector3 startPos;
  const float eMoveTimeStamp = 0.5f;
  private float moveTime = 0.0f;
  private int[] moveDir = new int[2];

  // Use this for initialization
  void Start()
  {
    startPos = this.transform.position;
  }

  // Update is called once per frame
  void Update()
  {
    switch (aiState)
    {
    case eAiState.Idle:
      changeAIState(eAiState.Moving);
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

  private void updateMoving()
  {
    if (moveTime == 0.0f)
    {
      startPos = this.transform.position;

      // values[r] gives x -1 for r 0, +1 for r 1 and 0 for r 2, while only r 2 gives z -1. So one
      // shared roll never sets both axes.
      int[] values = new int[]{-1,1,-1};
      if (this.transform.position.x > Constants.STAGE_MIN_X && this.transform.position.x < Constants.STAGE_MAX_X)
      {
        int r = Random.Range(0, 3);
        // An axis is rerolled when it is 0, or on 41 of 100 rolls (0 to 40); otherwise it keeps
        // its last value. If the result is diagonal, it is cut back to x only.
        bool[] random = new bool[2]{ moveDir[0] == 0 || !(Random.Range(0, 100) > 40), moveDir[1] == 0 || !(Random.Range(0, 100) > 40)};
        moveDir[0] = random[0] == true ? r < 2 ? values[r] : 0 : moveDir[0];
        moveDir[1] = random[1] == true ? r >= 2 ? -1 : 0 : moveDir[1];

        if (moveDir[0] != 0 && moveDir[1] != 0)
        {
          moveDir[1] = 0;
        }
      }
      else if (this.transform.position.x <= Constants.STAGE_MIN_X)
      {
        int r = Random.Range(0, 2);
        moveDir[0] = r < 1 ? 1 : 0;
        moveDir[1] = r >= 1 ? -1 : 0;
      }
      else
      {
        int r = Random.Range(0, 2);
        moveDir[0] = r < 1 ? -1 : 0;
        moveDir[1] = r >= 1 ? -1 : 0;
      }

      movingTarget = startPos + new Vector3(moveDir[0], 0.0f, moveDir[1])*1.0f;
      transform.LookAt(movingTarget);
    }

    moveTime += Time.deltaTime;
    if (moveTime > eMoveTimeStamp)
    {
      moveTime = eMoveTimeStamp;
    }
    Vector3 pos = Vector3.Lerp(startPos, movingTarget, moveTime/eMoveTimeStamp);
    this.transform.position = pos;

    // The exact compare holds because moveTime was clamped to the constant; resetting it to 0
    // picks a new step on the next frame.
    if (moveTime == eMoveTimeStamp)
    {
      moveTime = 0.0f;
    }
  }
}
