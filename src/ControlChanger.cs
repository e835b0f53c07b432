/*
 * Keeps a UI Toggle matched to the saved "ControlMouse" preference. Start turns it on only when
 * the stored value is 1, and ControlChange stores 1 or 0 for the new state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlChanger : MonoBehaviour
{
    Toggle tg;

    private void Start()
    {
        tg = GetComponent<Toggle>();
        if (PlayerPrefs.HasKey("ControlMouse"))
        {
            if (PlayerPrefs.GetInt("ControlMouse") == 1)
            {
                tg.isOn = true;
            }
            else
            {
                tg.isOn = false;
            }
        }
        else
        {
            // With no saved key, the toggle defaults to off.
            tg.isOn = false;
        }
    }
    public void ControlChange(bool change)
    {
        if (change)
        {
            PlayerPrefs.SetInt("ControlMouse", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ControlMouse", 0);
        }

    }
}
