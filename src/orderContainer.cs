/*
 * Holds bar restocking orders in PlayerPrefs: Update copies the pending order counts into public
 * fields each frame, and nextDay moves each pending order into stock.
 */
using UnityEngine;

public class orderContainer : MonoBehaviour
{

    public int wiskyOrder;
    public int wisky;
    public int bearOrder;
    public int bear;
    public int wineOrder;
    public int wine;

    void Update()
    {
        wiskyOrder = PlayerPrefs.GetInt("whiskyOrder");
        bearOrder = PlayerPrefs.GetInt("bearOrder");
        wineOrder = PlayerPrefs.GetInt("wineOrder");
    }

    public void nextDay() // Заказ из бара 
    {
        // Each drink is added to stock before its order is zeroed: bear 4 with bearOrder 6 becomes
        // bear 10 and bearOrder 0.
        PlayerPrefs.SetInt("bear", PlayerPrefs.GetInt("bear") + PlayerPrefs.GetInt("bearOrder"));
        PlayerPrefs.SetInt("bearOrder", 0);
        PlayerPrefs.SetInt("whisky", PlayerPrefs.GetInt("whisky") + PlayerPrefs.GetInt("whiskyOrder"));
        PlayerPrefs.SetInt("whiskyOrder", 0);
        PlayerPrefs.SetInt("wine", PlayerPrefs.GetInt("wine") + PlayerPrefs.GetInt("wineOrder"));
        PlayerPrefs.SetInt("wineOrder", 0);
    }
}
