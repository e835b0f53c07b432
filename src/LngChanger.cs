/*
 * Stores the chosen language code under the PlayerPrefs key "lang".
 */
using UnityEngine;

public class LngChanger : MonoBehaviour
{
    public void ChangeLng(string NameLng)
    {
        PlayerPrefs.SetString("lang", NameLng);
    }

    private void Update()
    {
        
    }
}
