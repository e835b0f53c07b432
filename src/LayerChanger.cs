/*
 * Keeps z equal to y plus ChangeValue every frame; for example, y 2 with ChangeValue 0.5 gives z
 * 2.5. Unless NeedOpen is set, Start detaches the object from its parent.
 */
using UnityEngine;

public class LayerChanger : MonoBehaviour
{
    [SerializeField] private float ChangeValue;
    [SerializeField] bool NeedOpen;

    public void ChangeValue1(float Value)
    {
        ChangeValue = Value;
    }
    private void Start()
    {
        if (!NeedOpen)
        {
            transform.parent = null;
        }
    }

    private void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y + ChangeValue);
    }
}
