/*
 * On even days a mission timer counts FixedUpdate steps. At 3000 it shows the current mission's
 * dialog button, raises OnNeedMissiomEvent, advances and saves MissionNumber, and starts a phone
 * timer. When the phone timer reaches MaxTimerPhone, it raises OnPhoneEvent, passes the mission
 * just given to Frenk and hides that mission's button.
 */
using UnityEngine;
using UnityEngine.Events;

public class MissionManager : MonoBehaviour
{
    [SerializeField] UnityEvent OnNeedMissiomEvent;
    [SerializeField] UnityEvent OnPhoneEvent;
    [SerializeField] int NumberMission;
    [SerializeField] GameObject[] ButtonsForDialog = new GameObject[4];
    [SerializeField] FrenkBar Frenk;
    [SerializeField] int MaxTimerPhone;
    [SerializeField] GameObject leo;

    private bool TimerPhone;
    private int TimerPhoneInt;
    private bool Timer;
    private int TimerInt;


    public void StartTimer()
    {
        Timer = true;
    }

    public void StopPhoneTimer()
    {
        TimerPhone = false;
    }
    void TimerMission()
    {
        if (PlayerPrefs.GetInt("day") % 2 == 0)
        {
            if (Timer)
            {
                TimerInt += 1;
            }

            // 3000 steps is 60 seconds at Unity's default 0.02 s fixed step. NumberMission must be
            // a valid index into ButtonsForDialog here.
            if (TimerInt >= 3000)
            {
                ButtonsForDialog[NumberMission].gameObject.SetActive(true);
                OnNeedMissiomEvent.Invoke();
                NumberMission += 1;
                PlayerPrefs.SetInt("MissionNumber", NumberMission);
                TimerPhone = true;
                TimerInt = 0;
                Timer = false;
            }
        }
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("day") % 2 == 0)
        {
            StartTimer();
        }
        NumberMission = PlayerPrefs.GetInt("MissionNumber");
        print("Номер миссии - " + NumberMission);
        if (NumberMission == 3 || NumberMission == 6)
        {
            leo.SetActive(false);
        }
    }

    private void FixedUpdate()
    {
        TimerMission();

        if (TimerPhone)
        {
            TimerPhoneInt += 1;
        }
        if (TimerPhoneInt >= MaxTimerPhone && TimerPhone)
        {
            OnPhoneEvent.Invoke();
            // NumberMission was already incremented when the mission started, so minus one refers
            // back to that mission.
            Frenk.ChangeNumDialog(NumberMission - 1);
            ButtonsForDialog[NumberMission - 1].gameObject.SetActive(false);
            TimerPhone = false;
            TimerPhoneInt = 0;
        }
    }
}
