using UnityEngine;

/// <summary>
/// Fades this object's AudioSource in from silence to its starting volume. It fades out when
/// StartDown is called or while the SceneLoader on the object tagged Dark reports GoDark.
/// </summary>
public class OneLevelSound : MonoBehaviour
{
    [SerializeField] float VolumeMax;
    [SerializeField] float SpeedVolumeChange;
    AudioSource AS;

    bool up;
    bool down;
    SceneLoader loader;
    public void StartUp()
    {
        up = true;
    }
    public void StartDown()
    {
        down = true;
    }

    private void Start()
    {
        // Replaces the Inspector value. At 0.002 per physics step, a volume of 0.5 takes 250
        // steps, or five seconds at the default 0.02 s step.
        SpeedVolumeChange = 0.002f;
        AS = GetComponent<AudioSource>();
        // The starting volume becomes the fade-in target before the source is muted.
        VolumeMax = AS.volume;
        AS.volume = 0;
        StartUp();
        loader = GameObject.FindGameObjectWithTag("Dark").GetComponent<SceneLoader>();
    }
    private void FixedUpdate()
    {
        GoUp();
        GoDown();
    }
    void GoUp()
    {
        
        if (up)
        {
            AS.volume += SpeedVolumeChange;
        }
        if (AS.volume >= VolumeMax)
        {
            up = false;
        }
    }
    void GoDown()
    {
        
        // GoDark lowers the volume on every step it is set, whether or not down is set.
        if (down || loader.GoDark)
        {
            AS.volume -= SpeedVolumeChange;
        }
        if (AS.volume <= 0)
        {
            down = false;
        }
    }
}
