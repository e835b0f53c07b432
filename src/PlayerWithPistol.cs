using UnityEngine;

/// <summary>
/// Player with a pistol, whose state FriendNpc copies: Walk, kick, right and dialog.
/// </summary>
public class PlayerWithPistol : LifeCreature
{
    [HideInInspector]
    public bool Walk;
    [HideInInspector]
    public bool dialog;
    [HideInInspector]
    public bool kick;
    [HideInInspector]
    public bool right;

    public void ChangeDialogState(bool State)
    {
        dialog = State;
    }

    void Start()
    {
        start();
        right = true;
    }

    void Update()
    {
        if (dialog)
        {
            rb.velocity = new Vector2(0, 0);
            return;
        }
        bool joy = PlayerPrefs.GetInt("JoyControl") != 0;
        float x = Input.GetAxis(joy ? "HorizontalJ" : "Horizontal");
        // As the gun player: the stick's horizontal axis has a 0.3 dead zone.
        if (joy && Mathf.Abs(x) < 0.3f)
        {
            x = 0;
        }
        rb.velocity = new Vector2(x * Speed, Input.GetAxis(joy ? "VerticalJ" : "Vertical") * Speed);
        Walk = rb.velocity.x != 0f || rb.velocity.y != 0f;

        // kick follows the attack button being held.
        KeyCode attack = joy ? KeyCode.JoystickButton0 : KeyCode.Mouse0;
        if (Input.GetKeyDown(attack))
        {
            kick = true;
        }
        if (Input.GetKeyUp(attack))
        {
            kick = false;
        }

        if (right ? x < 0 : x > 0)
        {
            Flip();
            right = !right;
        }
    }
}
