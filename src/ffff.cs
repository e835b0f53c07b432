/*
 * Types one catscene1 line into its Text a letter at a time. A click or joystick button 0 either
 * completes the line at once or, if it is already complete, ends this dialog step. Ending raises
 * OnEndDialogEvent and hides the object. Unless this is the last step, it first advances the
 * parent Dialog's Post and activates the child of One at that index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ffff : MonoBehaviour
{
    public int numberDialog;
    [HideInInspector]
    public string message;
    public GameObject One;
    public UnityEvent OnEndDialogEvent;
    [SerializeField] private bool last;
    public bool first;
    public bool second;

    public float letterPaused = 0.003f;
    private Text textComp;
    private GameObject FontContainer;
    private langSystem lang = new langSystem();

    void Start()
    {
        lang.LangLoad();
        textComp = GetComponent<Text>();
        textComp.text = lang.lng.catscene1[numberDialog];
        message = textComp.text;
        textComp.text = "";
        FontContainer = GameObject.Find("FontContainer");
        if (FontContainer != null)
        {
            textComp.font = FontContainer.GetComponent<TextMesh>().font;
        }

        StartCoroutine(TypeText());

        if (gameObject.name == "Text")
        {
            last = true;
        }
    }

    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            // Once a press sets first, the loop keeps waiting but adds nothing, since the full
            // text is already shown.
            if (!first)
            {
                textComp.text += letter;
            }
            // The default 0.003 gives 0.013 s per letter.
            yield return new WaitForSeconds(letterPaused + 0.01f);
        }
        first = true;
    }

    void Update()
    {
        if (Time.timeScale != 0 && PlayerPrefs.GetInt("isPaused")==0)
        {
            // An empty line counts as a press: typing sets first at once, so the step ends on the
            // next frame.
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.JoystickButton0) || lang.lng.catscene1[numberDialog] == "")
            {

                // The end check comes before the completion check, so one press either finishes
                // typing or ends the step, not both.
                if (first && !second)
                {
                    if (last != true) {
                        transform.parent.gameObject.GetComponent<Dialog>().Post++;
                        One.transform.GetChild(transform.parent.gameObject.GetComponent<Dialog>().Post).gameObject.SetActive(true);
                    }
                    OnEndDialogEvent.Invoke();
                    if (last == true)
                    {
                        One.gameObject.SetActive(false);
                    }
                    gameObject.SetActive(false);
                }
                if (!first && !second)
                {
                    textComp.text = message;
                    first = true;
                }
            }
        }
    }   
}
