/*
 * After StartMoving, moves the object toward the given Transform at Speed units per second, and
 * stops once it is within 0.1 of it on both x and y.
 */
using UnityEngine;
public class Implementer : MonoBehaviour
{
    public float Speed;
    [HideInInspector]
    public Transform pos1;
    private bool NeedMove;
    public void ChangeSpeed(float ValueSpeed)
    {
        Speed = ValueSpeed;
    }

    public void StartMoving(Transform position)
    {
        NeedMove = true;
        pos1 = position;
    }

    private void Update()
    {
        if (NeedMove)
        {
            transform.position = Vector3.MoveTowards(transform.position, pos1.transform.position, Time.deltaTime * Speed);
        }
        // The stop test ignores z, so a target at another depth still ends the move once x and y
        // are close.
        if (NeedMove && transform.position.x >= pos1.transform.position.x - 0.1f && transform.position.x <= pos1.transform.position.x + 0.1f
        && transform.position.y >= pos1.transform.position.y - 0.1f && transform.position.y <= pos1.transform.position.y + 0.1f)
        {
            NeedMove = false;
        }
    }
}
