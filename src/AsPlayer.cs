/*
 * Plays the AudioSource at the given index in AS on request.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AsPlayer : MonoBehaviour
{
   [SerializeField]
   private AudioSource[] AS = new AudioSource[1];
   public void PlayAS(int NumAS)
    {
            AS[NumAS].Play();
    }
}
