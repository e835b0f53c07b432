/*
 * Moves a character freely on both keyboard axes and picks its animations from the resulting
 * velocity.
 */
using UnityEngine;

public class player : LifeCreature
{
    bool move;
    bool up;

    void Start()
    {
        start();
    }

    void Update()
    {
        MoveLogic();
        AnimLogic();
    }

    #region Universal methods
    void MoveLogic()
    {
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");
        // Both axes apply together, so holding up and right moves diagonally at Speed on each
        // axis.
        rb.velocity = new Vector2(x * Speed, y * Speed);
    }
    /// <summary>
    /// up remembers the last vertical direction. Sideways motion reuses that up or down clip and
    /// mirrors the sprite with flipX, and standing still shows the matching stay pose. Before any
    /// vertical move up is false, so the first idle pose is stayDown.
    /// </summary>
    void AnimLogic()
    {
        if (rb.velocity.y > 0f)
        {
            anim.Play("moveUp");
            up = true;
        }
        if (rb.velocity.y < 0f)
        {
            anim.Play("moveDown");
            up = false;
        }
        if (rb.velocity.x != 0f)
        {
            if (up == true)
            {
                if (rb.velocity.x > 0f)
                {
                    spr.flipX = false;
                    anim.Play("moveUp");
                }
                if (rb.velocity.x < 0f)
                {
                    spr.flipX = true;
                    anim.Play("moveUp");
                }
            }
            else
            {
                if (rb.velocity.x > 0f)
                {
                    spr.flipX = false;
                    anim.Play("moveDown");
                }
                if (rb.velocity.x < 0f)
                {
                    spr.flipX = true;
                    anim.Play("moveDown");
                }
            }

        }
        if (rb.velocity.y == 0f && rb.velocity.x == 0f)
        {
            if (up == true)
            {
                anim.Play("stayUp");
            }
            else
            {
                anim.Play("stayDown");
            }
        }
    }    
    #endregion
}
