/*
 * Ranged enemy built on EnemyBasik. It patrols the PatrolPos waypoints until the player is within
 * SeeDistance. Then it faces the player and walks toward them until within AttackDistnace. In
 * range, it stops and starts a Shot chain that spawns Bullet every ShotSpeed seconds while Agred
 * holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyRange : EnemyBasik
{
    [SerializeField] Transform[] PatrolPos = new Transform[2];
    [SerializeField] float AttackDistnace;
    [SerializeField] float ShotSpeed;
    [SerializeField] GameObject Bullet;
    [SerializeField] Transform ShotPos;
    public float PatrolSpeed;

    bool Shooting;
    int NumPatrolPos;
    private void Start()
    {
        Init();
        // With no waypoints, the enemy stands still until aggroed.
        if (PatrolPos.Length != 0)
        {
            StartCoroutine(Patrol());
        }
    }
    private void Update()
    {

        // Sight is checked every frame. Losing sight clears aggro, stops the shot chain and the
        // body, and restarts the patrol from the current waypoint when there are waypoints.
        if (Vector2.Distance(PlayerGo.transform.position, transform.position) < SeeDistance)
        {
            Agred = true;
        }
        else
        {
            if (Agred == true)
            {
                Agred = false;
                Shooting = false;
                rb.velocity = new Vector2(0, 0);
                StopAllCoroutines();
                if (PatrolPos.Length != 0)
                {
                    StartCoroutine(Patrol());
                }
            }
           
        }
        if(Agred == true)
        {
            
            StopCoroutine(Patrol());
            LookAtPlayer();
            if (Vector2.Distance(PlayerGo.transform.position, transform.position) < AttackDistnace)
            {
                // Zeroes both velocity components while in firing range.
                rb.velocity = new Vector2(0, 0);
                // Shooting keeps a second Shot chain from starting on each frame in range.
                if (Shooting == false)
                {
                    StartCoroutine(Shot());
                    Shooting = true;
                }
            }
            else
            {
                AgredMove();
            }
        }
    }

    /// <summary>
    /// Moves up to PatrolSpeed units per resume toward the current waypoint and leaves the loop
    /// early once aggro starts.
    /// </summary>
    IEnumerator Patrol()
    {
        while (transform.position != PatrolPos[NumPatrolPos].transform.position)
        {
            if (Agred == true)
            {
                break;
            }
            transform.position = Vector3.MoveTowards(transform.position, PatrolPos[NumPatrolPos].transform.position, PatrolSpeed);
            yield return new WaitForSeconds(0.005f);
        }
        // On arrival, flips and starts a new Patrol for the next waypoint, wrapping to 0 after the
        // last; for example, with two points the index goes 0, 1, 0.
        yield return new WaitUntil(() => transform.position == PatrolPos[NumPatrolPos].transform.position);
        {
            Flip();
            if (NumPatrolPos < PatrolPos.Length - 1)
            {
                NumPatrolPos++;
                StartCoroutine(Patrol());
            }
            else
            {
                NumPatrolPos = 0;
                StartCoroutine(Patrol());
            }
        }

    }

    IEnumerator Shot()
    {
        // Each shot checks Agred before firing, so the chain ends itself once aggro is lost.
        if (Agred == true)
        {
            Instantiate(Bullet, ShotPos.transform.position, ShotPos.transform.rotation);
            yield return new WaitForSeconds(ShotSpeed);
            StartCoroutine(Shot());
        }
        else
            yield break;
    }
}
