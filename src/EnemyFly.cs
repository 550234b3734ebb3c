/*
 * Moves a flying enemy each physics step by a velocity (speedX, speedY), steered toward the last
 * target given through Move. Each step adds ±0.0025 to the x speed and ±0.002 to the y speed,
 * clamped to ±0.1 units per step, and turns the body to face the target. Death may drop food or
 * water, plays a hop-and-fall tween, then tells the main camera's BotsSpaun to lower its count and
 * destroys the enemy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class EnemyFly : MonoBehaviour
{
    private float playerPosX;
    private float playerPosY;
    
    private float speedX;
    private float speedY;

    private int xUp = 1;
    private int yUp = 1;

    private Vector3 dPos;

    public Transform bodyTransform;
    public bool isTurnLeft = true;

    private Vector3 leftRot = new Vector3(0, -90, 180);
    private Vector3 rightRot = new Vector3(0, 90, 0);

    private Vector3 deltaX = new Vector3(1, 0, 0);

    private BotsSpaun bp;
    private EnemyController ec;

    void Awake()
    {
        speedX = 0;
        speedY = 0;
        dPos = new Vector3(speedX, speedY, 0);
        bp = Camera.main.GetComponent<BotsSpaun>();
        ec = GetComponent<EnemyController>();
    }

    void Start()
    {
    }

    void FixedUpdate()
    {
        // Velocity is updated before it is applied, so each step moves with the freshly steered
        // speed.
        AttackMove();
        dPos = new Vector3(speedX, speedY, 0);
        transform.position += dPos;
    }

    public void Move(float x , float y)
    {
        playerPosX = x;
        playerPosY = y;

        transform.DOLookAt(new Vector3(playerPosX, playerPosY, 0), 0.1f);
        
        // The look-at tween above uses the raw target; only the steering height is changed, so
        // targets below -2 are treated as height -1.
        if (playerPosY < -2)
            playerPosY = -1;
        
        if (x == -1)
        {
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
            isTurnLeft = true;
        }
        else if (x == 1)
        {
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
            isTurnLeft = false;
        }
    }

    /// <summary>
    /// Oscillates both speeds between -0.1 and 0.1, reversing at each limit; the x speed needs 80
    /// steps per swing (0.2 / 0.0025), the y speed about 60 (0.2 / 0.00333).
    /// </summary>
    void DefaultMove()
    {
        if (speedX <= -0.1f && xUp != 1)
            xUp = 1;
        else if (speedX >= 0.1f && xUp != -1)
            xUp = -1;

        speedX += 0.0025f * xUp;
        
        if (speedY <= -0.1f && yUp != 1)
            yUp = 1;
        else if (speedY >= 0.1f && yUp != -1)
            yUp = -1;

        speedY += 0.05f / 15 * yUp;
        
        if (speedX > 0.1f)
            speedX = 0.1f;
        else if (speedX < -0.1f)
            speedX = -0.1f;

        if (speedY > 0.1f)
            speedY = 0.1f;
        else if (speedY < -0.1f)
            speedY = -0.1f;
    }

    void AttackMove()
    {
        // When the target is more than 1 unit right, xUp stays 1; more than 1 unit left, it stays
        // -1. Within 1 unit either side, the direction flips every step, so the enemy jitters
        // around the target.
        if (playerPosX > transform.position.x - 1 && xUp != 1)
            xUp = 1;
        else if (playerPosX < transform.position.x + 1 && xUp != -1)
            xUp = -1;
        
        speedX += 0.0025f * xUp;

        // The same flipping rule vertically keeps the enemy hovering between 0.7 and 2 units above
        // the target height.
        if (playerPosY > transform.position.y - 2 && yUp != 1)
            yUp = 1;
        else if (playerPosY < transform.position.y - 0.7  && yUp != -1)
            yUp = -1;

        speedY += 0.002f * yUp;
        
        if (speedX > 0.1f)
            speedX = 0.1f;
        else if (speedX < -0.1f)
            speedX = -0.1f;

        if (speedY > 0.1f)
            speedY = 0.1f;
        else if (speedY < -0.1f)
            speedY = -0.1f;
        
        // The body rotation and the Y scale flip together so the enemy faces whichever side the
        // target is on.
        if (playerPosX > transform.position.x )
        {
            bodyTransform.DOLocalRotate(leftRot,0.0001f);
            transform.DOScaleY(-1,0.001f);
        }
        else if (playerPosX < transform.position.x)
        {
            bodyTransform.DOLocalRotate(rightRot,0.0001f);
            transform.DOScaleY(1,0.001f);
        }
    }

    public void Death()
    {
        // Values 0 to 4 give a 1 in 5 chance of food, a 1 in 5 chance of water and otherwise no
        // drop.
        int r = Random.Range(0, 5);
        if (r == 0)
        {
            Instantiate(ec.Food, transform.position + deltaX * (isTurnLeft ? 1 : -1), default(Quaternion), ec.Enviropment);
        }
        else if (r == 1)
        {
            Instantiate(ec.Water, transform.position + deltaX * (isTurnLeft ? 1 : -1), default(Quaternion), ec.Enviropment);
        }
        
        // Hops 1 unit sideways and 2 up in 0.2 s, then falls 8 units and drifts 2 more sideways
        // over 0.8 s.
        transform.DOMove(new Vector3((transform.position.x + (isTurnLeft ? 1 : -1)), transform.position.y + 2, 0), 0.2f, false)
            .OnComplete(() =>
            {
                transform.DOMove(new Vector3((transform.position.x + (isTurnLeft ? 2 : -2)),
                            transform.position.y - 8, 0),
                        0.8f, false)
                    .OnComplete(() =>
                    {
                        // The spawner's count drops only after the fall ends, so a dying enemy
                        // still blocks new spawns for about a second.
                        bp.RemoveEnemy();
                        Destroy(gameObject);
                    });
            });
    }
}
