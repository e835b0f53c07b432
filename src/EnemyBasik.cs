/*
 * Base for simple enemies on LifeCreature. Init runs the inherited start routine and finds the
 * object named Player. LookAtPlayer and AgredMove then steer by which side of the enemy the player
 * is on.
 */
using UnityEngine;

public class EnemyBasik : LifeCreature
{
    [HideInInspector] public bool Agred;
    public float SeeDistance;

    [HideInInspector] public GameObject PlayerGo;

    /// <summary>
    /// Subclasses call this before PlayerGo is used.
    /// </summary>
    public void Init()
    {
        start();
        PlayerGo = GameObject.Find("Player");
    }

    public void LookAtPlayer()
    {
        if (PlayerGo.transform.position.x > transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        if (PlayerGo.transform.position.x < transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }
    public void AgredMove()
    {
        if (PlayerGo.transform.position.x > transform.position.x)
        {
            // Sets only horizontal velocity and keeps the vertical component. Equal x leaves
            // velocity unchanged.
            rb.velocity = new Vector2(Speed, rb.velocity.y);
        }
        if (PlayerGo.transform.position.x < transform.position.x)
        {
            rb.velocity = new Vector2(-Speed, rb.velocity.y);
        }
    }
}
