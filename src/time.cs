using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The day timer: StartTimer, called when the night ends, waits TimeDay seconds and then fires
/// OnTimeEndEvent, which the scene wires to DaysScore.OnNextDay.
/// </summary>
public class time : MonoBehaviour
{
    [SerializeField] float TimeDay;
    public UnityEvent OnTimeEndEvent;

    public void StartTimer()
    {
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(TimeDay);
        OnTimeEndEvent.Invoke();
    }
}
