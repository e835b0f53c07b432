/*
 * Runs one bar customer. Start claims the first free seat in the parent BarManager and picks a
 * random drink, and SprPlayAnim index 3 then marks the customer seated. A seated customer served
 * through BuyFromButton trades PlayerPrefs stock of its drink for money and reputation. An
 * unserved one counts GoBackTimer down in FixedUpdate and leaves angry at zero. DestroyGo frees
 * the seat, and Update also removes the customer when the night screen is swiped.
 */
using UnityEngine;
using UnityEngine.Events;


public class BarCustomer : MonoBehaviour
{
    public string[] AllNameAlco = new string[3];

    [SerializeField]
    float ReputationPlus;
    [SerializeField]
    float ReputationMinus;             

    [SerializeField]
    int AlcoValue;
    [SerializeField]
    int Income;
    [SerializeField]
    float DrinkTimer;

    public string NameAlco;
    /// <summary>
    /// Counted down by one per fixed step, not per second: at a 0.02 s step, 100 lasts about 2 s.
    /// </summary>
    public float GoBackTimer;
    public UnityEvent OnBuyEvent;
    public UnityEvent OnBackEvent;
    public UnityEvent OnClickEvent;
    public UnityEvent OnAngryEvent;
    public UnityEvent OnSitEvent;

    [SerializeField]
    GameObject sprGo;
    [SerializeField]
    SpriteRenderer sprAlco;
    [SerializeField]
    Sprite whiskySpr;
    [SerializeField]
    Sprite bearSpr;
    [SerializeField]
    Sprite wineSpr;

    [SerializeField]
    AudioClip whiskiClip;
    [SerializeField]
    AudioClip bearClip;
    [SerializeField]
    AudioClip wineClip;
    AudioSource AS;

    BarManager manager;
    Animator anim;

    GameObject nightGo;
    night nightScr;

    bool isBuying;
    bool angry;
    bool sit;

    int numberPlace;
    FrenkBar PlayerScr;

    public void Flip()
    {
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }
    public void PlayAudio()
    {
        if(NameAlco == "whisky")
            AS.PlayOneShot(whiskiClip);
        else if (NameAlco == "bear")
            AS.PlayOneShot(bearClip);
        else if (NameAlco == "wine")
            AS.PlayOneShot(wineClip);
    }

    public void BuyFromButton()
    {
        print("фиксирую нажатие");
        // Needs a customer who is seated, not yet served and not angry, so each customer buys at
        // most once; without enough stock under the drink's key, only OnClickEvent fires.
        if (!isBuying && !angry && sit)
        {
            if (PlayerPrefs.GetInt(NameAlco) >= AlcoValue)
            {
                anim.Play("Drink");
                PlayerPrefs.SetInt(NameAlco, PlayerPrefs.GetInt(NameAlco) - AlcoValue);
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + Income);
                // Caps reputation at 15: at 14 with ReputationPlus 2 the sum 16 is over the cap,
                // so 15 is stored.
                if (PlayerPrefs.GetFloat("reputation") + ReputationPlus <= 15)
                {
                    PlayerPrefs.SetFloat("reputation", PlayerPrefs.GetFloat("reputation") + ReputationPlus);                    
                }
                else 
                {
                    PlayerPrefs.SetFloat("reputation", 15);                    
                }
                PlayAudio();
                OnBuyEvent.Invoke();
                isBuying = true;
            }
            else
            {
                OnClickEvent.Invoke();
            }
        }
    }
    /// <summary>
    /// Indices 0 to 4 pick a state on the sprite child's Animator, and other values do nothing.
    /// Index 3 also marks the customer seated, which starts the leave timer and allows buying.
    /// </summary>
    public void SprPlayAnim(int NumAnim)
    {
        switch (NumAnim)
        {           
            case 0:
                sprGo.GetComponent<Animator>().Play("GoUp");
                break;
            case 1:
                sprGo.GetComponent<Animator>().Play("Go");
                break;
            case 2:
                sprGo.GetComponent<Animator>().Play("GoDown");
                break;
            case 3:
                sprGo.GetComponent<Animator>().Play("Sit");
                OnSitEvent.Invoke();
                sit = true;
                break;
            case 4:
                sprGo.GetComponent<Animator>().Play("Drink");
                break;
        }
    }

    public void AlcoChanger()
    {
        // The int overload of Random.Range excludes its upper bound, so every entry can be drawn;
        // a name matching no case keeps the current sprite.
        NameAlco = AllNameAlco[Random.Range(0, AllNameAlco.Length)];
        switch(NameAlco)
        {
            case "whisky":
                sprAlco.sprite = whiskySpr;
                break;
            case "bear":
                sprAlco.sprite = bearSpr;
                break;
            case "wine":
                sprAlco.sprite = wineSpr;
                break;
        }
    }

    void Start()
    {
        nightGo = GameObject.Find("night");        
        anim = GetComponent<Animator>();
        AS = GetComponent<AudioSource>();
        manager = transform.parent.GetComponent<BarManager>();

        // Takes the first free slot and the Animator controller at the same index; manager was
        // read from the parent before the customer detaches. If even the last slot is taken, the
        // customer destroys itself.
        for (int i = 0; i < manager.Places.Length; i++)
        {
            if (!manager.Places[i])
            {
                anim.runtimeAnimatorController = manager.Anims[i];
                manager.Places[i] = true;
                transform.parent = null;
                numberPlace = i;
                break;
            }
            if (i == manager.Places.Length - 1)
            {
                Destroy(gameObject);
            }
        }
        PlayerScr = GameObject.Find("FrenkConf").GetComponent<FrenkBar>();
        AlcoChanger();
    }

    private void FixedUpdate()
    {
        if(!isBuying && sit)
        {
            if(GoBackTimer <= 0)
            {
                // Runs again on each fixed step while the customer stays unserved; the angry flag
                // limits the reputation loss to the first call.
                GoBackAngry();
            }
            GoBackTimer -= 1; 
        }
    }

    void Update()
    {
        // GameObject.Find returns only active objects, so the lookup repeats each frame until it
        // succeeds.
        if(nightGo == null)
        {
            nightGo = GameObject.Find("night");
            return;
        }
        else if(nightScr == null)
        {
            nightScr = nightGo.GetComponent<night>();
        }
        
        if(nightGo.active && nightScr.swipe)
        {
            Destroy(gameObject);
        }
    }

    void GoBackAngry()
    {
        if (!isBuying)
        {
            anim.Play("GoBack");
            OnAngryEvent.Invoke();
            if(!angry && PlayerScr.CanLostRep && PlayerPrefs.HasKey("reputation"))
            { 
                PlayerPrefs.SetFloat("reputation", PlayerPrefs.GetFloat("reputation") - ReputationMinus);
            }
            angry = true;
        }
    }
    void GoBack()
    {
        OnBackEvent.Invoke();
    }
    public void DestroyGo()
    {
        // Frees the seat claimed in Start so a later customer can take it.
        manager.Places[numberPlace] = false;
        Destroy(gameObject);
    }
}
