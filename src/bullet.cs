using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Projectile that moves Speed units along its local x every physics step. It is destroyed after
/// two seconds, on leaving the view, on touching a Platform, or on touching an object whose tag is
/// in TagObjects; that last case also applies Damage through the object's LifeCreature. OnDeadEvent
/// fires whenever the bullet is destroyed.
/// </summary>
public class bullet : MonoBehaviour
{
    [SerializeField] float Speed;
    [SerializeField] int Damage;
    [SerializeField] string[] TagObjects = new string[3];


    [Header("EVENTS")]
    public UnityEvent OnDeadEvent;

    [HideInInspector] public Rigidbody2D rb;
    [HideInInspector] public Animator anim;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        Destroy(gameObject, 2f);
    }
    private void FixedUpdate()
    {
        MoveLogic();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Platform")
        {
            Destroy(gameObject);
        }

        // An object with a matching tag needs a LifeCreature component to take the damage.
        for (int i = 0; i < TagObjects.Length; i++)
        {
            if (collision.gameObject.tag == TagObjects[i])
            {
                collision.gameObject.GetComponent<LifeCreature>().ChangeHealth(-Damage);
                Destroy(gameObject);

            }
        }
    }

   

    void MoveLogic()
    {
        // Translate works in local space, so a bullet spawned with a 180° y rotation travels left.
        transform.Translate(Speed, 0, 0);
    }
    private void OnDestroy()
    {
        OnDeadEvent.Invoke();
    }
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

}
