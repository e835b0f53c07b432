/*
 * Holds a public Post value that Start resets to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    public int Post = 1;
    private void Start()
    {
        Post = 1;
    }

}
