/*
 * Controls a player who moves on both axes and shoots. While alive and out of dialog, Update runs
 * movement, animation choice, fire input and reload input in that order, then turns the sprite
 * toward the input. The PlayerPrefs "JoyControl" key chooses between keyboard and gamepad reading.
 * Input only sets fire or plays Reload, while Shot and Reload are the methods that change ammo.
 * ChangeHealth adds a chance to dodge, and RespawnTimer schedules OnRespawnEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlayerWithGun : LifeCreature
{
    /// <summary>
    /// Percent chance that incoming damage is ignored; see ChangeHealth.
    /// </summary>
    [SerializeField]
    int MissChance = 25;
    [SerializeField]
    Transform RespawnPos;

    [SerializeField]
    Color HitColor;

    [SerializeField]
    GameObject Bullet;

    [SerializeField]
    Transform ShotPos;

    [SerializeField]
    Text AmmoUI;
    
    public int ammo;

    [HideInInspector]
    public bool DamageToEnemy;
    [HideInInspector]
    public bool Walk;
    [HideInInspector]
    public bool fire;
    [HideInInspector]
    public bool right;

    /// <summary>
    /// Magazine size, taken from the inspector ammo value in Start and restored by Reload.
    /// </summary>
    int ammoMax;
    int hpMax;
    int _missRandomizer;
    Color _defaultColor;
    
    public UnityEvent OnRespawnEvent;
    public UnityEvent OnMissEvent;
    /// <summary>
    /// Set when a reload starts. While it is true, AnimLogic changes no animation, so Reload can
    /// play; only ChangeSpeedValue with a non-zero value clears it.
    /// </summary>
    bool kick;
    [HideInInspector]
    public bool dialog;

    public void ChangeDialogState(bool State)
    {
        dialog = State;
    }
    public void DialogStart()
    {
        dialog = true;
    }
    /// <summary>
    /// AnimLogic rewrites Speed every frame, so a value set here lasts only until its next call.
    /// </summary>
    public void ChangeSpeedValue(float Value)
    {
        Speed = Value;
        if(Value != 0)
        {
            kick = false;
        }
    }
    public override void ChangeHealth(int ChangeValue)
    {
        if(Health > 0)
        {
            // Random.Range(0, 100) yields 0 to 99, so with MissChance 25 the rolls 0 to 24, a
            // quarter, miss and only raise OnMissEvent.
            _missRandomizer = Random.Range(0, 100);
            if (_missRandomizer >= MissChance)
            {
                base.ChangeHealth(ChangeValue);
                StartCoroutine(ChangeColor(HitColor, _defaultColor, 0.1f));
            }
            else
            {
                OnMissEvent.Invoke();
            }
        }        
        // Checked even after a miss or when already dead, so Die runs on every call while Health
        // is zero or below.
        if (Health <= 0)
        {
            Die();
        }
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spr = GetComponent<SpriteRenderer>();        
        // Captures inspector values before play changes them: ammo becomes the magazine size, and
        // the current sprite colour is the one the hit flash returns to.
        ammoMax = ammo;
        right = true;

        hpMax = Health;
        _defaultColor = spr.color;
    }

    void Update()
    {
        if(Health > 0)
        {
            if (!dialog)
            {
                MoveLogic();
                AnimLogic();
                FightLogic();
                ReloadingLogic();

                // A flip happens only when input points away from the facing held in right; in
                // gamepad mode the stick must be at least 0.3 from centre.
                if (PlayerPrefs.GetInt("JoyControl") == 0)
                {
                    if (right == true)
                    {
                        if (Input.GetAxis("Horizontal") < 0)
                        {
                            Flip();
                            right = false;
                        }
                    }
                    else if (right == false)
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
                    if (right == false)
                    {
                        if (Input.GetAxis("HorizontalJ") >= 0.3f)
                        {
                            Flip();
                            right = true;
                        }
                    }
                    else if (right == true)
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
                rb.velocity = new Vector2(0, 0);
                anim.Play("Stay");
            }
        }



    }

    /// <summary>
    /// Gamepad horizontal input under 0.3 in magnitude counts as zero, so 0.2 gives no sideways
    /// motion, while vertical input has no dead zone. Speed here is whatever AnimLogic set on the
    /// previous frame.
    /// </summary>
    void MoveLogic()
    {
        if (PlayerPrefs.GetInt("JoyControl") == 0)
        {
            float x = 0f;
            float y = 0f;

            x = Input.GetAxis("Horizontal");
            y = Input.GetAxis("Vertical");

            rb.velocity = new Vector2(x * Speed, y * Speed);
            
        }
        else
        {
            float x = 0f;
            float y = 0f;
            if (Mathf.Abs(Input.GetAxis("HorizontalJ")) >= 0.3f)
            {
                x = Input.GetAxis("HorizontalJ");
            }
            y = Input.GetAxis("VerticalJ");
            rb.velocity = new Vector2(x * Speed, y * Speed);

        }
    }
    void AnimLogic()
    {
        // Holds the player still while the Reload state plays and sets the walking speed of 1.5
        // otherwise.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Reload"))
        {
            Speed = 0f;
        }
        else
        {
            Speed = 1.5f;
        }
        if (!kick)
        {
            if (!fire)
            {
                // Vertical velocity picks the clip, so diagonal movement shows the up or down walk
                // and only pure sideways motion shows the side walk.
                if (rb.velocity.x != 0f || rb.velocity.y != 0f)
                {
                    if (rb.velocity.y == 0f)
                    {
                        anim.Play("Walk");
                    }
                    if (rb.velocity.y < 0f)
                    {
                        anim.Play("WalkDown");
                    }

                    if (rb.velocity.y > 0f)
                    {
                        anim.Play("WalkUp");
                    }
                    Walk = true;
                }

                else
                {
                    anim.Play("Stay");
                    Walk = false;
                }
            }
            else  //стрельба
            {
                if (rb.velocity.x != 0f || rb.velocity.y != 0f)
                {
                    if (rb.velocity.y == 0f)
                    {
                        anim.Play("ShotWalk");
                    }
                    if (rb.velocity.y < 0f)
                    {
                        anim.Play("ShotWalkDown");
                    }

                    if (rb.velocity.y > 0f)
                    {
                        anim.Play("ShotWalkUp");
                    }
                    Walk = true;
                }
                else
                {
                    anim.Play("Shot");
                    Walk = false;
                }


            }

        }
    }
    void FightLogic()
    {
        // fire follows the button from press to release and is forced false with an empty
        // magazine.
        if (ammo > 0)
        {
            if (PlayerPrefs.GetInt("JoyControl") == 0)
            {
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    fire = true;
                }
                if (Input.GetKeyUp(KeyCode.Mouse0))
                {
                    fire = false;
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.JoystickButton0))
                {
                    fire = true;
                }
                if (Input.GetKeyUp(KeyCode.JoystickButton0))
                {
                    fire = false;
                }
            }
        }
        else
        {
            fire = false;
        }
        // Shown as rounds left over magazine size, such as 3/6.
        AmmoUI.text = ammo.ToString() + "/" + ammoMax.ToString();
    }
    void ReloadingLogic()
    {
        if (PlayerPrefs.GetInt("JoyControl") == 0)
        {
            // An empty magazine starts the reload without any key press.
            if (Input.GetKeyDown(KeyCode.R) || ammo <= 0)
            {
                anim.Play("Reload");
                kick = true;
            }

        }
        else
        {
            if (Input.GetKeyDown(KeyCode.JoystickButton1) || ammo <= 0)
            {
                anim.Play("Reload");
                kick = true;
            }
        }
    }

    void Reload()
    {
        ammo = ammoMax;
    }
    /// <summary>
    /// Spends one round for each bullet spawned at ShotPos with the player's rotation, and spawns
    /// nothing when ammo is zero.
    /// </summary>
    void Shot()
    {
        if (ammo > 0)
        {
            Instantiate(Bullet, ShotPos.transform.position, transform.rotation);
            ammo--;
        }
    }

    public void RespawnTimer(float timer)
    {
        // Invoke finds Respawn by name, so renaming that method stops the respawn.
        Invoke("Respawn", timer);
    }
    void Respawn()
    {
        OnRespawnEvent.Invoke();        
    }
    /// <summary>
    /// Stops the body and plays the animation; Update ignores input once Health is zero or below.
    /// </summary>
    public void Die()
    {
        rb.velocity = new Vector2(0, 0);
        anim.Play("Dead");
    }
}
