/*
 * Spawns a random prefab from people at posCreate, parented to this object, once every maxTimer
 * FixedUpdate steps. Start sets the counter to maxTimer, so the first spawn happens on the first
 * step.
 */
using UnityEngine;

public class manGener : MonoBehaviour
{
    public GameObject[] people = new GameObject[5];
    public bool goRight;
    public float speed;
    public int layer;
    public Transform posCreate;
    public int maxTimer;
    [SerializeField] private int timer;
    private bool create;
    [SerializeField] Transform PosForTracking;
    
    private void Start()
    {
        timer = maxTimer;
    }

    private void FixedUpdate()
    {
        if (!create)
        {
            timer += 1;
        }
        if (timer >= maxTimer)
        {
            timer = 0;
            create = true;
        }
        if (create)
        {
            Instantiate(people[UnityEngine.Random.RandomRange(0, people.Length)], posCreate.transform.position, transform.rotation, transform);
            create = false;

        }

        // Only x follows PosForTracking, and the spawned children move along with it because they
        // are parented here.
        transform.position = new Vector3(PosForTracking.transform.position.x, transform.position.y, transform.position.z);

    }
}
