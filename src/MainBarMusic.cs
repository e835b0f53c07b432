/*
 * Plays random clips from AC back to back: whenever the AudioSource is idle, Update picks one with
 * PlayOneShot. A clip may be chosen twice in a row.
 */
using UnityEngine;

public class MainBarMusic : MonoBehaviour
{

    [SerializeField] private AudioClip[] AC = new AudioClip[8];
    private AudioSource AS;
    private AudioClip ClipForPlaying;

    private void Start()
    {
        AS = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (AS.isPlaying == false)
        {
            SelectRandomAudio();	
        }
    }

    private void SelectRandomAudio()
    {
        ClipForPlaying = AC[Random.Range(0, AC.Length)];
        AS.PlayOneShot(ClipForPlaying);
    }
}
