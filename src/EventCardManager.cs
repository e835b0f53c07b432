/*
 * Every TimerEvent seconds a self-restarting coroutine raises OnHappendEvents, but only while
 * NightGo is active. OnHappendEvent draws a random card, stores its dialog index and money and
 * reputation deltas, and shows the matching catscene1 line. ChangeValues then adds the stored
 * deltas to the PlayerPrefs totals, so it applies whichever card was drawn last.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EventCardManager : MonoBehaviour
{
    [SerializeField] private float TimerEvent;
    [SerializeField] private GameObject NightGo;
    [SerializeField] private Text TextEvent;
    [SerializeField] private EventCard[] EventCards = new EventCard[3];
    public UnityEvent OnHappendEvents;

    private langSystem lang = new langSystem();
    private int _numberDialog;
    private int _moneyChange;
    private int _reputationChange;

    private EventCard _selectedCard;

    public void OnHappendEvent()
    {
        CardSelection();
        ReadingCard();
        TextEvent.text = lang.lng.catscene1[_numberDialog];
    }

    public void ChangeValues()
    {
        // Missing keys read as zero, so the first call stores just the delta.
        PlayerPrefs.SetFloat("reputation", PlayerPrefs.GetFloat("reputation") + _reputationChange);
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + _moneyChange);
    }

    private void Start()
    {
        lang.LangLoad();
        StartCoroutine(EventTimer());
    }

    private void CardSelection()
    {
        // The int overload of Random.Range excludes the upper bound, so with three cards the index
        // is 0, 1 or 2.
        _selectedCard = EventCards[Random.Range(0, EventCards.Length)];
    }

    private void ReadingCard()
    {
        _numberDialog = _selectedCard.NumberDialog;
        _moneyChange = _selectedCard.MoneyChange;
        _reputationChange = _selectedCard.ReputationChange;
    }

    private IEnumerator EventTimer()
    {
        yield return new WaitForSeconds(TimerEvent);
        if (NightGo.active)
        {
            OnHappendEvents.Invoke();
        }
        // Starting a fresh coroutine after each wait keeps the check repeating for the life of the
        // object.
        StartCoroutine(EventTimer());
    }
}

[System.Serializable]
public class EventCard
{
    public int NumberDialog;
    public int MoneyChange;
    public int ReputationChange;
}
