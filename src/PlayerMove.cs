/*
 * Moves and animates both the player and enemies. Awake picks the speed, jump power and components
 * by tag and by EnemyController.enemyType. Move stores a direction of -1, 0 or 1 and flips the x
 * scale, and FixedUpdate then shifts the transform by that speed every physics step unless the
 * game is paused. A jump applies force only when a downward ray finds ground. Death plays a short
 * rise-and-fall tween, then pauses the game for the player or removes an enemy after a possible
 * loot drop.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerMove : MonoBehaviour {

    /// <summary>
    /// Set by Move; PlayerHit aims its rays with it, and Death uses it to throw enemies and their
    /// loot backward.
    /// </summary>
    public bool isTurnLeft;
    Rigidbody2D _rb;
    /// <summary>
    /// Direction multiplier used by FixedUpdate: -1 left, 1 right, 0 still.
    /// </summary>
    int playerTurn;
    bool isDeath;
    BotsSpaun bp;
    Pause pause;
    public bool isGrounded = true;
    float jumpPower = 400;
    TextMesh textExp;
    float speed;
    Vector3 dPos;
    float bodyHeight;
    Vector3 deltaX = new Vector3(1f, 0, 0);
    EnemyController ec;
    PlayerSounds ps;
    Animator animator;

    public PlayerHit ph;

	void Awake ()
    {
		if(gameObject.tag == "Player")
        {
            _rb = gameObject.GetComponent<Rigidbody2D>();
            // The second TextMesh found on this object and its children becomes the
            // experience-text template, so a player object needs at least two TextMesh components.
            textExp = GetComponentsInChildren<TextMesh>()[1];
            speed = 0.09f;
            dPos = new Vector3(speed, 0, 0);
            ph = GetComponentInChildren<PlayerHit>();
            bodyHeight = transform.localScale.y;
        }
        else
        {
            _rb = gameObject.GetComponent<Rigidbody2D>();
            // Enemy type 0 walks slowly and attacks through a child PlayerHit; type 2 moves faster
            // and has half the player's jump power; any other type gets speed 0 and never moves
            // sideways.
            if (GetComponent<EnemyController>().enemyType == 0)
            {
                speed = 0.025f;
                ph = GetComponentInChildren<PlayerHit>();
            }
            else if(GetComponent<EnemyController>().enemyType == 2)
            {
                speed = 0.04f;
                jumpPower = 200f;
            }
            else
            {
                speed = 0;
            }
            dPos = new Vector3(speed, 0, 0);
            ec = GetComponent<EnemyController>();
            bodyHeight = transform.localScale.y;
        }
        bp = Camera.main.GetComponent<BotsSpaun>();
        pause = Camera.main.GetComponent<Pause>();
        ps = GetComponent<PlayerSounds>();
        animator = GetComponent<Animator>();
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void FixedUpdate()
    {
        // Movement offsets the transform directly instead of setting a velocity: with the player's
        // speed of 0.09 and playerTurn -1, the object moves 0.09 units left per physics step,
        // which is 4.5 units per second at 50 steps per second.
        if(playerTurn != 0)
        {
            if (!pause.GetPause())
            {
                transform.position += dPos * playerTurn;
            }
        }
    }
    
    /// <summary>
    /// 1 faces right and -1 faces left by setting the x scale to ±1, which discards any other x
    /// scale; 0 stops movement but keeps the facing. IsMove is true for any nonzero value.
    /// </summary>
    public void Move(int i)
    {
        playerTurn = i;
        if (i == 1)
        {
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
            isTurnLeft = false;
        }
        else if (i == -1)
        {
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
            isTurnLeft = true;
        }
        if (animator != null)
        {
            if (i == 0)
            {
                animator.SetBool("IsMove", false);
            }
            else
            {
                animator.SetBool("IsMove", true);
            }
        }
    }

    /// <summary>
    /// Jumps only when an animator exists.
    /// </summary>
    public void StartJump()
    {
        if (animator != null)
        {
            animator.SetTrigger("Jump");
            Jump();
        }
    }

    public void Jump()
    {
        RaycastHit2D hit;
        // Ground check: a ray down from the centre, half the body height plus 0.1 long, against
        // layers 8, 10 and 13; a body with y scale 2 probes 1.1 units.
        hit = Physics2D.Raycast(transform.position, -Vector2.up, bodyHeight / 2 + 0.1f, 1 << 8 | 1 << 10 | 1 << 13);
        if (hit.transform != null)
        {
            // Adds jumpPower (400 for the player, 200 for type-2 enemies) as one upward force;
            // isGrounded becomes false whether or not ground was found.
            _rb.AddForce(new Vector2(0, jumpPower));
            isGrounded = false;
            if (ps != null)
            {
                ps.PlaySound(0);
            }
        }
        else
        {
            isGrounded = false;
        }
    }

    public void Met()
    {
        ph.Switch();
    }

    /// <summary>
    /// The isDeath guard makes repeated fatal hits run the death sequence only once.
    /// </summary>
    public void Death()
    {
        if (!isDeath)
        {
            isDeath = true;
            if(gameObject.tag == "Player")
            {
                ps.PlaySound(2);

                Camera.main.GetComponent<CameraFolow>().enabled = false;
                // The player's camera follow stops, and the body rises 2 units over 0.2 s and then
                // falls 8 over 0.8 s; only after the fall are ads shown and the game paused.
                transform.DOMoveY(transform.position.y + 2, 0.2f).OnComplete(() => {
                        transform.DOMoveY(transform.position.y - 8, 0.8f).OnComplete(() => {
                            AdsWrapper.ShowAds();
                            Camera.main.GetComponent<Pause>().Paused(true);
                        });
                    });
            }
            else if(gameObject.tag == "Enemy")
            {
                // Random.Range with integers excludes the maximum, giving 0 to 4: food drops with
                // a 1-in-5 chance, water 1-in-5, and nothing 3-in-5. The drop appears one unit
                // behind the facing direction, under ec.Enviropment.
                int rand = Random.Range(0, 5);
                if(rand == 0)
                {
                    Instantiate(ec.Food, transform.position + deltaX * (isTurnLeft ? 1 : -1), new Quaternion(), ec.Enviropment);
                }
                else if(rand == 1)
                {
                    Instantiate(ec.Water, transform.position + deltaX * (isTurnLeft ? 1 : -1), new Quaternion(), ec.Enviropment);
                }
                // The enemy is thrown backward and down; bp.RemoveEnemy and Destroy run only after
                // both tweens finish.
                transform.DOMove(new Vector3(transform.position.x + (isTurnLeft ? 1 : -1), transform.position.y+2, 0), 0.2f).OnComplete(() => {
                    transform.DOMove(new Vector3(transform.position.x + (isTurnLeft ? 2 : -2), transform.position.y-8, 0), 0.8f).OnComplete(() => {
                        bp.RemoveEnemy();
                        Destroy(gameObject);
                    });
                });
            }
        }
    }

    /// <summary>
    /// Reports facing, not movement, so it returns 1 even while standing still facing right.
    /// </summary>
    public int GetPlayerTurn()
    {
        if (isTurnLeft)
            return -1;
        else
            return 1;
    }

    /// <summary>
    /// Does nothing on enemies, because textExp is only set for the player. It shows text such as
    /// "+10xp", which rises one unit over 3 seconds and is then destroyed.
    /// </summary>
    public void ShowExpText(int i)
    {
        if(textExp != null)
        {
            GameObject expObj = Instantiate(textExp.gameObject, new Vector3(transform.position.x, transform.position.y+1.5f, transform.position.z), new Quaternion());
            expObj.GetComponent<MeshRenderer>().enabled = true;
            expObj.GetComponent<TextMesh>().text = "+"+i.ToString()+"xp";
            if (expObj.transform.lossyScale.x == -1)
            {
                expObj.transform.localScale = new Vector3(1, 1, 1);
            }
            expObj.transform.DOMoveY(expObj.transform.position.y + 1f, 3f).OnComplete(() => { Destroy(expObj); });
        }
    }
}
