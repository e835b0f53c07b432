using UnityEngine;

public class CameraMovementVertical : MonoBehaviour
{
    [SerializeField] float MaxY;
    [SerializeField] float MinY;
    [SerializeField] float Speed;
    [SerializeField] GameObject Target;

    private void Update()
    {
        // Snaps to the target's height first and then clamps it to MinY..MaxY. Inside that range,
        // MoveTowards only closes x, and the camera keeps its own z.
        transform.position = new Vector3(transform.position.x, Target.transform.position.y,transform.position.z);
        if (transform.position.y >= MinY && transform.position.y <= MaxY)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(Target.transform.position.x, transform.position.y, transform.position.z),
                Time.deltaTime * Speed);
            
        }
        else
        {
            if (transform.position.y <= MinY)
            {
                transform.position = new Vector3(transform.position.x, MinY, transform.position.z);
            }
            else if (transform.position.y >= MaxY)
            {
                transform.position = new Vector3(transform.position.x, MaxY, transform.position.z);
            }
        }
    }
}
