/*
 * Fires OnOpenEvent once when the door has been clicked and an object tagged Player is inside its
 * trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class DoorStreet : MonoBehaviour
{
    [SerializeField] bool isSelected;

    public UnityEvent OnOpenEvent;
    bool isUse;
    /// <summary>
    /// isUse blocks repeat invokes while the player stays inside. Leaving the trigger clears both
    /// flags, so a new click is needed.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {

        if (collision.tag == "Player" && isSelected == true && isUse == false)
        {
            OnOpenEvent.Invoke();
            isUse = true;
        }

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isSelected = false;
            isUse = false;
        }
    }

    private void OnMouseDown()
    {
        isSelected = true;
        isUse = false;
    }
}
