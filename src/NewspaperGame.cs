/*
 * Fires OnEndEvents when CheckNews finds every Newspaper object inactive in the hierarchy.
 */
using UnityEngine;
using UnityEngine.Events;

public class NewspaperGame : MonoBehaviour
{
    public GameObject[] Newspaper = new GameObject [5];

    public UnityEvent OnEndEvents;

    public void CheckNews()
    {
        for (int i = 0; i < Newspaper.Length; i++)
        {
            if (Newspaper[i].activeInHierarchy)
            {
                break;
            }
            // Reached only after the last entry is found inactive, so an empty array never fires
            // the event.
            if (i + 1 >= Newspaper.Length)
            {
                OnEndEvents.Invoke();
            }
        }
    }
}
