/*
 * An NPC that mirrors the object named "Player 1". Each frame Update copies that player's walking,
 * firing or kicking flags and facing into NpcState and right. The state then either plays a fixed
 * animation or moves the NPC toward _target, and Flip turns it to match the copied facing. Start
 * decides once whether the gun or the pistol player is read.
 */
using UnityEngine;

public class FriendNpc : MonoBehaviour
{
    [SerializeField] private float Speed;
    [SerializeField] GameObject _target;
    [SerializeField] PlayerWithPistol _playerPistol;
    [SerializeField] PlayerWithGun _playerGun;
    [SerializeField] private GameObject _bullet;
    [SerializeField] private Transform _shotPos;
    private bool right;

    private bool Gun;
    private States NpcState;

    Animator _anim;

    private void Start()
    {
        _playerPistol = GameObject.Find("Player 1").GetComponent<PlayerWithPistol>();
        _playerGun = GameObject.Find("Player 1").GetComponent<PlayerWithGun>();
        _anim = GetComponent<Animator>();
        // With a PlayerWithGun present, the gun overload of CopyState runs every frame; otherwise
        // _playerPistol is read instead.
        if(_playerGun != null)
        {
            Gun = true;
        }
        else
        {
            Gun = false;
        }
    }

    private void Update()
    {

        if (Gun)
        {
            CopyState(_playerGun);
        }
        else
        {
            CopyState(_playerPistol);
        }
       
        // These are separate ifs, but NpcState holds one value, so only one branch runs per frame.
        if (NpcState == States.Attack)
        {
            _anim.Play("Attack");
        }
        if (NpcState == States.AttackWalk)
        {
            MoveToTargetAttack();
        }
        if (NpcState == States.Walk)
        {
            MoveToTarget();
        }
        if (NpcState == States.Idle)
        {
            _anim.Play("Stay");
        }
        Flip();
    }

    void Fire()
    {
        if (right)
        {
            Instantiate(_bullet, _shotPos.position, Quaternion.Euler(transform.rotation.x, 0, transform.rotation.z));
        }
        else
        {
            Instantiate(_bullet, _shotPos.position, Quaternion.Euler(transform.rotation.x, -180, transform.rotation.z));
        }    
    }

    /// <summary>
    /// Moves only while the target lies ahead in the facing direction. For example, facing right
    /// with the NPC at x 3 and the target at x 5, it walks; once it reaches x 5 it plays Stay.
    /// Speed is in units per second because it is scaled by Time.deltaTime.
    /// </summary>
    void MoveToTarget()
    {
        if (right)
        {
            if (_target.transform.position.x > transform.position.x)
            {
                transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, Time.deltaTime * Speed);
                _anim.Play("Walk");
            }
            else
            {
                _anim.Play("Stay");
            }
        }
        else
        {
            if (_target.transform.position.x < transform.position.x)
            {
                transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, Time.deltaTime * Speed);
                _anim.Play("Walk");
            }
            else
            {
                _anim.Play("Stay");
            }
        }
    }

    /// <summary>
    /// Uses the same facing test as MoveToTarget but plays the attack variants, so the NPC stands
    /// attacking once the target is no longer ahead.
    /// </summary>
    void MoveToTargetAttack()
    {
        if (right)
        {
            if (_target.transform.position.x > transform.position.x)
            {
                transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, Time.deltaTime * Speed);
                _anim.Play("AttackWalk");
            }
            else
            {
                _anim.Play("Attack");
            }
        }
        else
        {
            if (_target.transform.position.x < transform.position.x)
            {
                transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, Time.deltaTime * Speed);
                _anim.Play("AttackWalk");
            }
            else
            {
                _anim.Play("Attack");
            }
        }

    }

    /// <summary>
    /// Walking counts only when the player is not in dialog, and fire then picks between the
    /// attacking and plain form of walking or standing.
    /// </summary>
    void CopyState(PlayerWithGun PWG)
    {
        if (PWG.Walk && !PWG.dialog)
        {
            if (PWG.fire)
            {
                NpcState = States.AttackWalk;
            }
            else
            {
                NpcState = States.Walk;
            }
        }
        else
        {
            if (PWG.fire)
            {
                NpcState = States.Attack;
            }
            else
            {
                NpcState = States.Idle;
            }
        }
        right = PWG.right;
    }

    /// <summary>
    /// The pistol player has no walking attack. Walking wins over kick, so a kick shows as Attack
    /// only while standing or in dialog.
    /// </summary>
    void CopyState(PlayerWithPistol PWP)
    {
        
        if (PWP.Walk && !PWP.dialog) 
        {
            NpcState = States.Walk;      
        }
        else
        {
            if (PWP.kick)
            {
                NpcState = States.Attack;
            }
            else
            {
                NpcState = States.Idle;
            }
        }
        right = PWP.right;

    }

    /// <summary>
    /// Rotation is set outright each frame rather than toggled, so it cannot get out of step with
    /// right.
    /// </summary>
    public void Flip()
    {
        if (!right)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, -180, 0);
        }
    }

    enum States
    {
        Idle,
        Walk,
        Attack,
        AttackWalk,
    }
}
