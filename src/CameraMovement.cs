/*
 * Each frame, moves the camera to Target's x and keeps its own y and z.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField] GameObject Target;
    private void Update()
    {

        transform.position = new Vector3(Target.transform.position.x, transform.position.y, transform.position.z);
    }
}
