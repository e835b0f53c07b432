using UnityEngine;

/// <summary>
/// A house on the street. A door's OnOpenEvent calls Deliver, which completes the house only when
/// it needs a delivery.
/// </summary>
public class PostHouse : MonoBehaviour
{
    public bool Need;
    public bool Completed;

    public void Deliver()
    {
        if (Need)
        {
            Completed = true;
        }
    }
}
