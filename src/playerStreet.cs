/*
 * Moves a street character one axis at a time and picks walk and idle animations from the last
 * direction. While dialog is set or the PlayerPrefs "isPaused" key is non-zero, Update only holds
 * the body still. Otherwise it turns the sprite, reads gamepad button 1 into OnBPress, then runs
 * AnimLogic before MoveLogic. The dialog methods let other objects stop and release the character.
 */
using UnityEngine;
using UnityEngine.Events;


public class playerStreet : LifeCreature
{
    bool right;
    bool move;
    public bool dialog;
    /// <summary>
    /// Last facing used for idle poses: 0 side, 1 down, 2 up.
    /// </summary>
    int _movingId;

    [SerializeField]
    UnityEvent OnBPress;
    void Start()
    {
        start();
        right = true;
    }
    void Update()
    {
        
        if (!dialog && PlayerPrefs.GetInt("isPaused") == 0)
        {
            if(PlayerPrefs.GetInt("JoyControl") == 0) 
            {
                if (right == true)
                {
                    if (Input.GetAxis("Horizontal") < 0)
                    {
                        FlipSpr();
                        right = false;
                    }

                }
                else if (right == false)
                {
                    if (Input.GetAxis("Horizontal") > 0)
                    {
                        FlipSpr();
                        right = true;
                    }
                }

            }
            else
            {
                // In gamepad mode the stick must pass 0.3 before the sprite turns, and button 1
                // raising OnBPress is read only in this mode.
                if (right == false)
                {
                    if (Input.GetAxis("HorizontalJ") > 0.3f)
                    {
                        FlipSpr();
                        right = true;
                    }
                }
                else if (right == true)
                {
                    if (Input.GetAxis("HorizontalJ") < -0.3f)
                    {
                        FlipSpr();
                        right = false;
                    }
                }
                if (Input.GetKeyDown(KeyCode.JoystickButton1))
                {
                    OnBPress.Invoke();
                }
            }
            // AnimLogic runs first, so in gamepad mode it reads the velocity that MoveLogic set on
            // the previous frame.
            AnimLogic();
            MoveLogic();                   
        }
        else
        {
            rb.velocity = new Vector2(0, 0);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            move = false;
        }
    }

    /// <summary>
    /// Plays the idle pose for the last direction whatever state is passed, so both entering and
    /// leaving dialog stop the walk clip.
    /// </summary>
    public void DialogChangeState(bool DialogState)
    {
        dialog = DialogState;

        if(_movingId == 0) //вправо
        {
            anim.Play("Stay");
        }
        else if (_movingId == 2) //вверх
        {
            anim.Play("StayUp");
        }
        else if (_movingId == 1) //вниз
        {
            anim.Play("StayDown");
        }
    }

    /// <summary>
    /// A value of 1 enters dialog and plays Dostavka; any other value releases the character.
    /// </summary>
    public void DialogChangeStateInt(int ChangeState)
    {
        if(ChangeState == 1)
        {
            dialog = true;
            anim.Play("Dostavka");
        }
        else
        {
            dialog = false;
        }
    }

    void MoveLogic()
    {

        if (PlayerPrefs.GetInt("JoyControl") == 0)
        {
            float x = 0f;
            float y = 0f;
            // y is still 0 here, so horizontal input is always read. Vertical input is used only
            // when horizontal is exactly 0, so Horizontal 0.5 with Vertical 1 gives a velocity of
            // (0.5 * Speed, 0).
            if (y == 0f)
            {
                x = Input.GetAxis("Horizontal");
            }
            if (x == 0f)
            {
                y = Input.GetAxis("Vertical");
            }
            rb.velocity = new Vector2(x * Speed, y * Speed);
        }
        else
        {
            float x = 0f;
            float y = 0f;
            // The larger stick axis wins: horizontal also needs at least 0.3, while vertical only
            // needs to be strictly larger. At (0.2, 0.1) horizontal wins but is under 0.3, so the
            // body stops, and equal magnitudes also give no motion.
            if (Mathf.Abs(Input.GetAxis("HorizontalJ")) > Mathf.Abs(Input.GetAxis("VerticalJ")) && Mathf.Abs(Input.GetAxis("HorizontalJ")) >= 0.3f)
            {
                x = Input.GetAxis("HorizontalJ");                
            }
            if (Mathf.Abs(Input.GetAxis("HorizontalJ")) < Mathf.Abs(Input.GetAxis("VerticalJ")) )
            {
                y = Input.GetAxis("VerticalJ");                
            }
            rb.velocity = new Vector2(x * Speed, y * Speed);
        }


    }
    void AnimLogic()
    {
        if (!dialog)
        {
            if(PlayerPrefs.GetInt("JoyControl") == 0)
            {
                if (Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f)
                {
                    // The vertical clips need horizontal at exactly 0; the third test catches
                    // sideways and diagonal input, matching MoveLogic, where horizontal wins.
                    if (Input.GetAxis("Vertical") > 0f && Input.GetAxis("Horizontal") == 0f)
                    {
                        anim.Play("WalkUp");
                        _movingId = 2; //вверх
                    }
                    if (Input.GetAxis("Vertical") < 0f && Input.GetAxis("Horizontal") == 0f)
                    {
                        anim.Play("WalkDown");
                        _movingId = 1; //вниз
                    }
                    if (Input.GetAxis("Vertical") == 0f || Input.GetAxis("Horizontal") != 0f)
                    {
                        anim.Play("Walk");
                        _movingId = 0; //вправо
                    }
                }
                else
                {
                    // Once input is released, the idle pose of the last direction is shown.
                    if (_movingId == 0) //вправо
                    {
                        anim.Play("Stay");
                    }
                    else if (_movingId == 2) //вверх
                    {
                        anim.Play("StayUp");
                    }
                    else if (_movingId == 1) //вниз
                    {
                        anim.Play("StayDown");
                    }

                }
            }
            else
            {
                if (rb.velocity.x != 0f || rb.velocity.y != 0f)
                {
                    // Later tests override earlier ones, so any sideways velocity ends on the side
                    // walk.
                    if (rb.velocity.y > 0f)
                    {
                        anim.Play("WalkUp");
                        _movingId = 2; //вверх
                    }
                    if (rb.velocity.y < 0f)
                    {
                        anim.Play("WalkDown");
                        _movingId = 1; //вниз
                    }
                    if (rb.velocity.x != 0f)
                    {
                        anim.Play("Walk");
                        _movingId = 0; //вправо
                    }
                }
                else
                {
                    if (_movingId == 0) //вправо
                    {
                        anim.Play("Stay");
                    }
                    else if (_movingId == 2) //вверх
                    {
                        anim.Play("StayUp");
                    }
                    else if (_movingId == 1) //вниз
                    {
                        anim.Play("StayDown");
                    }

                }
            }
           
        }

    }


}
