/*
 * OnNextDay shows the night object unless NightEnd is set, then raises NextDayEvent.
 * DayValueChange adds to the saved "day" count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DaysScore : MonoBehaviour
{
    public bool NightEnd;
    public GameObject night;
    public UnityEvent NextDayEvent;
    public void OnNextDay()
    {
        if (NightEnd == false)
        {
            night.gameObject.active = true;
        }
        NextDayEvent.Invoke();
    }
    public void DayValueChange(int Value)
    {
        // A missing key reads as 0, so the first call stores Value itself.
        PlayerPrefs.SetInt("day", PlayerPrefs.GetInt("day") + Value);
          
    }
}
