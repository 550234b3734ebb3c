/*
 * Counts health from 4; AddHealth adds any amount, negative included.
 */
using UnityEngine;

public class DigedObject : MonoBehaviour
{
    public int health = 4;

    public void AddHealth(int i)
    {
        health += i;
    }

    public int GetHealth()
    {
        return health;
    }
}
