/*
 * Pulses a UI element by swinging its x and y scale around a base size on sine and cosine waves of
 * unscaled time, so the motion continues while Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ConversionButton : MonoBehaviour
{

    public bool IsSinus;

    public float speed;

    [Range(0, 5f)]
    public float rangeForceX = 0.05f;
    [Range(0, 5f)]
    public float rangeForceY = 0.05f;
    public float SizeDefault = 1.05f;

    private Transform mytransform;
    Vector3 ScaleDefault;

    public bool Pause;

    public void Awake()
    {
        mytransform = transform;
        // A SizeDefault of -1 keeps the scale set in the editor; any other value becomes a uniform
        // base.
        ScaleDefault = (SizeDefault == -1 ? transform.localScale : new Vector3(SizeDefault, SizeDefault, 1));
    }

    void Update()
    {
        if (Pause == false)
        {
            // IsSinus swaps which axis uses sine; when the wave phase is 0, one axis sits at base
            // and the other at base plus its range.
            float x = ScaleDefault.x + (IsSinus ? Mathf.Sin(Time.unscaledTime * speed) : Mathf.Cos(Time.unscaledTime * speed)) * rangeForceX;
            float y = ScaleDefault.y + (IsSinus ? Mathf.Cos(Time.unscaledTime * speed) : Mathf.Sin(Time.unscaledTime * speed)) * rangeForceY;

            mytransform.localScale = new Vector3(x, y, 1);
        }
    }

    

}
