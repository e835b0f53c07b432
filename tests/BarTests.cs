/*
 * Drives the bar scripts frame by frame. The constructor builds a night object, a FrenkBar, a
 * guest prefab whose child holds the drink sprite, and a BarManager that spawns copies of that
 * guest about every second into two places. Each test then moves time on with Host.Run and
 * Host.Frame and reads the results back from PlayerPrefs keys such as whisky, money, reputation
 * and day, from animator states and from counters hooked onto UnityEvents. Whether night is active
 * decides what runs: guests come only while it is inactive, night events only while it is active.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 7 to 14: the bar, its guests, shop, day and night, events, missions and sound.</summary>
public class BarTests : SceneTest
{
    readonly GameObject nightGo;
    readonly BarManager bar;
    readonly BarCustomer prefab;
    readonly Sprite whisky = new Sprite();
    readonly AudioClip whiskyClip = Clip(1);

    public BarTests()
    {
        nightGo = Make<night>("night").gameObject;
        // Night starts inactive, the state in which the bar lets guests in.
        nightGo.SetActive(false);
        Make<FrenkBar>("FrenkConf").Set("CanvasList", new[] { new GameObject("Canvas") });
        prefab = Make<BarCustomer>("Guest", typeof(Animator), typeof(AudioSource));
        var drink = Make<Animator>("Drink").gameObject;
        // The drink becomes child 0 of the guest, which Serving reads with GetChild(0) to check
        // the shown sprite.
        drink.transform.parent = prefab.transform;
        prefab.AllNameAlco = new[] { "whisky" };
        prefab.GoBackTimer = 10;
        // These numbers drive the expected values below: a sale takes AlcoValue 2 from stock and
        // adds Income 10 to money, and a guest leaving angry takes ReputationMinus 2 off
        // reputation, 5 to 3 in Patience.
        prefab.Set("sprGo", drink).Set("sprAlco", drink.AddComponent<SpriteRenderer>()).Set("whiskySpr", whisky)
            .Set("whiskiClip", whiskyClip).Set("AlcoValue", 2).Set("Income", 10).Set("ReputationPlus", 3f).Set("ReputationMinus", 2f);
        Host.Prefab(prefab.gameObject);
        bar = Make<BarManager>("Bar").Set("PosSpawn", Make<Transform>("Door")).Set("night", nightGo).Set("timer", 1f)
            .Set("Guests", new[] { prefab.gameObject });
        bar.Places = new bool[2];
        // One controller per place: the guest in place 0 gets Anims[0], the guest in place 1 gets
        // Anims[1].
        bar.Anims = new[] { new RuntimeAnimatorController(), new RuntimeAnimatorController() };
    }

    /// <summary>Waits for the next guest the bar lets in, and names it.</summary>
    static BarCustomer NextGuest(string name)
    {
        // 1.04 s is a little over the one-second spawn timer, so one new guest has appeared.
        Host.Run(1.04f);
        var guest = GameObject.Find("Guest(Clone)");
        // Renaming makes the next Find("Guest(Clone)") match only a guest spawned after this one.
        guest.name = name;
        return guest.GetComponent<BarCustomer>();
    }

    static bool Playing(Component c, string state) => c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    [Fact]
    public void GuestsArrive()
    {
        var first = NextGuest("first");
        Assert.Equal(new[] { true, false }, bar.Places);
        Assert.Same(bar.Anims[0], first.GetComponent<Animator>().runtimeAnimatorController);
        Assert.Same(bar.Anims[1], NextGuest("second").GetComponent<Animator>().runtimeAnimatorController);
        // Both places are full, so even after 1.1 s no new copy exists.
        Host.Run(1.1f);
        Assert.Null(GameObject.Find("Guest(Clone)"));

        // One call frees every place: both entries go back to false.
        bar.ClearPlace();
        Assert.Equal(new[] { false, false }, bar.Places);
        // While night is active no guest comes even with free places; one second after night ends,
        // one does.
        nightGo.SetActive(true);
        Host.Run(1);
        Assert.Null(GameObject.Find("Guest(Clone)"));
        nightGo.SetActive(false);
        Host.Run(1);
        Assert.NotNull(GameObject.Find("Guest(Clone)"));
    }

    [Fact]
    public void Serving()
    {
        PlayerPrefs.SetInt("whisky", 3);
        PlayerPrefs.SetFloat("reputation", 14);
        var guest = NextGuest("first");
        int bought = 0, refused = 0;
        guest.OnBuyEvent.AddListener(() => bought++);
        guest.OnClickEvent.AddListener(() => refused++);
        Assert.Equal("whisky", guest.NameAlco);
        Assert.Same(whisky, guest.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);

        // Before SprPlayAnim(3) a purchase is ignored, so the stock stays at 3.
        guest.BuyFromButton();
        Assert.Equal(3, PlayerPrefs.GetInt("whisky"));
        guest.SprPlayAnim(3);
        // After SprPlayAnim(3) the sale goes through: whisky 3 − 2 = 1, money 0 + 10 = 10,
        // reputation 14 to 15, the whisky clip plays and OnBuyEvent fires once; a second purchase
        // by the same guest raises nothing more.
        guest.BuyFromButton();
        Assert.Equal(1, PlayerPrefs.GetInt("whisky"));
        Assert.Equal(10, PlayerPrefs.GetInt("money"));
        Assert.Equal(15f, PlayerPrefs.GetFloat("reputation"));
        Assert.Same(whiskyClip, guest.GetComponent<AudioSource>().lastPlayed);
        Assert.Equal(1, bought);
        guest.BuyFromButton();
        Assert.Equal(1, bought);

        // One whisky is left, fewer than AlcoValue 2, so the second guest is refused: OnClickEvent
        // fires while stock and money stay. Both guests feed the same refused counter, so the
        // total of 1 also shows the first guest's calls never raised it.
        var second = NextGuest("second");
        second.OnClickEvent.AddListener(() => refused++);
        second.SprPlayAnim(3);
        second.BuyFromButton();
        Assert.Equal(1, refused);
        Assert.Equal(1, PlayerPrefs.GetInt("whisky"));
        Assert.Equal(10, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void Patience()
    {
        // Added to the prefab before any guest spawns, so each copy carries the indicator and the
        // Image it fills.
        prefab.gameObject.AddComponent<AlcoIndicator>().Set("IndicatorImg", prefab.gameObject.AddComponent<Image>());
        PlayerPrefs.SetFloat("reputation", 5);
        var guest = NextGuest("first");
        int angry = 0;
        guest.OnAngryEvent.AddListener(() => angry++);
        guest.SprPlayAnim(3);
        Host.Run(0.1f);
        // With reputation 5 the guest's GoBackTimer is expected to be 5, not the prefab's 10, and
        // 0.1 s after SprPlayAnim(3) the indicator is half full.
        Assert.Equal(5, guest.GoBackTimer);
        Assert.Equal(0.5f, guest.GetComponent<Image>().fillAmount, 3);
        // By 0.4 s in all the guest turns to leave angry and reputation falls by ReputationMinus,
        // 5 to 3.
        Host.Run(0.3f);
        Assert.True(Playing(guest, "GoBack"));
        Assert.True(angry > 0);
        Assert.Equal(3f, PlayerPrefs.GetFloat("reputation"));

        // Destroy takes effect after a frame; then the guest compares equal to null and place 0 is
        // free again.
        guest.DestroyGo();
        Host.Frame();
        Assert.True(guest == null);
        Assert.False(bar.Places[0]);

        // After StartDialog an angry guest still leaves but reputation stays at 3.
        GameObject.Find("FrenkConf").GetComponent<FrenkBar>().StartDialog();
        var second = NextGuest("second");
        second.SprPlayAnim(3);
        Host.Run(0.4f);
        Assert.True(Playing(second, "GoBack"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("reputation"));
    }

    [Fact]
    public void Shop()
    {
        var shopGo = Make<Animator>("Shop").gameObject;
        var button = Make<buttonGame>("WhiskyButton", typeof(Text));
        button.ProductName = "whiskyOrder";
        button.cost = 40;
        button.value = 5;
        button.shopGo = shopGo;
        button.thtShop = button.GetComponent<Text>();
        var order = Make<orderContainer>("Orders");
        PlayerPrefs.SetInt("money", 100);
        PlayerPrefs.SetInt("whisky", 1);
        Host.Frame();

        // Each plus adds value 5 units at cost 40. Three presses give only 10 units for 80: the
        // third is not counted, and it would have raised the cost to 120 against 100 in money.
        button.plus();
        button.plus();
        button.plus();
        Assert.Equal("10", button.thtShop.text);
        Assert.Equal(80, PlayerPrefs.GetInt("cost"));
        button.minus();
        Assert.Equal("5", button.thtShop.text);
        // Confirming pays 40 (100 to 60), books 5 under whiskyOrder, and resets cost and the shown
        // count to 0.
        button.confrim();
        Assert.Equal(60, PlayerPrefs.GetInt("money"));
        Assert.Equal(5, PlayerPrefs.GetInt("whiskyOrder"));
        Assert.Equal(0, PlayerPrefs.GetInt("cost"));
        Assert.Equal("0", button.thtShop.text);
        // nextDay moves the order into stock, 1 + 5 = 6, and clears whiskyOrder.
        order.nextDay();
        Assert.Equal(6, PlayerPrefs.GetInt("whisky"));
        Assert.Equal(0, PlayerPrefs.GetInt("whiskyOrder"));

        // OpenList toggles: the first call plays Open, the second plays Close.
        button.OpenList();
        Assert.True(Playing(shopGo.transform, "Open"));
        button.OpenList();
        Assert.True(Playing(shopGo.transform, "Close"));
        button.opemShop();
        Assert.True(shopGo.activeSelf);
        button.shopClose();
        Assert.False(shopGo.activeSelf);
    }

    [Fact]
    public void DayAndNight()
    {
        var nightScr = nightGo.GetComponent<night>();
        var days = Make<DaysScore>("DaysScore");
        days.night = nightGo;
        nightScr.TimeStarted = Make<time>("DayTimer").Set("TimeDay", 2f);
        nightScr.TimeStarted.OnTimeEndEvent.AddListener(days.OnNextDay);
        int ended = 0, nextDay = 0;
        nightScr.OnNightEndEvent.AddListener(() => ended++);
        days.NextDayEvent.AddListener(() => nextDay++);
        nightGo.SetActive(true);
        Host.Frame();

        nightScr.OnNightEnd();
        Assert.Equal(1, ended);
        Assert.False(nightGo.activeSelf);
        // The day timer lasts 2 s: at 1.9 s nothing has happened, by 2.1 s night is back and
        // NextDayEvent has fired once.
        Host.Run(1.9f);
        Assert.Equal(0, nextDay);
        Host.Run(0.2f);
        Assert.True(nightGo.activeSelf);
        Assert.Equal(1, nextDay);

        // Guests arrived during the day; SwipeDay removes them by the next frame, and day reads 1.
        Assert.NotNull(GameObject.Find("Guest(Clone)"));
        nightScr.SwipeDay();
        Host.Frame();
        Assert.Null(GameObject.Find("Guest(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("day"));
        days.DayValueChange(2);
        Assert.Equal(3, PlayerPrefs.GetInt("day"));

        nightGo.SetActive(false);
        // With NightEnd set, OnNextDay still raises NextDayEvent but leaves night inactive.
        days.NightEnd = true;
        days.OnNextDay();
        Assert.False(nightGo.activeSelf);
        Assert.Equal(2, nextDay);
        // The MainMenu load takes effect at the end of the frame.
        nightScr.Lose();
        Host.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NightEvents()
    {
        PlayerPrefs.SetInt("money", 50);
        PlayerPrefs.SetFloat("reputation", 5.5f);
        var text = Make<Text>("EventText");
        var manager = Make<EventCardManager>("Events").Set("TimerEvent", 1f).Set("NightGo", nightGo).Set("TextEvent", text)
            .Set("EventCards", new[] { new EventCard { NumberDialog = 3, MoneyChange = -20, ReputationChange = 2 } });
        manager.OnHappendEvents.AddListener(manager.OnHappendEvent);
        // With night inactive 1.1 s passes with no event; once night is active, one second is
        // enough to show the card's text.
        Host.Run(1.1f);
        Assert.Equal("", text.text);
        nightGo.SetActive(true);
        Host.Run(1);
        Assert.Equal("The police came in and took a bribe.", text.text);

        // ChangeValues applies the card: money 50 − 20 = 30, reputation 5.5 + 2 = 7.5.
        manager.ChangeValues();
        Assert.Equal(30, PlayerPrefs.GetInt("money"));
        Assert.Equal(7.5f, PlayerPrefs.GetFloat("reputation"));
    }

    MissionManager MissionManager(GameObject[] buttons, GameObject leo)
    {
        var frenk = GameObject.Find("FrenkConf").GetComponent<FrenkBar>();
        return Make<MissionManager>("Missions").Set("ButtonsForDialog", buttons).Set("Frenk", frenk).Set("MaxTimerPhone", 10).Set("leo", leo);
    }

    [Fact]
    public void Missions()
    {
        PlayerPrefs.SetInt("day", 2);
        var buttons = new[] { new GameObject("Mission1"), new GameObject("Mission2") };
        foreach (var button in buttons) button.SetActive(false);
        var canvases = new[] { new GameObject("Dialog1"), new GameObject("Dialog2") };
        canvases[1].SetActive(false);
        var frenk = GameObject.Find("FrenkConf").GetComponent<FrenkBar>().Set("CanvasList", canvases);
        var missions = MissionManager(buttons, new GameObject("Leo"));
        int need = 0, phone = 0;
        ((UnityEvent)missions.Get("OnNeedMissiomEvent")).AddListener(() => need++);
        ((UnityEvent)missions.Get("OnPhoneEvent")).AddListener(() => phone++);
        PlayerPrefs.SetInt("MissionNumber", 1);

        // Nothing happens before 60 s. The frame that crosses it shows buttons[1], the button at
        // index MissionNumber, raises the need event and moves MissionNumber to 2; 0.2 s later the
        // phone event has fired and the button is hidden again.
        Host.Run(59.98f);
        Assert.Equal(0, need);
        Host.Frame();
        Assert.True(buttons[1].activeSelf);
        Assert.Equal(1, need);
        Assert.Equal(2, PlayerPrefs.GetInt("MissionNumber"));
        Host.Run(0.2f);
        Assert.Equal(1, phone);
        Assert.False(buttons[1].activeSelf);
        // StartDialog now shows the second canvas and clears CanLostRep.
        frenk.StartDialog();
        Assert.True(canvases[1].activeSelf);
        Assert.False(frenk.CanLostRep);
    }

    [Fact]
    public void MissionsWaitForAnEvenDayAndHideLeo()
    {
        // On day 1 with MissionNumber 3, after 60 s Leo is hidden and the button at index 3 stays
        // hidden, while on day 2 in Missions a button appears. The null entries only fill indices
        // 0 to 2.
        PlayerPrefs.SetInt("day", 1);
        PlayerPrefs.SetInt("MissionNumber", 3);
        var button = new GameObject("Mission4");
        button.SetActive(false);
        var leo = new GameObject("Leo");
        MissionManager(new[] { null, null, null, button }, leo);
        Host.Run(60.1f);
        Assert.False(leo.activeSelf);
        Assert.False(button.activeSelf);
    }

    [Fact]
    public void MusicAndSound()
    {
        var music = Make<MainBarMusic>("Music", typeof(AudioSource)).Set("AC", new[] { Clip(1) }).GetComponent<AudioSource>();
        var loader = Make<SceneLoader>("Dark").Set("FadeTime", 0.5f);
        loader.tag = "Dark";
        var level = Make<OneLevelSound>("LevelSound", typeof(AudioSource)).GetComponent<AudioSource>();
        // 0.1 is the level volume: it holds, StartDown fades it to 0 and StartUp restores it, each
        // within 2 s.
        level.volume = 0.1f;
        var sources = new[] { Make<AudioSource>("Click"), Make<AudioSource>("Door") };
        sources[1].clip = Clip(1);
        var player = Make<AsPlayer>("AsPlayer").Set("AS", sources);

        Host.Frame();
        Assert.True(music.isPlaying);
        Host.Run(1.5f);
        Assert.True(music.isPlaying);
        Host.Run(2);
        Assert.Equal(0.1f, level.volume, 2);
        level.GetComponent<OneLevelSound>().StartDown();
        Host.Run(2);
        Assert.Equal(0f, level.volume);
        level.GetComponent<OneLevelSound>().StartUp();
        Host.Run(2);
        Assert.Equal(0.1f, level.volume, 2);

        player.PlayAS(1);
        Assert.True(sources[1].isPlaying);
        Assert.False(sources[0].isPlaying);

        // LoadScene sets GoDark and starts a fade; 0.2 s in, the level volume is already below
        // 0.1, and by 0.5 s, the FadeTime, Street is the active scene.
        loader.LoadScene("Street");
        Assert.True(loader.GoDark);
        Host.Run(0.2f);
        Assert.True(level.volume < 0.1f);
        Host.Run(0.3f);
        Assert.Equal("Street", SceneManager.GetActiveScene().name);
    }
}
