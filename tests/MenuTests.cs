using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 6: menu, language, dialogue, controls, pause and newspaper.</summary>
public class MenuTests : SceneTest
{
    static Pause MakePause()
    {
        var pause = Make<Pause>("Pause").Set("PauseMenu", new GameObject("PauseMenu")).Set("Options", new GameObject("Options"))
            .Set("JoyControl", Make<Toggle>("JoyToggle"));
        pause.Mixer = new AudioMixer();
        pause.SfxSlider = Make<Slider>("Sfx");
        pause.sl_music = Make<Slider>("Music");
        return pause;
    }

    static Text Text(Component c) => c.GetComponent<Text>();

    [Fact]
    public void MainMenu()
    {
        // Progress keys are set to 5 so NewGame can be seen to delete them while keeping "lang".
        foreach (var key in new[] { "LastLevel", "MissionNumber", "money", "day", "whisky", "wine", "bear", "JoyControl" })
        {
            PlayerPrefs.SetInt(key, 5);
        }
        PlayerPrefs.SetString("lang", "RU");
        var button = Make<MenuButton>("NewGame", typeof(Image), typeof(Button));
        button.RuSpr = new Sprite();
        button.EnSpr = new Sprite();
        int clicks = 0;
        button.GetComponent<Button>().onClick.AddListener(() => clicks++);
        var pause = MakePause();
        Host.Frame();
        Assert.Same(button.RuSpr, button.GetComponent<Image>().sprite);
        // Any language other than RU shows the EN sprite.
        PlayerPrefs.SetString("lang", "DE");
        Host.Frame();
        Assert.Same(button.EnSpr, button.GetComponent<Image>().sprite);

        // The joystick button clicks only while a CursorMenu collider is over the button.
        Press(KeyCode.JoystickButton0);
        Assert.Equal(0, clicks);
        var cursor = Make<BoxCollider2D>("Cursor");
        cursor.tag = "CursorMenu";
        button.gameObject.SendMessage("OnTriggerEnter2D", cursor);
        Press(KeyCode.JoystickButton0);
        Assert.Equal(1, clicks);

        pause.Paused();
        // CloseGame clears the pause flag that Paused set.
        button.CloseGame();
        Assert.Equal(0, PlayerPrefs.GetInt("isPaused"));
        button.MainMenu();
        Host.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        button.NewGame();
        Host.Frame();
        Assert.Equal("GiveNewspaper", SceneManager.GetActiveScene().name);
        foreach (var key in new[] { "LastLevel", "MissionNumber", "money", "day", "whisky", "wine", "bear" })
        {
            Assert.False(PlayerPrefs.HasKey(key));
        }
        Assert.Equal("DE", PlayerPrefs.GetString("lang"));
    }

    [Fact]
    public void Language()
    {
        var text = Make<default_text>("Title", typeof(Text));
        var changer = Make<LngChanger>("Changer");
        Host.Frame();
        Assert.Equal("Good evening. The bar is open.", Text(text).text);
        changer.ChangeLng("RU");
        Host.Frame();
        Assert.Equal("Добрый вечер. Бар открыт.", Text(text).text);
        Assert.Equal("RU", PlayerPrefs.GetString("lang"));
        // ChangeLng stores the choice in "lang", and number_json picks the entry shown.
        changer.ChangeLng("EN");
        text.number_json = 1;
        Host.Frame();
        Assert.Equal("A guest is waiting for a drink.", Text(text).text);

        var lang = new langSystem();
        // Both language files must hold 5 catscene1 and 2 catscene2 entries.
        foreach (var name in new[] { "RU", "EN" })
        {
            changer.ChangeLng(name);
            lang.LangLoad();
            Assert.Equal(5, lang.lng.catscene1.Length);
            Assert.Equal(2, lang.lng.catscene2.Length);
        }
    }

    static ffff Line(Dialog one, string name, int number)
    {
        var line = Make<ffff>(name, typeof(Text));
        line.numberDialog = number;
        line.One = one.gameObject;
        line.transform.parent = one.transform;
        line.gameObject.SetActive(false);
        return line;
    }

    [Fact]
    public void TypedDialogue()
    {
        var one = Make<Dialog>("One");
        new GameObject("Portrait").transform.parent = one.transform;
        var first = Line(one, "Line", 0);
        var empty = Line(one, "Pause", 2);
        var last = Line(one, "Text", 1);
        first.gameObject.SetActive(true);
        int ended = 0;
        foreach (var line in new[] { first, empty, last }) line.OnEndDialogEvent.AddListener(() => ended++);
        // Text types out over time. After 0.1 s only "Good " is shown.
        Host.Run(0.1f);
        Assert.Equal("Good ", Text(first).text);

        // A click finishes the line at once. Clicks are ignored while isPaused is 1. The next
        // click ends the line.
        Press(KeyCode.Mouse0);
        Assert.Equal("Good evening. The bar is open.", Text(first).text);
        PlayerPrefs.SetInt("isPaused", 1);
        Press(KeyCode.Mouse0);
        Assert.True(first.gameObject.activeSelf);
        PlayerPrefs.SetInt("isPaused", 0);
        Press(KeyCode.Mouse0);
        Assert.False(first.gameObject.activeSelf);
        // Lines follow child order, not numberDialog order, so Pause (number 2) comes straight
        // after Line (number 0).
        Assert.True(empty.gameObject.activeSelf);
        Assert.Equal(1, ended);

        // The Pause line ends by itself on the next frame, without a click.
        Host.Frame();
        Assert.False(empty.gameObject.activeSelf);
        Assert.True(last.gameObject.activeSelf);
        Assert.Equal(3, one.Post);
        Press(KeyCode.Mouse0);
        Press(KeyCode.Mouse0);
        Assert.Equal("A guest is waiting for a drink.", Text(last).text);
        Assert.False(one.gameObject.activeSelf);
        // The last line ends and hides the whole dialog. Every line fires OnEndDialogEvent, so the
        // count is 3.
        Assert.Equal(3, ended);
    }

