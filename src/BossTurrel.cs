/*
 * Turret that turns to face PlayerGo along x. Fire spawns _bullet at _shotPos using the turret's
 * own rotation.
 */
using UnityEngine;

public class BossTurrel : LifeCreature
{
    [SerializeField] GameObject _bullet;
    [SerializeField] Transform _shotPos;
    [SerializeField] GameObject PlayerGo;
    /// <summary>
    /// Holds the current facing, so rotation is rewritten only when the player crosses to the other
    /// side.
    /// </summary>
    bool right = true;
    public void Fire()
    {
        Instantiate(_bullet, _shotPos.transform.position, transform.rotation);
    }
    private void Update()
    {     
        // Equal x matches neither check and keeps the current facing.
        if (PlayerGo.transform.position.x > transform.position.x && !right)
        {
            
            transform.rotation = new Quaternion(0,0,0,0);
            right = true;
        }
        if (PlayerGo.transform.position.x < transform.position.x && right)
        {
            transform.rotation = new Quaternion(0, -180, 0, 0);
            right = false;
        }
    }
}
