/*
 * A menu button that picks its sprite from the stored language. While a collider tagged CursorMenu
 * overlaps it, joystick button 0 clicks it. Its public methods, meant for click handlers, quit,
 * load MainMenu, or wipe progress keys and start a new game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuButton : MonoBehaviour
{
    public Sprite RuSpr;
    public Sprite EnSpr;
    private Image img;
    private Button btn;
    private bool stay;

    public void CloseGame()
    {
        Application.Quit();
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void NewGame()
    {
        // Only these keys are deleted, so lang, JoyControl and reputation carry over into a new
        // game.
        PlayerPrefs.DeleteKey("LastLevel");
        PlayerPrefs.DeleteKey("MissionNumber");
        PlayerPrefs.DeleteKey("money");
        PlayerPrefs.DeleteKey("day");
        PlayerPrefs.DeleteKey("whisky");
        PlayerPrefs.DeleteKey("wine");
        PlayerPrefs.DeleteKey("bear");
        SceneManager.LoadScene("GiveNewspaper");
    }

    private void Start()
    {
        img = GetComponent<Image>();
        btn = GetComponent<Button>();
    }

    private void Update()
    {
        if (RuSpr != null && EnSpr != null)
        {
            // Any value other than RU, including an unset key, shows the English sprite.
            if (PlayerPrefs.GetString("lang") == "RU")
            {
                img.sprite = RuSpr;
            }
            else
            {
                img.sprite = EnSpr;
            }
        }

        if (stay)
        {
            if(Input.GetKeyDown(KeyCode.JoystickButton0))
            {
                btn.onClick.Invoke();
            }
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
