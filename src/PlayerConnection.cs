/*
 * Collects pickable objects that touch the player's trigger. The PickedObject type decides which
 * PlayerState counter rises by one. Types 1 to 3 (health, food, water) also grant one experience
 * and show it through PlayerMove, and types 4 to 8 add a resource. Each matched object is
 * destroyed; an object of any other type stays.
 */
using UnityEngine;

public class PlayerConnection : MonoBehaviour
{
    PlayerMove pm;
    // Start is called before the first frame update
    void Start()
    {
        pm = GetComponent<PlayerMove>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the tag is checked, so the object must carry PickedObject, which is fetched again
        // for each type test.
        if (other.tag == "PickedObject")
        {
            if (other.GetComponent<PickedObject>().type == 1)
            {
                PlayerState.AddHealth(2);
                PlayerState.AddExp(1);
                pm.ShowExpText(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 2)
            {
                PlayerState.AddFood(1);
                PlayerState.AddExp(1);
                pm.ShowExpText(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 3)
            {
                PlayerState.AddWater(1);
                PlayerState.AddExp(1);
                pm.ShowExpText(1);
                Destroy(other.gameObject);
            }
            // Resource pickups give no experience and show no text.
            if (other.GetComponent<PickedObject>().type == 4)
            {
                PlayerState.AddRock(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 5)
            {
                PlayerState.AddTree(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 6)
            {
                PlayerState.AddAbstractRes(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 7)
            {
                PlayerState.AddCoal(1);
                Destroy(other.gameObject);
            }
            if (other.GetComponent<PickedObject>().type == 8)
            {
                PlayerState.AddIron(1);
                Destroy(other.gameObject);
            }
        }
    }
}
