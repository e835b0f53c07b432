using UnityEngine;

/// <summary>
/// While a joystick with a name longer than two characters is connected, shows a sprite cursor
/// moved by gamepad axes and hides the system cursor. Otherwise it makes the sprite transparent and
/// shows the mouse cursor.
/// </summary>
public class MiniGameCursor : MonoBehaviour
{
    [SerializeField] float Speed;
    SpriteRenderer spr;
    Rigidbody2D rb;
    bool wasConnect;

    private void Start()
    {
        spr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();


    }
    private void FixedUpdate()
    {


        if (Input.GetJoystickNames().Length != 0)
        {
            wasConnect = true;
        }
        else
        {
            wasConnect = false;
        }

        if (wasConnect)
        {
            // Checks only the first listed joystick; an entry with a short or empty name counts as
            // not connected.
            if (Input.GetJoystickNames()[0].Length > 2)
            {
                spr.color = new Color(1, 1, 1, 1);
                Cursor.visible = false;

                MoveLogic();
            }
            else
            {
                spr.color = new Color(0, 0, 0, 0);
                Cursor.visible = true;
            }
        }
        else
        {
            spr.color = new Color(0, 0, 0, 0);
            Cursor.visible = true;
        }
    }
    private void MoveLogic()
    {
        float moveX = 0;
        float moveY = 0;
        // Treats horizontal input under 0.3 in size as zero; vertical input has no such dead zone.
        if (Mathf.Abs(Input.GetAxis("HorizontalJ")) >= 0.3f)
        {
            moveX = Input.GetAxis("HorizontalJ");
        }
        moveY = Input.GetAxis("VerticalJ");

        rb.velocity = new Vector2(moveX * Speed, moveY * Speed);

    }
}
