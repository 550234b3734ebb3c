/*
 * Holds an integer id set in the inspector; Start is empty.
 */
using UnityEngine;

public class InitializeObject : MonoBehaviour
{
    public int id;
    void Start()
    {
    }
}
