/*
 * Carries no behaviour; Start and Update are empty.
 */
using UnityEngine;

public class EnemyHit : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
