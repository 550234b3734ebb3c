/*
 * Holds an integer Depth set in the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class BuildDepth : MonoBehaviour
{
    public int Depth;
    
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
