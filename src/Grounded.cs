using UnityEngine;

public class Grounded : MonoBehaviour
{
    public bool isGrounded;
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!isGrounded)
        {
            if (other.tag == "Ground")
            {
                isGrounded = true;
            }
        }
    }
}
