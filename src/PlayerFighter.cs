/*
 * A player-controlled fighter. While Health is positive and no dialog is open, Update turns
 * keyboard or joystick input into Rigidbody2D velocity, picks walk or idle animations, starts
 * kicks on button presses, and flips facing. The second dialog flag blocks only attacks.
 * ChangeHealth caps Health at its starting value, flashes HitColor, and plays a random death
 * animation at zero. Respawn is left to OnRespawnEvent after a delay.
 */
using UnityEngine;

public class PlayerFighter : LifeCreature
{
    [SerializeField] private int MissChance = 25;
    [SerializeField] private GameObject Weapon;
    [SerializeField] private Transform RespawnPos;
    [SerializeField] private Color HitColor;

    [HideInInspector]
    public bool DamageToEnemy;
    public UnityEngine.Events.UnityEvent OnRespawnEvent;
    public UnityEngine.Events.UnityEvent OnMissEvent;

    /// <summary>
    /// Starting Health, captured in Start and used as the cap after every change.
    /// </summary>
    private int hpMax;
    private int _missRandomizer;
    private Color DefaultColor;
    private bool right;
    /// <summary>
    /// While kick is set, AnimLogic leaves the animator alone, so an attack animation is not
    /// replaced by walking or standing.
    /// </summary>
    private bool kick;
    private bool dialog;
    private bool dialog2;

    public void DialogStart()
    {
        dialog = true;
    }

    /// <summary>
    /// A nonzero speed also ends the kick state, letting AnimLogic resume walk and idle animations.
    /// </summary>
    public void ChangeSpeedValue(float Value)
    {
        Speed = Value;
        if (Value != 0)
        {
            kick = false;
        }
    }

    /// <summary>
    /// Only 1 sets kick; any other value clears it.
    /// </summary>
    public void KickChanger(int KickValue)
    {
        if (KickValue == 1)
        {
            kick = true;
        }
        else
        {
            kick = false;
        }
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
    /// Changes apply only while Life is set and Health is positive. Once Health is zero or below,
    /// Die runs and Life is cleared, so later calls do nothing. Example: with hpMax 100, a change
    /// that leaves Health at 105 is set back to 100.
    /// </summary>
    public override void ChangeHealth(int ChangeValue)
    {
        if (Life)
        {
            if (Health > 0)
            {
                _missRandomizer = Random.Range(0, 100);
                base.ChangeHealth(ChangeValue);
                if (Health > hpMax)
                {
                    Health = hpMax;
                }
                StartCoroutine(ChangeColor(HitColor, DefaultColor, 0.1f));
            }
            if (Health <= 0)
            {
                Die();
                Life = false;
            }
        }
    }

    public void ChangeDialogState(bool State)
    {
        dialog = State;
    }

    public void ChangeDialogState2(bool State)
    {
        dialog2 = State;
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
        // With Health at zero or below, nothing here runs, so input is ignored after death.
        if (Health > 0)
        {
            if (!dialog)
            {
                MoveLogic();
                AnimLogic();
                if (!dialog2)
                {
                    FightLogic();
                }
                // A missing JoyControl key reads as 0 and picks the keyboard branch. The keyboard
                // axis flips on any sign change, but the stick must pass 0.3 either way, so slight
                // drift does not turn the player.
                if (PlayerPrefs.GetInt("JoyControl") == 0)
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
                        if (Input.GetAxis("HorizontalJ") <= -0.3f)
                        {
                            Flip();
                            right = false;
                        }
                    }
                }
            }
            else
            {
                // Velocity is zeroed every frame in dialog so the body does not keep moving from
                // the last input.
                rb.velocity = new Vector2(0, 0);
                anim.Play("Stay");
            }
        }
    }

    void MoveLogic()
    {
        if (PlayerPrefs.HasKey("JoyControl"))
        {
            if (PlayerPrefs.GetInt("JoyControl") == 0)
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

                // The 0.3 dead zone covers only the horizontal stick; the vertical stick is used
                // as read. For example, HorizontalJ 0.2 gives x 0, while 0.5 gives 0.5 times
                // Speed.
                if (Mathf.Abs(Input.GetAxis("HorizontalJ")) >= 0.3f)
                {
                    x = Input.GetAxis("HorizontalJ");
                }
                y = Input.GetAxis("VerticalJ");
                rb.velocity = new Vector2(x * Speed, y * Speed);
            }
        }
        else
        {
            float x = 0;
            float y = 0;
            x = Input.GetAxis("Horizontal");
            y = Input.GetAxis("Vertical");
            rb.velocity = new Vector2(x * Speed, y * Speed);
        }
    }

    void AnimLogic()
    {
        // Speed is overwritten here every frame, 0 during a kick and 1.5 otherwise, so values from
        // ChangeSpeedValue last only until this call. MoveLogic runs first, so velocity uses the
        // previous frame's Speed.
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
                // Walk plays only when vertical velocity is exactly 0, so diagonal movement shows
                // WalkDown or WalkUp.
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

    /// <summary>
    /// A kick press sets kick, which stays set until KickChanger or a nonzero ChangeSpeedValue
    /// clears it. If both buttons go down in one frame, SecondKick is played last.
    /// </summary>
    void FightLogic()
    {
        if (PlayerPrefs.HasKey("JoyControl"))
        {
            if (PlayerPrefs.GetInt("JoyControl") == 0)
            {
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    anim.Play("FirstKick");
                    kick = true;
                }

                if (Input.GetKeyDown(KeyCode.Mouse1))
                {
                    anim.Play("SecondKick");
                    kick = true;
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.JoystickButton0))
                {
                    anim.Play("FirstKick");
                    kick = true;
                }

                if (Input.GetKeyDown(KeyCode.JoystickButton1))
                {
                    anim.Play("SecondKick");
                    kick = true;
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                anim.Play("FirstKick");
                kick = true;
            }

            if (Input.GetKeyDown(KeyCode.Mouse1))
            {
                anim.Play("SecondKick");
                kick = true;
            }
        }
    }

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
        // The int overload of Random.Range excludes the maximum, so this plays Death1 or Death2.
        anim.Play("Death" + Random.Range(1, 3).ToString());
    }
}
