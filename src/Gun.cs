/*
 * Fires Bullet from ShotPos while the Fire1 axis reads exactly 1, one shot every ShotSpeed
 * seconds. The shooting flag keeps FixedUpdate from starting a second coroutine. The coroutine
 * clears the flag once the loop ends on release, so the next press starts firing again.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
    [SerializeField] private GameObject Bullet;
    [SerializeField] private Transform ShotPos;
    public int Damage;
    public float ShotSpeed;
    [HideInInspector]
    public bool NeedShoot;
    private bool shooting;

    private void FixedUpdate()
    {
        if (Input.GetAxis("Fire1") == 1)
        {
            if (!shooting)
            {
                StartCoroutine(Shot());
                shooting = true;
            }
        }
    }

    System.Collections.IEnumerator Shot()
    {
        while (Input.GetAxis("Fire1") == 1)
        {
            Instantiate(Bullet, ShotPos.transform.position, ShotPos.transform.rotation);
            yield return new WaitForSeconds(ShotSpeed);
        }

        if (Input.GetAxis("Fire1") != 1)
        {
            StopAllCoroutines();
            shooting = false;
        }
    }
}
