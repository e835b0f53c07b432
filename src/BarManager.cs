/*
 * Spawns a random guest prefab at PosSpawn, parented to this object, every timer seconds while
 * night is inactive and at least one seat is free. Places is public seat state. ClearPlace sets
 * every entry to false, and CheckPlace returns true only when every entry is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BarManager : MonoBehaviour
{
    [Header("MAIN SETTINGS")]
    [SerializeField] Transform PosSpawn;
    [SerializeField] GameObject night;
    [SerializeField] float timer;


    [Header("GUESTS SETTINGS")]
    [SerializeField] GameObject[] Guests = new GameObject[3];

    public RuntimeAnimatorController[] Anims = new RuntimeAnimatorController[5];


    public bool[] Places = new bool[5];
    private void Start()
    {
        StartCoroutine(Spawner(timer));
    }

    /// <summary>
    /// Each run waits, spawns if allowed, then starts a new copy of itself, so the cycle repeats.
    /// When the check fails, that guest is skipped, not queued.
    /// </summary>
    IEnumerator Spawner(float time)
    {


        yield return new WaitForSeconds(time);
        if (night.active != true && CheckPlace() != true)
        {
            Instantiate(Guests[Random.Range(0, Guests.Length)], PosSpawn.transform.position, Quaternion.identity, transform);
        }

        StartCoroutine(Spawner(timer));
    }

    public void ClearPlace()
    {
        for (int i = 0; i < Places.Length; i++)
        {
            Places[i] = false;
        }
    }

    public bool CheckPlace()
    {
        for (int i = 0; i < Places.Length; i++)
        {
            if (Places[i] == false)
            {
                return false;
            }
        }

        // An empty Places array also returns true, which blocks spawning.
        return true;


    }
}
