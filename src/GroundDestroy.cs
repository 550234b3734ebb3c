/*
 * destroyObject casts a ray 10 units upward on layers 11 and 12 and fully damages each
 * ResConnection it meets, removing the resources above this point. The loop stops at the first hit
 * without a ResConnection.
 */
using UnityEngine;

public class GroundDestroy : MonoBehaviour
{
    void Start()
    {
        
    }

    
    public void destroyObject()
    {
        RaycastHit2D[] hit = Physics2D.RaycastAll(transform.position, Vector2.up, 10, 1 << 12 | 1 << 11);
        for(int i = 0; i < hit.Length; i++)
        {
            if(hit[i].transform != null)
            {
                ResConnection p = hit[i].collider.GetComponent<ResConnection>();
                if (p != null)
                {
                    // Health is read once, and TakeDamage is called that many times to bring it to
                    // zero; health 3 gives three calls.
                    int health = p.GetHealth();
                    for(int j = 0;j < health;j++)
                        p.TakeDamage();
                }
                else
                    break;
            }
            else
                return;
        }
    }

    private void OnDisable()
    {
        
    }
}
