/*
 * Follows Target in FixedUpdate. It locks x to the target's x and z to the target's z minus 10,
 * and eases y toward the target but never below MinY.
 */
using UnityEngine;

public class CameraShooter : MonoBehaviour
{
    [SerializeField] Transform Target;
    [SerializeField] float Speed;
    [SerializeField] float MinY;
    Vector3 targetVector;
    private void FixedUpdate()
    {
        targetVector = Target.transform.position;

        transform.position = new Vector3(targetVector.x, transform.position.y, targetVector.z - 10);
        if (transform.position.y >= MinY)
        {
            // In effect only y eases, because x and z are reset to the fixed offset at the start
            // of every step.
            transform.position = Vector3.MoveTowards(transform.position, targetVector,
                Time.deltaTime * Speed);
        }
        if (transform.position.y <= MinY)
        {
            // Holds the camera at MinY once the target drops below it.
            transform.position = new Vector3(targetVector.x, MinY, targetVector.z - 10);
        }
    }
}
