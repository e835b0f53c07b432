/*
 * One shop row. plus and minus change a pending quantity and its price and keep a shared running
 * total in the saved "cost" key, so all rows together stay within the saved "money". confrim
 * deducts this row's price, adds the quantity to the ProductName key and zeroes the pending state.
 * OpenList toggles the panel's Open and Close animations, and opemShop and shopClose show or hide
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonGame : MonoBehaviour
{
    public string ProductName;
    public int cost;
    public int value;
    public GameObject shopGo;
    public  Text thtShop;
    public Text thtCost;
    int valueShop;
    int money;
    bool isOpen;

    public void OpenList()
    {
        if (!isOpen)
        {
            shopGo.gameObject.GetComponent<Animator>().Play("Open");
            isOpen = true;
        }
        else
        {
            shopGo.gameObject.GetComponent<Animator>().Play("Close");
            isOpen = false;
        }
    }

    public void opemShop()
    {
        shopGo.gameObject.active = true;
    }
    public void shopClose()
    {
        shopGo.gameObject.active = false;
    }
    /// <summary>
    /// Adds one batch only while saved money covers the running total in "cost", which every shop
    /// button updates, with this batch added.
    /// </summary>
    public void plus()
    {
        if(PlayerPrefs.GetInt("money") >= PlayerPrefs.GetInt("cost") + cost)
        {
            valueShop += value;
            // Here money is this row's pending price, not the player's balance.
            money += cost;
            thtShop.text = valueShop.ToString();
            PlayerPrefs.SetInt("cost", PlayerPrefs.GetInt("cost") + cost);
            
        }
    }
    public void minus()
    {
        // For example, with value 2 and cost 10, two presses of plus give valueShop 4, money 20
        // and a cost total 20 higher; one minus brings them to 2, 10 and 10 lower.
        if (valueShop > 0 && money > 0)
        {
            valueShop -= value;
            money -= cost;
            PlayerPrefs.SetInt("cost", PlayerPrefs.GetInt("cost") - cost);
            thtShop.text = valueShop.ToString();
        }
        
    }
    public void confrim()
    {
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - money);
        PlayerPrefs.SetInt(ProductName, PlayerPrefs.GetInt(ProductName) + valueShop);
        PlayerPrefs.SetInt("cost", 0);
        money = 0;
        valueShop = 0;
        thtShop.text = valueShop.ToString();
    }

    void Start()
    {
        // Each row clears the shared total at start, so a scene begins with nothing pending.
        PlayerPrefs.SetInt("cost", 0);
    }

}
