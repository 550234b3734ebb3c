/*
 * Tweens the cloud left to x = -groundWidth/2 over groundWidth * 2 + 60 seconds (260 s at width
 * 100), then destroys it.
 */
using DG.Tweening;
using UnityEngine;

public class CloudMove : MonoBehaviour
{
    public float groundWidth = 100;
    
    void Start()
    {
        transform.DOMoveX(-groundWidth/2, groundWidth * 2 + 60).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
    }

    void Update()
    {
        
    }
}
