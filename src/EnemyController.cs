/*
 * Drives an enemy at the player while its EnemyHealth is above 0: a flyer through EnemyFly.Move,
 * the others through PlayerMove.Move, stopping within 1 unit. Within 1 unit it attacks with what
 * it carries, its hand's PlayerHit or a LitleEnemyHit. Food and Water are the pickups it may drop
 * into Enviropment when it dies.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public int enemyType;
    public GameObject Food;
    public GameObject Water;
    public Transform Enviropment;

    private Transform player;
    private EnemyHealth eh;
    private PlayerMove pm;
    private EnemyFly ef;
    private PlayerHit ph;
    private LitleEnemyHit leh;

    void Start()
    {
        player = Camera.main.GetComponent<BotsSpaun>().player.transform;
        eh = GetComponent<EnemyHealth>();
        pm = GetComponent<PlayerMove>();
        ef = GetComponent<EnemyFly>();
        ph = GetComponentInChildren<PlayerHit>();
        leh = GetComponent<LitleEnemyHit>();
    }

    void Update()
    {
        if (eh.GetHealth() <= 0)
            return;

        float dx = player.position.x - transform.position.x;
        bool isNear = Mathf.Abs(dx) < 1;
        if (ef != null)
        {
            ef.Move(player.position.x, player.position.y);
        }
        else
        {
            pm.Move(isNear ? 0 : (dx > 0 ? 1 : -1));
        }

        if (isNear && Mathf.Abs(player.position.y - transform.position.y) < 1)
        {
            if (ph != null)
                ph.Hit();
            else if (leh != null)
                leh.Hit(player);
        }
    }
}
