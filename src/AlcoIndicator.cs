/*
 * Shows the remaining share of the attached BarCustomer's GoBackTimer as a fill on IndicatorImg.
 * ChangeImage sets AlcoImg to the sprite whose NamesForSprites entry matches the customer's
 * NameAlco.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlcoIndicator : MonoBehaviour
{
    [SerializeField] Sprite[] Sprites = new Sprite[3];
    [SerializeField] string[] NamesForSprites = new string[3];
    [SerializeField] Image IndicatorImg;
    [SerializeField] Image AlcoImg;
    BarCustomer _main;
    float _startedValueTimer;
    string _nameAlco;


    private void Start()
    {
        _main = GetComponent<BarCustomer>();
        // The value read here becomes the full-bar reference.
        _startedValueTimer = _main.GoBackTimer;
        _nameAlco = _main.NameAlco;
    }
    private void FixedUpdate()
    {

        // Remaining time over starting time; for example, 5 left of 20 gives a fillAmount of 0.25.
        IndicatorImg.fillAmount = (_main.GoBackTimer / _startedValueTimer);

    }
    void ChangeImage()
    {
        for (int i = 0; i < NamesForSprites.Length; i++)
        {
            if (NamesForSprites[i] == _nameAlco)
            {
                AlcoImg.sprite = Sprites[i];
            }
        }
    }
}
