/*
 * Records that this NPC's dialog has happened once Dialog is called.
 */
using UnityEngine;

public class NpcWithDialog : MonoBehaviour
{
    public bool WasDialog;

    public void Dialog()
    {
        WasDialog = true;
    }
}
