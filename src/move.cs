using UnityEngine;

public class move : MonoBehaviour
{
    public float speed = 0.02f;
    public bool goRight = true;
    [SerializeField] private float TimerMax = 100f;
    private float Timer;
    public bool people = false;
    void Start()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
        // Reads direction and speed from the parent manGener, so it must run before the parent is
        // cleared two lines below.
        goRight = transform.parent.GetComponent<manGener>().goRight;//this is code is making the food go left or right
        speed = transform.parent.GetComponent<manGener>().speed;
        // Unparenting keeps the food moving in world space instead of following the spawner.
        transform.parent = null;
        TimerMax = 300f;
        // Destroyed after 360 seconds even if it stays on screen.
        Destroy(gameObject, 360);
    }

    private void FixedUpdate()
    {
        if (goRight)
        {
            transform.position = transform.position + new Vector3(speed, 0, 0);
        }
        else
        {
            transform.position = transform.position - new Vector3(speed, 0, 0);
        }

        if (!_wasVisiable)
        {
            // Counts physics steps, not seconds; with the default 0.02 s step, 300 steps is about
            // 6 seconds.
            Timer++;
            if (Timer >= TimerMax)//If it is never seen for a certain amount of steps the hidden food gets destroyed
            {
                Destroy(gameObject);
            }
        }
    }
    private bool _wasVisiable;
    private void OnBecameVisible()
    {
        _wasVisiable = true;
    }
} 
