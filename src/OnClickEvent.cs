/*
 * Raises OnClick on a mouse press on the collider, or on gamepad button 0 while a
 * CursorMenu-tagged collider is inside this trigger; stay tracks that overlap between the enter
 * and exit callbacks.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnClickEvent : MonoBehaviour
{
    public UnityEvent OnClick;

    bool stay;

    public void DestroyGo()
    {
        Destroy(gameObject);
    }

    void OnMouseDown()
    {
        OnClick.Invoke();
    }
    void Update()
    {
        if(stay && Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            OnClick.Invoke();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "CursorMenu")
        {
            stay = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "CursorMenu")
        {
            stay = false;
        }
    }
}
