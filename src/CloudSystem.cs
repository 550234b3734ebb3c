/*
 * Every 4 seconds, spawns a random cloud prefab just past the right ground edge at groundWidth/2 +
 * 4, z 3, parented to CloudContainer.
 */
using UnityEngine;

public class CloudSystem : MonoBehaviour
{
    public Transform player;
    public GameObject[] Clouds;
    public Transform CloudContainer;
    private float time;
    public float groundWidth = 100;

    void Start()
    {
        time = 0;
    }

    
    void Update()
    {
        time += Time.deltaTime;
        if (time > 4)
        {
            time = 0;
            int i = Random.Range(0, Clouds.Length);
            // The integer range 0 to 9 times 0.5 places clouds 0 to 4.5 units above the container,
            // in half-unit steps.
            Instantiate(Clouds[i], new Vector3(groundWidth/2 + 4, CloudContainer.position.y + Random.Range(0, 10) * 0.5f, 3), default(Quaternion), CloudContainer);
        }
    }
}
