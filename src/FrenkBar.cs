using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// StartDialog opens the dialog canvas chosen by ChangeNumDialog, sets Talking to true and sets
/// CanLostRep to false.
/// </summary>
public class FrenkBar : MonoBehaviour
{
    [HideInInspector] public bool Talking = false;
    [HideInInspector] public bool CanLostRep = true;
    [SerializeField] GameObject[] CanvasList = new GameObject[7];
    private int _numDialog;
    /// <summary>
    /// Set this to a valid CanvasList index before calling StartDialog.
    /// </summary>
    public void ChangeNumDialog(int Value)
    {
        _numDialog = Value;
    }
    public void StartDialog()
    {
        Talking = true;
        CanvasList[_numDialog].gameObject.active = true;
        CanLostRep = false;
    }
}
