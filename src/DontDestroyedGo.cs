/*
 * Keeps this object across scene loads, counts each load, and destroys the object once the count
 * reaches LevelForDestroy.
 */
using UnityEngine;

public class DontDestroyedGo : MonoBehaviour
{
    [SerializeField] int LevelForDestroy;
    int levels = 0;
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    private void OnLevelWasLoaded(int level)
    {
        levels++;
    }

    private void Update()
    {
        // With LevelForDestroy at 0 or less, the object is destroyed on its first Update.
        if(levels >= LevelForDestroy)
        {
            Destroy(gameObject);
        }
    }
}
