using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class night : MonoBehaviour
{
    public UnityEvent NextDayEndEvent; //this is a event // when is used. player goes to besitting and the next day is 2, the information lenght gets incresed
    public UnityEvent OnNightEndEvent;//if the night is ended, the new information will get turn on
    public UnityEvent OnLoseEvent; // this is event is used when the player is late 1 minute or other events like killing or just like gets shock
    public time TimeStarted;//this is used to start timer that the player have a lot of time to work.
    [HideInInspector]
    public bool swipe;
    public void OnNightEnd()//when the all info is readed. this codes will be start
    {
        // Runs the night-end listeners before the timer starts and this object is turned off.
        OnNightEndEvent.Invoke();
        TimeStarted.StartTimer();
        this.gameObject.SetActive(false);
        swipe = false;
    }

    public void SwipeDay()//player is going to the sittign and is swiping the day by day adding.//// to use in use as button to trigger
    {
        swipe = true;
        NextDayEndEvent.Invoke();
        // A missing "day" key reads as 0, so the first swipe saves day 1.
        PlayerPrefs.SetInt("day", PlayerPrefs.GetInt("day") + 1);//next information
    }

    public void Lose()
    {
        SceneManager.LoadScene("MainMenu");
    }

}
