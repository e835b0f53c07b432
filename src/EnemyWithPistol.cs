/*
 * Pistol enemy on LifeCreature that chases the object named Player 1 within SeeDistance, choosing
 * Walk, WalkUp or WalkDown by relative height. It plays Attack when close, and Shot spawns Bullet
 * at ShotPos in the enemy's facing. _wasAgred adds a 0.3-unit band past AttackDistance: an enemy
 * that has begun attacking keeps attacking there instead of switching between walking and
 * attacking at the boundary. A set _hit flag pauses all of these decisions.
 */
using UnityEngine;

public class EnemyWithPistol : LifeCreature
{

    [SerializeField] float SeeDistance;
    [SerializeField] float AttackDistance;
    [SerializeField] Color HitColor;
    [SerializeField] GameObject Bullet;
    [SerializeField] Transform ShotPos;
    Color _defaultColor;
    GameObject _target;
    float _distance;
    bool _hit = false;
    [SerializeField] bool _wasAgred = false;
    bool _agred = false;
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

    /// <summary>
    /// Applies the base change first. A killing hit goes to Die, a surviving one plays GetDamage,
    /// and the color flash runs in both cases.
    /// </summary>
    public override void ChangeHealth(int ChangeValue)
    {
        base.ChangeHealth(ChangeValue);
        if(Health <= 0)
        {
            print("ya pidoras");
            Die();
        }
        if (Health > 0)
        {
            anim.Play("GetDamage");
        }
        StartCoroutine(ChangeColor(HitColor, _defaultColor, 0.2f));
    }

    void Start()
    {
        anim = GetComponent<Animator>();
        spr = GetComponent<SpriteRenderer>();
        _target = GameObject.Find("Player 1");
        _defaultColor = spr.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Life)
        {
            _distance = Vector2.Distance(transform.position, _target.transform.position);

            if (_hit != true)
            {

                // With AttackDistance 2, an enemy not yet attacking walks at any distance above 2.
                // Once it has attacked, it keeps attacking between 2 and 2.3 and walks again only
                // beyond 2.3.
                if (_distance < SeeDistance && _distance > AttackDistance && _wasAgred == false)
                {
                    AttackWalk();
                }
                else
                    if (_distance < SeeDistance && _distance > AttackDistance + 0.3f && _wasAgred == true)
                {
                    AttackWalk();
                    // Clears the flag after the enemy leaves the band, so the narrower walk rule
                    // applies again.
                    _wasAgred = false;
                }
                else
                if (_distance < AttackDistance )
                {
                    Attack();
                    // Any distance inside range attacks and sets the band flag.
                    _wasAgred = true;
                }
                else
                    if (_distance > AttackDistance && _distance < AttackDistance + 0.3f && _wasAgred == true)
                {
                    Attack();
                }
                else
                {
                    Stay();
                }
            }
        }
        else
        {
            // Reached when Life is already false. Die disables this component, so Update stops
            // after this.
            Die();

        }
    }
    void AttackWalk()
    {
        // Uses exact float equality, so Walk plays only when the heights match exactly; otherwise
        // the up or down clip plays.
        if (transform.position.y == _target.transform.position.y)
        {
            anim.Play("Walk");
        }
        if(transform.position.y > _target.transform.position.y)
        {
            anim.Play("WalkDown");
        }
        if (transform.position.y < _target.transform.position.y)
        {
            anim.Play("WalkUp");
        }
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
        if (_target.transform.position.x > transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        if (_target.transform.position.x < transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }

    void Shot()
    {
        // Uses the body's rotation, so bullets leave in the direction the enemy faces.
        Instantiate(Bullet, ShotPos.transform.position, transform.rotation);
    }
    void Die()
    {
        Life = false;
        anim.Play("Dead");
        print("sdoh");
        // Disabling this component and the collider stops Update and further hits.
        GetComponent<EnemyWithPistol>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
    }
}
