/*
 * Applies enemy attacks with a one-second cooldown. Hit(Transform) costs the player 1 health and
 * floats a copy of the player's text mesh upward. It calls the player's death at zero health and
 * plays sound 1. Update counts down the cooldown. Hit(RaycastHit2D) damages a ResConnection once,
 * with no cooldown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class LitleEnemyHit : MonoBehaviour
{
    private float hitSpeed;
    private bool isCanHit = true;
    private float timer;
    private PlayerSounds ps;

    void Start()
    {
        isCanHit = true;
        timer = 0;
        // The sound player is looked up on this object or its parents.
        ps = GetComponentInParent<PlayerSounds>();
    }

    void Update()
    {
        if (!isCanHit)
        {
            timer += Time.deltaTime;
            // Hitting is allowed again after one second of accumulated frame time.
            if (timer >= 1)
            {
                timer = 0;
                isCanHit = true;
            }
        }
    }
    
    public void Hit(Transform player)
    {
        if (isCanHit)
        {
            isCanHit = false;
            PlayerState.AddHealth(-1);

            // Clones the player's first child TextMesh 1 unit above the player; the copy rises 1
            // more unit over 3 s and is then destroyed.
            GameObject go = Instantiate(player.GetComponentInChildren<TextMesh>().gameObject,
                new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z),
                default(Quaternion));
            // The renderer is enabled so the copy is visible.
            go.GetComponent<MeshRenderer>().enabled = true;
            go.transform.DOMoveY(go.transform.position.y + 1, 3, false).OnComplete(() =>
            {
                Destroy(go);
            });
            if (PlayerState.GetHealth() <= 0)
            {
                player.GetComponent<PlayerMove>().Death();
            }

            ps.PlaySound(1);
        }
    }

    public void Hit(RaycastHit2D hit)
    {
        ResConnection p = hit.collider.GetComponent<ResConnection>();
        // The hit collider must carry a ResConnection.
        p.TakeDamage();
    }
}
