using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Adds the values passed to Counter and invokes OnCompleteEvent on every frame the total equals
/// NeedVal.
/// </summary>
public class EnemyChecker : MonoBehaviour
{
    [SerializeField] UnityEvent OnCompleteEvent;
    [SerializeField] int NeedVal;
    int val;
    public void Counter(int Value)
    {
        val += Value;
    }


    private void Update()
    {
        CheckEmenies();
    }
    void CheckEmenies()
    {
        // Needs exact equality; a total that passes NeedVal without landing on it does not
        // trigger.
        if (val == NeedVal)
        {
            OnCompleteEvent.Invoke();
        }
    }
}
