/*
 * Shows at most one hero NPC near a house that still needs something and is not completed. It
 * fires when Target comes within DistForSpawn on x, or when a Player-tagged collider stays in the
 * trigger. The hero chosen is the one whose NumHeroes entry equals the list's completed-house
 * count, and it is moved to PosSpawn and activated.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcSpawner : MonoBehaviour
{
    [SerializeField]
    GameObject[] Heroes = new GameObject[2];

    [SerializeField]
    int[] NumHeroes = new int[2];
    [SerializeField]
    PostList List;
    [SerializeField]
    Transform PosSpawn;
    [SerializeField]
    PostHouse Main;
    [SerializeField]
    float DistForSpawn;

    [SerializeField]
    GameObject Target;

    bool _wasCreated;
    // Start is called before the first frame update
    void Start()
    {
        if(Main == null)
        {
            Main = GetComponent<PostHouse>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // With DistForSpawn 3 and the spawner at x 10, spawning needs Target x strictly between 7
        // and 13.
        if (Target.transform.position.x > transform.position.x - DistForSpawn && Target.transform.position.x < transform.position.x + DistForSpawn && !_wasCreated && Main.Need && !Main.Completed)
        {
            for (int i = 0; i < Heroes.Length; i++)
            {
                if (List.CompletHousesValue == NumHeroes[i])
                {
                    CreateHero(i);
                    // Set even when CreateHero skips a hero whose dialog has already happened, so
                    // no further spawn is tried.
                    _wasCreated = true;
                }
            }
        }
    }

    void CreateHero(int i)
    {
        if (!Heroes[i].GetComponent<NpcWithDialog>().WasDialog)
        {
            Heroes[i].gameObject.SetActive(true);
            Heroes[i].transform.position = PosSpawn.transform.position;
        }        
        
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && Main.Need && !Main.Completed && !_wasCreated)
        {
            for (int i = 0; i < Heroes.Length; i++)
            {
                if (List.CompletHousesValue == NumHeroes[i])
                {
                    CreateHero(i);
                    _wasCreated = true;
                }
            }
        }
    }
}
