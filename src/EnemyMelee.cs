/*
 * Melee enemy that acts each frame while alive and not stunned. It walks toward the object named
 * Player 1 within SeeDistance, plays its attack within AttackDistance, and otherwise idles. Damage
 * goes through the overridden ChangeHealth, which flashes HitColor and, if the enemy survives,
 * plays GetDamage and sets _hit; _hit pauses all decisions until ChangeHit clears it. Kick
 * measures the distance again and damages the player only if still in range. A dead enemy with
 * Dopros set holds StayDefault.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyMelee : LifeCreature
{
    [SerializeField] float SeeDistance;
    [SerializeField] float AttackDistance;
    [SerializeField] Color HitColor;
    GameObject _target;
    float _distance;
    bool _hit = false;
    LifeCreature PlayerScr; 
    Color defaultColor;
    public bool Dopros;
    /// <summary>
    /// Any value other than 1 clears the stun flag.
    /// </summary>
    public void ChangeHit(int change)
    {
        if (change == 1)
        {
            _hit = true;
        }
        else
        {
            _hit = false;
        }
    }
    public override void ChangeHealth(int ChangeValue)
    {
        // Ignores damage once already dead, so a corpse is not flashed or killed twice.
        if(Health > 0)
        {
            base.ChangeHealth(ChangeValue);
            // Only a hit that leaves the enemy alive plays GetDamage and stuns it. A killing hit
            // starts the flash and goes to Die.
            if(Health > 0)
            {
                anim.Play("GetDamage");
                _hit = true;
            }

            StartCoroutine(ChangeColor(HitColor, defaultColor, 0.2f));
            
            if (Health <= 0)
            {
                Die();

            }
        }
    }
    void Start()
    {
        anim = GetComponent<Animator>();
        spr = GetComponent<SpriteRenderer>();
        // Looked up by exact name once. PlayerScr supplies the player's life state and receives
        // damage.
        _target = GameObject.Find("Player 1");
        PlayerScr = _target.GetComponent<LifeCreature>();
        defaultColor = spr.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Life)
        {
            _distance = Vector2.Distance(transform.position, _target.transform.position);
            if (_hit != true)
            {
                if (PlayerScr.Life)
                {
                    // A distance exactly equal to AttackDistance matches neither branch and goes
                    // to Stay; for example, AttackDistance 1.5 at distance 1.5.
                    if (_distance < SeeDistance && _distance > AttackDistance)
                    {
                        AttackWalk();

                    }
                    else
                    if (_distance < AttackDistance)
                    {
                        Attack();
                    }
                    else
                    {
                        Stay();
                    }
                }
                else
                {
                    // A dead player makes the enemy idle instead of chasing.
                    Stay();
                }
            }

        }
        else
        {
            if(Dopros == true)
            {
                anim.Play("StayDefault");
            }
        }
        
    }

    void Kick()
    {
        _distance = Vector2.Distance(transform.position, _target.transform.position);
        // Measured again here because the player may have moved since Attack began.
        if (_distance <= AttackDistance)
        {
            PlayerScr.ChangeHealth(-DamagePower);
        }
    }

    void AttackWalk()
    {
        anim.Play("Walk");
        // Moves by transform rather than the Rigidbody, at Speed units per second.
        transform.position = Vector3.MoveTowards(transform.position, _target.transform.position,
           Time.deltaTime * Speed);
        LookAtPlayer();
    }


    void Attack()
    {
        anim.Play("Attack");
        LookAtPlayer();
    }

    void Stay()
    {
        anim.Play("Stay");

    }
    void LookAtPlayer()
    {
        // Reads the rotation quaternion's y component: 0 for Euler(0,0,0), 1 for Euler(0,180,0).
        // When facing left, it checks only for a turn right; when facing right, only for a turn
        // left.
        if (transform.localRotation.y != 0)
        {
            if (_target.transform.position.x > transform.position.x)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
        else
        {
            if (_target.transform.position.x < transform.position.x)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }
        }
    }

    void Die()
    {
        Life = false;        
        anim.Play("Dead");
        // Turning off the collider stops further hits on the corpse.
        GetComponent<BoxCollider2D>().enabled = false;
    }

    
}
