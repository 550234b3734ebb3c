/*
 * Keeps the camera at its Awake-time offset from the player, reapplied after every Update.
 */
using UnityEngine;

public class CameraFolow : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;

    void Awake()
    {
        offset = transform.position - player.transform.position;
    }

    void LateUpdate()
    {
        transform.position = player.transform.position + offset;
    }
}
