/*
 * Holds an integer type, default 1, set in the inspector; Start is empty.
 */
using UnityEngine;

public class PickedObject : MonoBehaviour
{
    public int type = 1;

    void Start()
    {
    }
}
