/*
 * Reloads the language data each frame and shows entry number_json of its catscene1 list in this
 * object's Text.
 */
using UnityEngine;
using UnityEngine.UI;
public class default_text : MonoBehaviour
{
    public int number_json;
    langSystem lng = new langSystem();

    void Update()
    {
        lng.LangLoad();
        gameObject.GetComponent<Text>().text = lng.lng.catscene1[number_json];
    }
}
