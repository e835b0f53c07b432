/*
 * Reads localized strings from a JSON file under StreamingAssets into lng. It picks ru-RU when the
 * stored language is RU, and en-EN when it is EN or when none is stored. EventCardManager and ffff
 * create it with new and call LangLoad themselves.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Scripting;
public class langSystem : MonoBehaviour
{
    public lang lng = new lang();
    public string json;
    void Awake()
    {
        LangLoad();   
    }

    public void LangLoad()
    {
        if (PlayerPrefs.GetString("lang").Length > 0)
        {
            if (PlayerPrefs.GetString("lang") == "RU")
            {
                json = System.IO.File.ReadAllText(Application.streamingAssetsPath + "/language/ru-RU.json");
            }
            if (PlayerPrefs.GetString("lang") == "EN")
            {
                json = System.IO.File.ReadAllText(Application.streamingAssetsPath + "/language/en-EN.json");
            }
        }
        else
        {
            json = System.IO.File.ReadAllText(Application.streamingAssetsPath + "/language/en-EN.json");
        }
        lng = JsonUtility.FromJson<lang>(json);
    }
}



/// <summary>
/// Field names must match the JSON keys for JsonUtility to fill them.
/// </summary>
public class lang
{
    public string[] catscene1 = new string[1];
    public string[] catscene2 = new string[1];
}