    [Fact]
    public void Controls()
    {
        var toggle = Make<ControlChanger>("Toggle", typeof(Toggle));
        MakePause();
        var cursor = Make<MiniGameCursor>("Cursor", typeof(SpriteRenderer), typeof(Rigidbody2D)).Set("Speed", 2f);
        toggle.ControlChange(true);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("ControlMouse"));
        Assert.True(toggle.GetComponent<Toggle>().isOn);
        toggle.ControlChange(false);
        Assert.Equal(0, PlayerPrefs.GetInt("ControlMouse"));
        Assert.Equal(0, PlayerPrefs.GetInt("JoyControl"));
        Assert.True(Cursor.visible);
        Assert.Equal(0f, cursor.GetComponent<SpriteRenderer>().color.a);

        // A joystick named "ab" does not switch on joystick control.
        Input.SetJoystickNames("ab");
        Host.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("JoyControl"));
        Assert.True(Cursor.visible);

        Input.SetJoystickNames("Gamepad");
        Input.SetAxis("HorizontalJ", 0.2f);
        Input.SetAxis("VerticalJ", -0.5f);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("JoyControl"));
        Assert.False(Cursor.visible);
        Assert.Equal(Color.white, cursor.GetComponent<SpriteRenderer>().color);
        // Cursor velocity is axis times Speed 2, and small inputs count as 0: 0.2 gives 0, -0.5
        // gives -1 and 0.5 gives 1.
        Assert.Equal(new Vector2(0, -1), cursor.GetComponent<Rigidbody2D>().velocity);
        Input.SetAxis("HorizontalJ", 0.5f);
        Host.Frame();
        Assert.Equal(new Vector2(1, -1), cursor.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void PauseMenu()
    {
        PlayerPrefs.SetInt("JoyControl", 1);
        PlayerPrefs.SetFloat("music", -30);
        var pause = MakePause();
        var menu = (GameObject)pause.Get("PauseMenu");
        var options = (GameObject)pause.Get("Options");
        menu.SetActive(false);
        pause.SfxSlider.minValue = -80;
        pause.sl_music.minValue = -80;
        pause.SfxSlider.value = -40;
        Host.Frame();
        Assert.True(((Toggle)pause.Get("JoyControl")).isOn);
        Assert.Equal(-30f, pause.sl_music.value);
        // With no stored "sfx", the slider resets to 0 even though it was set to -40.
        Assert.Equal(0f, pause.SfxSlider.value);

        Press(KeyCode.Escape);
        Assert.True(menu.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("isPaused"));
        // JoystickButton7 closes both the pause menu and the options and clears isPaused.
        Press(KeyCode.JoystickButton7);
        Assert.False(menu.activeSelf);
        Assert.False(options.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("isPaused"));

        pause.SfxSlider.value = -20;
        pause.SetSfxVolume();
        Assert.True(pause.Mixer.GetFloat("sfx", out var sfx));
        // The mixer gets half the slider value (-20 becomes -10), while the pref stores the slider
        // value. Music at -80 reaches the mixer as -80.
        Assert.Equal(-10f, sfx);
        Assert.Equal(-20f, PlayerPrefs.GetFloat("sfx"));
        pause.sl_music.value = -80;
        pause.SetMusicVolume();
        pause.Mixer.GetFloat("music", out var music);
        Assert.Equal(-80f, music);
        Assert.Equal(-80f, PlayerPrefs.GetFloat("music"));
    }

    [Fact]
    public void Newspaper()
    {
        var news = Make<NewspaperGame>("Newspaper");
        int ended = 0;
        news.OnEndEvents.AddListener(() => ended++);
        var pages = new[] { Make<OnClickEvent>("Page1"), Make<OnClickEvent>("Page2") };
        news.Newspaper = new[] { pages[0].gameObject, pages[1].gameObject };
        foreach (var page in pages)
        {
            // The page must hide before CheckNews runs, because CheckNews ends the game only once
            // every page is inactive.
            page.OnClick.AddListener(() => page.gameObject.SetActive(false));
            page.OnClick.AddListener(news.CheckNews);
        }
        Host.Frame();

        pages[0].gameObject.SendMessage("OnMouseDown");
        Assert.False(pages[0].gameObject.activeSelf);
        Assert.Equal(0, ended);
        var cursor = Make<BoxCollider2D>("Cursor");
        cursor.tag = "CursorMenu";
        pages[1].gameObject.SendMessage("OnTriggerEnter2D", cursor);
        Press(KeyCode.JoystickButton0);
        Assert.Equal(1, ended);

        pages[1].DestroyGo();
        // DestroyGo removes the page after one frame.
        Host.Frame();
        Assert.True(pages[1] == null);
    }
}
