/*
 * Drives a soccer ball that the snake can take and then kick along moveDir. onTriggerEnter sorts
 * contacts by layer: SnakeHead takes the ball, a soccer goal's GoalArea scores, and other contacts
 * destroy the ball depending on whether it is kicked or taken. kickToGoal detaches the ball,
 * enables its collider and starts _move, which carries it for half a second and then destroys it
 * unless isKicked is cleared first. destroyBall plays the fruit-eat particle and hands the ball to
 * destroyObject, which may return it to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoccerBall : Fruit
{
    public GameObject ball;
    public GameObject softShadow;

    [HideInInspector]
    public bool isKicked = false;
    const float eRotationSpeed = 200.0f;
    const float eBallSpeed = 30.0f;
    const float eBallWayLength = 20.0f;
    const float eBallFlyingTime = .5f;
    Vector3 goalTarget;
    [HideInInspector]
    public Vector3 moveDir = new Vector3(0, 0, 1);

    /// <summary>
    /// Raises the trigger enter event.
    /// </summary>
    /// <param name="collider">Collider.</param>
    protected override void onTriggerEnter(Collider other)
    {
        switch (other.gameObject.layer)
        {
            case (int)Constants.eLayers.SnakeHead:     // hero: it is soccer ball takeable?
                // The ball goes to the game manager only when this object's type is SoccerBall.
                RoadObject t = base.gameObject.GetComponent<RoadObject>();
                if (t.objectType == eRoadObjectType.SoccerBall)
                {
                    Gamelogic.GM().ballTaken(this);
                }
                break;

            case (int)Constants.eLayers.Obstacle: // obstacle: hit to soccer goal ?
                // Touching any obstacle destroys the ball; a goal is scored first only when the
                // obstacle is a SoccerGoal and the touched collider's name contains GoalArea.
                Obstacle ob = other.gameObject.GetComponentInParent<Obstacle>();
                if (ob != null)
                {
                    if (ob.objectType == eRoadObjectType.SoccerGoal && other.gameObject.name.Contains("GoalArea"))     // goal area -> make goal
                    {
                        Gamelogic.GM().goalScored(transform.position);
                    }
                    destroyBall();
                }
                break;

            case (int)Constants.eLayers.SnakeElem:     // fruit magnet: its not catchable by magnet
                if (!Gamelogic.GM().isBallTaken())
                {       // destroy only if ball is still not taken
                    destroyBall();
                }
                break;

            case (int)Constants.eLayers.Default:
                // Default-layer contacts only count during flight; before a kick they are ignored.
                if (isKicked)
                {
                    destroyBall();
                }
                break;

            case (int)Constants.eLayers.Fruit: destroyBall(); break;
        }
    }

    /// <summary>
    /// destroy the ball
    /// </summary>
    public void destroyBall(bool playDestroyEffect = true)
    {
        if (playDestroyEffect)
        {
            // Passing false skips the particle. In both cases destroyObject(false) either pools or
            // destroys the ball.
            Gamelogic.GM().playParticleEffect(Constants.eParticelType.FruitEat, transform, eRoadObjectType.SoccerBall);
        }
        destroyObject(false);
    }

    /// <summary>
    /// rotate the ball around x axis
    /// </summary>
    public void rotateBall()
    {
        // The turn is scaled by deltaTime, so calling this every frame turns the ball 200 degrees
        // per second about its local x axis.
        ball.transform.Rotate(eRotationSpeed * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// kicked to goal mode
    /// </summary>
    /// <param name="p"></param>
    public void kickToGoal(Transform p)
    {
        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_BallKick, 1);
        // Reparenting to p's parent stops the ball from following p.
        transform.parent = p.parent;
        isKicked = true;

        SphereCollider sc = GetComponent<SphereCollider>();
        sc.enabled = true;      // enable collider!!!!
        softShadow.gameObject.SetActive(false);

        StartCoroutine(_move());
    }


    /// <summary>
    /// Moving coroutine
    /// </summary>
    /// <returns></returns>
    IEnumerator _move()
    {
        // With the default moveDir (0,0,1) the target is 20 units along world z from the kick
        // position.
        goalTarget = transform.position + moveDir * eBallWayLength;
        Vector3 sPos = transform.position;
        float dt = 0;

        while (isKicked)
        {
            ball.transform.Rotate(eRotationSpeed * Time.deltaTime, 0, 0);

            // Vector3.Slerp treats both points as vectors from the world origin and interpolates
            // direction and length, so the path can bow instead of running straight. t reaches 1
            // after eBallFlyingTime, which is 0.5 seconds.
            Vector3 newPos = Vector3.Slerp(sPos, goalTarget, dt / eBallFlyingTime);
            transform.position = newPos;

            dt += Time.deltaTime;
            // Clearing isKicked ends the loop without destroying the ball; otherwise the ball is
            // destroyed once the flight time has passed.
            if (dt > eBallFlyingTime)
            {
                destroyBall();
                yield break;
            }
            yield return null;
        }
    }
}
