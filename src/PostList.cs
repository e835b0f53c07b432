using UnityEngine;

/// <summary>
/// The houses of a delivery round; NpcSpawner reads how many are completed.
/// </summary>
public class PostList : MonoBehaviour
{
    [SerializeField] PostHouse[] Houses = new PostHouse[3];

    public int CompletHousesValue
    {
        get
        {
            int value = 0;
            for (int i = 0; i < Houses.Length; i++)
            {
                if (Houses[i].Completed)
                {
                    value++;
                }
            }
            return value;
        }
    }
}
