/*
 * Stores an enemy's health, default 10; AddHealth adds a signed amount with no clamping, and
 * GetHealth returns the current value.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int health = 10;
    public Collider2D col;
    public Tweener twen;

    void Start()
    {
        
    }

    public void AddHealth(int i)
    {
        health += i;
    }

    public int GetHealth()
    {
        return health;
    }
}
