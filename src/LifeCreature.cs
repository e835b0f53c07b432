using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every creature that can be hurt: health, life, speed and damage, and the Rigidbody2D,
/// Animator and SpriteRenderer that the subclasses assign.
/// </summary>
public class LifeCreature : MonoBehaviour
{
    public int Health;
    public bool Life = true;
    public float Speed;
    public int DamagePower;
    /// <summary>
    /// Set during a swing by the swing's animation, the host's part; MeleeWeapon clears it on the
    /// first hit.
    /// </summary>
    [HideInInspector] public bool damageToEnemy;

    [HideInInspector] public Rigidbody2D rb;
    [HideInInspector] public Animator anim;
    [HideInInspector] public SpriteRenderer spr;

    public void start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spr = GetComponent<SpriteRenderer>();
    }

    public virtual void ChangeHealth(int ChangeValue)
    {
        Health += ChangeValue;
    }

    public IEnumerator ChangeColor(Color hit, Color back, float time)
    {
        spr.color = hit;
        yield return new WaitForSeconds(time);
        spr.color = back;
    }

    /// <summary>
    /// Turns about y between 0 (facing right) and 180 (facing left), so what it fires flies its way.
    /// </summary>
    public void Flip()
    {
        if (transform.rotation.y == 0)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public void FlipSpr()
    {
        spr.flipX = !spr.flipX;
    }
}
