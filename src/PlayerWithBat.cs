/*
 * A player-controlled bat wielder. While Health is positive and Life is set, Update turns keyboard
 * or joystick input into movement, walk and idle animations, attacks and facing. Attacks are gated
 * by the Animator bool Attack: a press plays a kick only while it is false and then sets it, and
 * StopAttack clears it. ChangeHealth caps Health at its starting value. Die triggers Dead and
 * clears Life, after which Update calls Die again every frame.
 */
using UnityEngine;

public class PlayerWithBat : LifeCreature
{
    [SerializeField] private int MissChance = 25;
    [SerializeField] private GameObject Weapon;
    [SerializeField] private Transform RespawnPos;
    [SerializeField] private Color HitColor;
    [HideInInspector]
    public bool DamageToEnemy;
    public UnityEngine.Events.UnityEvent OnRespawnEvent;
    public UnityEngine.Events.UnityEvent OnMissEvent;

    private int hpMax;
    private int _missRandomizer;
    private float timer;
    private Color DefaultColor;
    private bool right;
    private bool kick;
    private bool dialog;
    private bool dialog2;

    /// <summary>
    /// Clearing both kick and the Attack bool allows the next attack press and lets AnimLogic
    /// resume walk and idle animations.
    /// </summary>
    public void StopAttack()
    {
        kick = false;
        anim.SetBool("Attack", false);
    }

    public void DialogStart()
    {
        dialog = true;
    }

    public void ChangeDialogState(bool State)
    {
        dialog = State;
    }

    public void ChangeDialogState2(bool State)
    {
        dialog2 = State;
    }

    public void HideWeapon()
    {
        if (Weapon.active)
        {
            Weapon.SetActive(false);

        }
        else
        {
            Weapon.SetActive(true);
        }

    }

    /// <summary>
    /// Changes apply whenever Health is positive, whatever Life holds. The Die branch also needs
    /// Life, so it runs at most once through this method. A result above hpMax, such as 105 against
    /// 100, is set back to 100.
    /// </summary>
    public override void ChangeHealth(int ChangeValue)
    {
        if (Health > 0)
        {
            _missRandomizer = Random.Range(0, 100);
            base.ChangeHealth(ChangeValue);
            if (Health > hpMax)
            {
                Health = hpMax;
            }

            // Flashes back to the color held at Start, even if hits overlap.
            StartCoroutine(ChangeColor(HitColor, DefaultColor, 0.1f));
        }
        if (Health <= 0 && Life)
        {
            Die();
            Life = false;
        }
    }

    /// <summary>
    /// Health and the sprite color as they are at Start become the health cap and the color
    /// restored after a hit flash.
    /// </summary>
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spr = GetComponent<SpriteRenderer>();
        right = true;
        hpMax = Health;
        DefaultColor = spr.color;
    }

    private void Update()
    {
        // Both conditions must hold; otherwise Die runs every frame, re-setting the Dead trigger
        // and zeroing velocity.
        if (Health > 0 && Life)
        {
            if (!dialog)
            {
                MoveLogic();
                AnimLogic();
                if (!dialog2)
                {
                    FightLogic();
                }
                // A missing JoyControl key reads as 0 and selects the keyboard. The stick branch
                // flips only past plus or minus 0.3, so slight drift does not turn the player.
                if(PlayerPrefs.GetInt("JoyControl") == 0)
                {
                    if (right)
                    {
                        if (Input.GetAxis("Horizontal") < 0)
                        {
                            Flip();
                            right = false;
                        }
                    }
                    else
                    {
                        if (Input.GetAxis("Horizontal") > 0)
                        {
                            Flip();
                            right = true;
                        }
                    }
                }
                else
                {
                    if (!right)
                    {
                        if (Input.GetAxis("HorizontalJ") >= 0.3f)
                        {
                            Flip();
                            right = true;
                        }
                    }
                    else
                    {
                        if(Input.GetAxis("HorizontalJ") <= -0.3f)
                        {
                            Flip();
                            right = false;
                        }                    
                    }
                }
            }
            else
            {
                // Velocity is zeroed every frame in dialog so the body does not keep sliding from
                // the last input.
                rb.velocity = new Vector2(0, 0);
                anim.Play("Stay");
            }
        }
        else
        {
            Die();
        }
    }

    void MoveLogic()
    {
        if(PlayerPrefs.GetInt("JoyControl") == 0)
        {
            float x = 0;
            float y = 0;
            x = Input.GetAxis("Horizontal");
            y = Input.GetAxis("Vertical");
            rb.velocity = new Vector2(x * Speed, y * Speed);
        }
        else
        {
            float x = 0;
            float y = 0;
                
            // Only horizontal stick input has a dead zone. For example, HorizontalJ 0.2 gives x 0,
            // while 0.5 gives 0.5 times Speed.
            if(Mathf.Abs(Input.GetAxis("HorizontalJ")) >= 0.3f)
            {
                x = Input.GetAxis("HorizontalJ");
            }
            y = Input.GetAxis("VerticalJ");
            rb.velocity = new Vector2(x * Speed, y * Speed);
        }       
    }

    void AnimLogic()
    {
        // Speed is reset here each frame, 0 during a kick and 1.5 otherwise. MoveLogic runs before
        // this in Update, so velocity uses the previous frame's value.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("FirstKick") || (anim.GetCurrentAnimatorStateInfo(0).IsName("SecondKick")))
        {
            Speed = 0f;
        }
        else
        {
            Speed = 1.5f;
        }
        if (!kick)
        {
            if (rb.velocity.x != 0 || rb.velocity.y != 0)
            {
                // Any nonzero vertical velocity picks WalkDown or WalkUp, so diagonal movement
                // shows no Walk.
                if (rb.velocity.y == 0)
                {
                    anim.Play("Walk");
                }
                if (rb.velocity.y < 0)
                {
                    anim.Play("WalkDown");
                }
                if (rb.velocity.y > 0)
                {
                    anim.Play("WalkUp");
                }
            }
            else
            {
                anim.Play("Stay");
            }
        }
    }

    void FightLogic()
    {
        if(Life)
        {
            // Mouse and joystick buttons both work whatever JoyControl holds. Once the first check
            // sets Attack, the second is blocked, so if both buttons go down in one frame,
            // FirstKick wins.
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.JoystickButton0))
            {
                if (anim.GetBool("Attack") == false)
                {
                    anim.Play("FirstKick");
                    anim.SetBool("Attack", true);
                    kick = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.JoystickButton1))
            {
                if (anim.GetBool("Attack") == false)
                {
                    anim.Play("SecondKick");
                    anim.SetBool("Attack", true);
                    kick = true;
                }
            }
        }
    }

    /// <summary>
    /// Respawn is called by name after timer seconds, and it only raises OnRespawnEvent.
    /// </summary>
    public void RespawnTimer(float timer)
    {
        Invoke("Respawn", timer);
    }

    void Respawn()
    {
        OnRespawnEvent.Invoke();
    }

    public void Die()
    {
        rb.velocity = new Vector2(0, 0);
        anim.SetTrigger("Dead");
        Life = false;
    }
}
