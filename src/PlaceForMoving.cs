using UnityEngine;
using UnityEngine.Events;
public class PlaceForMoving : MonoBehaviour
{
    public playerStreet PlayerStreet;
    public player Player;

    /// <summary>
    /// street is true when PlayerStreet is assigned and false otherwise, including when neither
    /// field is set.
    /// </summary>
    bool street;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerStreet != null)
        {
            street = true;
        }
        else if (Player != null)
        {
            street = false;
        }
    }
}
