/*
 * Harvestable object with a small random health that loses one point per TakeDamage call, spawning
 * a particle effect near its base each time. At zero or below it spawns resource pieces that
 * scatter, fly to the player and vanish. It credits PlayerState and destroys itself. Rock and Tree
 * tags give 2 to 4 of their own resource; any other tag gives 1 of a random kind. The main camera
 * must carry EnviropmentSpaun and CameraFolow.
 */
using DG.Tweening;
using UnityEngine;

public class ResConnection : MonoBehaviour
{
    public int health = 3;
    /// <summary>
    /// Used both as the z of spawned pieces and as the scatter tween duration in seconds.
    /// </summary>
    private float startPosZChildren = 0.5f;
    /// <summary>
    /// Used as the duration in seconds of each piece's flight to the player.
    /// </summary>
    private float endPosZChildren = 0.1f;
    private Vector3 deltaZ;
    public ParticleSystem ps;
    
    void Start()
    {
        // The integer range gives -1, 0 or 1, so the default 3 becomes 2 to 4.
        health += Random.Range(-1, 2);
        // Moves the effect from the centre to near the bottom and slightly forward; a y scale of 4
        // gives a y offset of -1.5.
        deltaZ = new Vector3(0, -transform.localScale.y / 2 + 0.5f, -0.2f);
    }

    public void TakeDamage()
    {
        health--;
        if (ps != null)
        {
            Instantiate(ps.gameObject, gameObject.transform.position + deltaZ, ps.transform.localRotation);
        }
        
        if (health <= 0)
        {
            if(gameObject.tag == "Rock")
            {
                // Between 2 and 4 pieces, and the same number of resources.
                int ch = 3 + Random.Range(-1, 2);
                
                for (int i = 0; i < ch; i++)
                {
                    // Pieces start at this x and 0 to 2 units higher, at z 0.5.
                    GameObject go = Instantiate(Camera.main.GetComponent<EnviropmentSpaun>().PlayersRock, new Vector3(transform.position.x, transform.position.y + Random.Range(0, 3),
                        startPosZChildren), default(Quaternion));
                    // Scatters each piece by -1 to 2 units on x and y, bringing z to 0, over 0.5
                    // s.
                    go.transform.DOMove(new Vector3(go.transform.position.x + Random.Range(-1f, 2f),
                                go.transform.position.y + Random.Range(-1f, 2f), 0), startPosZChildren, false)
                        .OnComplete(() =>
                        {
                            // The player position is read when the scatter ends and is not
                            // followed afterwards.
                            go.transform.DOMove(Camera.main.GetComponent<CameraFolow>().player.transform.position,
                                endPosZChildren, false).OnComplete(() =>
                            {
                                Destroy(go);
                            });
                        });
                }
                
                // Resources are credited at once, not when the pieces arrive.
                GiveRes(ch);
                // The tweens run on the spawned pieces, so destroying this object does not stop
                // them.
                Destroy(this.gameObject);
            }
            else if (gameObject.tag == "Tree")
            {
                int ch = 3 + Random.Range(-1, 2);
                
                
                for (int i = 0; i < ch; i++)
                {
                    GameObject go = Instantiate(Camera.main.GetComponent<EnviropmentSpaun>().PlayersTree, new Vector3(transform.position.x, transform.position.y + Random.Range(0, 3),
                        startPosZChildren), default(Quaternion));
                    go.transform.DOMove(new Vector3(go.transform.position.x + Random.Range(-1f, 2f),
                                go.transform.position.y + Random.Range(-1f, 2f), 0), startPosZChildren, false)
                        .OnComplete(() =>
                        {
                            go.transform.DOMove(Camera.main.GetComponent<CameraFolow>().player.transform.position,
                                endPosZChildren, false).OnComplete(() =>
                            {
                                Destroy(go);
                            });
                        });
                }

                GiveRes(ch);
                Destroy(this.gameObject);
            }
            else
            {
                // 0 picks a tree piece and 1 a rock piece; the same value selects the resource
                // credited below.
                int ind = Random.Range(0,2);
                GameObject trGameObject = ind == 0 ? Camera.main.GetComponent<EnviropmentSpaun>().PlayersTree : Camera.main.GetComponent<EnviropmentSpaun>().PlayersRock;
                GameObject go = Instantiate(trGameObject, new Vector3(transform.position.x, transform.position.y + Random.Range(0, 3),
                    startPosZChildren), default(Quaternion));
                go.transform.DOMove(new Vector3(go.transform.position.x + Random.Range(-1f, 2f),
                            go.transform.position.y + Random.Range(-1f, 2f), 0), startPosZChildren, false)
                    .OnComplete(() =>
                    {
                        go.transform.DOMove(Camera.main.GetComponent<CameraFolow>().player.transform.position,
                            endPosZChildren, false).OnComplete(() =>
                        {
                            Destroy(go);
                        });
                    });

                GiveRes(ind , 1);
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Credits one unit by tag; tags other than Tree and Rock give nothing.
    /// </summary>
    void GiveRes()
    {
        if (this.gameObject.tag == "Tree")
            PlayerState.AddTree(1);
        else if (this.gameObject.tag == "Rock")
            PlayerState.AddRock(1);
    }
    
    /// <summary>
    /// Credits countRes units by tag; tags other than Tree and Rock give nothing.
    /// </summary>
    void GiveRes(int countRes)
    {
        if (this.gameObject.tag == "Tree")
            PlayerState.AddTree(countRes);
        else if (this.gameObject.tag == "Rock")
            PlayerState.AddRock(countRes);
    }

    /// <summary>
    /// Credits by index instead of tag: 0 is tree and 1 is rock.
    /// </summary>
    void GiveRes(int resInd, int countRes)
    {
        if (resInd == 0)
            PlayerState.AddTree(countRes);
        else if (resInd == 1)
            PlayerState.AddRock(countRes);
    }
    
    public int GetHealth()
    {
        return health;
    }
}
