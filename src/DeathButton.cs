/*
 * Checks each frame for joystick button 0 and raises OnClickEvent when it is pressed.
 */
using UnityEngine;
using UnityEngine.Events;

public class DeathButton : MonoBehaviour
{
    [SerializeField] UnityEvent OnClickEvent;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            OnClickEvent.Invoke();
        }
    }
}
