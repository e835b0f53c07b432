/*
 * Toggles the pause menu with Escape or gamepad button 7 and mirrors the state into the
 * PlayerPrefs "isPaused" key for other scripts to read. The slider handlers push volume into the
 * mixer and save it, and Start restores the saved values. FixedUpdate keeps the "JoyControl" key
 * and cursor visibility in step with whether a gamepad is connected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Audio;
using UnityEngine.EventSystems;

public class Pause : MonoBehaviour
{
    [SerializeField]
    GameObject PauseMenu;
    [SerializeField]
    GameObject Options;

    [SerializeField]
    Toggle JoyControl;
    

    bool isPaused;
    bool wasConnect;

    public AudioMixer Mixer;
    public Slider SfxSlider;
    public Slider sl_music;

    public void Paused()
    {
        PauseMenu.gameObject.active = true;
        isPaused = true;
        PlayerPrefs.SetInt("isPaused", 1);
    }

    public void UnPaused()
    {
        PauseMenu.gameObject.active = false;
        Options.gameObject.active = false;
        isPaused = false;
        PlayerPrefs.SetInt("isPaused", 0);
    }

    public void ChangeControl(bool JoyControl)
    {
       
    }

    /// <summary>
    /// Halves the slider value into the mixer's sfx parameter, so -20 becomes -10; at the slider
    /// minimum it writes -80 to silence the group, and the raw slider value is saved either way.
    /// </summary>
    public void SetSfxVolume()
    {
        if (SfxSlider.value > SfxSlider.minValue)
        {
            Mixer.SetFloat("sfx", SfxSlider.value / 2f);
            PlayerPrefs.SetFloat("sfx", SfxSlider.value);
        }
        else
        {
            Mixer.SetFloat("sfx", -80f);
            PlayerPrefs.SetFloat("sfx", SfxSlider.value);
        }
    }
    public void SetMusicVolume()
    {
        if (sl_music.value > sl_music.minValue)
        {
            Mixer.SetFloat("music", sl_music.value / 2f);
            PlayerPrefs.SetFloat("music", sl_music.value);
        }
        else
        {
            Mixer.SetFloat("music", -80f);
            PlayerPrefs.SetFloat("music", sl_music.value);
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("JoyControl") == 0)
            JoyControl.isOn = false;
        else
            JoyControl.isOn = true;

        // A missing key is first saved as 0, so later reads find a value.
        if (PlayerPrefs.HasKey("sfx"))
        {
            SfxSlider.value = PlayerPrefs.GetFloat("sfx");
        }
        else
        {
            PlayerPrefs.SetFloat("sfx", 0);
            SfxSlider.value = PlayerPrefs.GetFloat("sfx");
        }
        if (PlayerPrefs.HasKey("music"))
        {
            sl_music.value = PlayerPrefs.GetFloat("music");
        }
        else
        {
            PlayerPrefs.SetFloat("music", 0);
            sl_music.value = PlayerPrefs.GetFloat("music");
        }
    }

    void Update()
    {
        if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7)) && !isPaused)
        {
            Paused();
        }
        else if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7)) && isPaused)
        {
            UnPaused();
        }
    }

    private void FixedUpdate()
    {
        if(Input.GetJoystickNames().Length > 0) //если можно выдать список геймпадов
        {
            wasConnect = true;
        }
        else
        {
            wasConnect = false;
        }

        if (wasConnect)
        {
            // A joystick slot can report an empty name, so only a name longer than 2 characters
            // counts as connected; this runs every fixed step and overrides any saved JoyControl
            // value.
            if (Input.GetJoystickNames()[0].Length > 2) //если геймпад конекнулся
            {
                PlayerPrefs.SetInt("JoyControl", 1);
                Cursor.visible = false;
            }
            else
            {
                PlayerPrefs.SetInt("JoyControl", 0);
                Cursor.visible = true;
            }
        }
        else
        {
            PlayerPrefs.SetInt("JoyControl", 0);
            Cursor.visible = true;
        }
    }

    private void OnApplicationQuit()
    {
        // Clears the pause so "isPaused" is stored as 0 for the next launch.
        UnPaused();
    }

}
