/*
 * Deals MainGo's DamagePower, read once in Start, to a touching collider tagged EnemyTag. It hits
 * once per raised damageToEnemy flag, and clears the flag after each hit so staying in the trigger
 * does not repeat the damage.
 */
using UnityEngine;

public class MeleeWeapon : MonoBehaviour
{
    [SerializeField] private string EnemyTag;
    [SerializeField] private LifeCreature MainGo;
    [SerializeField] private AudioSource AS;

    private int _damage;

    private void Start()
    {
        _damage = MainGo.DamagePower;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == EnemyTag)
        {
            if (MainGo.damageToEnemy)
            {
                collision.GetComponent<LifeCreature>().ChangeHealth(-_damage);
                MainGo.damageToEnemy = false;
                print("fuck you");
                AS.Play();
            }
        }
    }
}
