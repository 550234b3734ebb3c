/*
 * Runs melee attacks for both the player and enemies, and picks its behaviour by whether the
 * object's name starts with "Player" or "Enemy". While StartHit has set the request flag, Update
 * keeps firing the "Hit" animator trigger, and a cooldown timer sets isCanHit again every hitSpeed
 * seconds. The raycasts and damage happen in HitFromAnimator, which works only when the cooldown
 * has passed and no attack is in progress. Damaged applies one hit to enemies, to the player
 * (through static PlayerState) or to resource objects, and awards experience and plays sounds. Dig
 * switches to instrument 2 and remembers an instrument that ChangeInstrumentToStart later
 * restores.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerHit : MonoBehaviour {
    /// <summary>
    /// Blocks a second attack while one is being processed; HitFromAnimator sets it at the start
    /// and clears it at the end.
    /// </summary>
    bool isHit;
    /// <summary>
    /// Cooldown in seconds between real hits, set in Start: 0.5 for enemies, 0.3 for the player,
    /// and 0 for an object whose name matches neither prefix.
    /// </summary>
    float hitSpeed;
    /// <summary>
    /// Set by StartHit and cleared by StopHit; while it is true, Update asks for a hit every frame.
    /// </summary>
    bool isPlayerNeedHit;
    PlayerMove pm;
    ChangeInstrument ci;
    public SelectInstrument selectInstr;
    PlayerDig pd;
    PlayerSounds ps;
    Animator animator;
    public MeshRenderer mesh;
    /// <summary>
    /// Set by Dig; while it is true, a player hit calls pd.Damaged instead of playing the miss
    /// sound, and ChangeInstrumentToStart restores instrNumb.
    /// </summary>
    bool isNeedChangeInstrument;
    int instrNumb;
    /// <summary>
    /// Cleared before each player hit and set by Damaged whenever it plays a sound, so the miss
    /// sound 7 plays only when nothing with a sound was struck.
    /// </summary>
    bool isSoundPlayed;
    float timer;
    /// <summary>
    /// Set by the cooldown in Update and cleared by HitFromAnimator, which limits real hits to one
    /// per hitSpeed period.
    /// </summary>
    bool isCanHit;
    
	// Use this for initialization
	void Start ()
    {
        if (gameObject.name.Substring(0, 5) == "Enemy")
        {
            hitSpeed = 0.5f;
            pm = GetComponentInParent<PlayerMove>();
        }
        if (gameObject.name.Substring(0, 6) == "Player")
        {
            hitSpeed = 0.3f;
            pm = GetComponentInParent<PlayerMove>();
            ci = GetComponent<ChangeInstrument>();
            pd = GetComponentInParent<PlayerDig>();
            // For the player, the public mesh field is replaced by the first MeshRenderer found on
            // this object or its children.
            mesh = GetComponentInChildren<MeshRenderer>();
        }
        ps = GetComponentInParent<PlayerSounds>();
        animator = GetComponentInParent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if(isPlayerNeedHit)
        {
            Hit();
        }
        else
        {

        }

        // With hitSpeed 0.3 and frames of 0.04 s, timer reaches 0.28 after seven frames and 0.32
        // after eight, so isCanHit is set on the eighth frame; resetting to 0 drops the 0.02
        // excess.
        timer += Time.deltaTime;
        if (timer > hitSpeed)
        {
            isCanHit = true;
            timer = 0;
        }
	}

    /// <summary>
    /// Only sets the "Hit" animator trigger; no damage is dealt here.
    /// </summary>
    public void Hit()
    {
        if (!isHit)
        {
            animator.SetTrigger("Hit");
        }
    }

    public void HitFromAnimator()
    {
        if (isCanHit && !isHit)
        {
            isHit = true;
            isCanHit = false;
            if (gameObject.name.Substring(0, 6) == "Player")
            {
                isSoundPlayed = false;
                int curInstr;
                curInstr = PlayerState.GetInstrument();
                int layerMask = 1;
                RaycastHit2D[] hits = new RaycastHit2D[4];

                // The layer mask depends on the current instrument: 0 tests layer 10 only, 1 adds
                // layer 11, and 2 adds layer 12; any other value keeps mask 1, which is layer 0.
                if(curInstr == 0)
                {
                    layerMask = 1 << 10;
                }
                else if (curInstr == 1)
                {
                    layerMask = 1 << 10 | 1 << 11;
                }
                else if (curInstr == 2)
                {
                    layerMask = 1 << 10 | 1 << 12;
                }

                // Four rays start 0.1 below the centre: forward for 1 unit, forward-up and
                // forward-down diagonals for 1.3 units, and straight up for 1 unit; forward flips
                // with pm.isTurnLeft.
                hits[0] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft == true ? -1f : 1f), 1f, layerMask);
                hits[1] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft == true ? -1f : 1f) + Vector2.up, 1.3f, layerMask);
                hits[2] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.right * (pm.isTurnLeft == true ? -1f : 1f) - Vector2.up, 1.3f, layerMask);
                hits[3] = Physics2D.Raycast(transform.position.SetY(transform.position.y - 0.1f), Vector2.up, 1f, layerMask);
                
                Damaged(hits[0]);
                // A ray whose object was already struck by an earlier ray is skipped, so an object
                // touched by several rays is damaged once. For example, if rays 0 and 1 both hit
                // the same tree, FindIndex over index 0 finds it and ray 1 is skipped. Rays that
                // hit nothing still reach Damaged, which ignores them.
                for(int i = 1; i < hits.Length; i++)
                {
                    if(hits[i].transform != null)
                        if (System.Array.FindIndex(hits, 0, i, hit => hits[i].transform.Equals(hit.transform)) >= 0)
                            continue;

                    Damaged(hits[i]);
                }
                bool isPlayerDamaged = false;
                if (isNeedChangeInstrument)
                {
                    pd.Damaged();
                    isPlayerDamaged = true;
                }

                else if (!isSoundPlayed)
                {
                    ps.PlaySound(7);
                }
                // Instrument 2 also probes layer 8 with a straight 1-unit ray from the centre, and
                // passes the horizontal offset of the hit point to pd.TakeDamage, unless
                // pd.Damaged was already called for a Dig.
                if (curInstr == 2)
                {
                    layerMask = 1 << 8;
                    RaycastHit2D hit;
                    hit = Physics2D.Raycast(transform.position, Vector2.right * (pm.isTurnLeft == true ? -1f : 1f), 1f, layerMask);
                    if (hit.transform != null && !isPlayerDamaged)
                    {
                        pd.TakeDamage(hit.point.x - transform.position.x, layerMask, hit.transform);
                        pd.Damaged();
                    }
                }
                // Clearing isHit allows the next attack once the cooldown sets isCanHit again.
                isHit = false;
            }
            else if (gameObject.name.Substring(0, 5) == "Enemy")
            {
                RaycastHit2D hit;
                // An enemy casts one forward ray of 1 unit, against layer 2 only.
                hit = Physics2D.Raycast(transform.position, Vector2.right * (pm.isTurnLeft == true ? -1f : 1f), 1f, 1 << 2);
                if (hit.transform != null)
                {
                    Damaged(hit);
                }
                isHit = false;
            }
        }

        
    }

    public void Switch()
    {
    }
    
    public void Hit(RaycastHit2D hit)
    {
        if (gameObject.name.Substring(0, 6) == "Player")
        {

        }
        else if (gameObject.name.Substring(0, 5) == "Enemy")
        {
            
        }
    }

    /// <summary>
    /// Dispatches on tag. "Enemy" loses PlayerState.GetDamage() health and bounces up 0.2 over 0.1
    /// s. "Player" loses one point of the shared PlayerState health and shows a floating text. Any
    /// other object with a ResConnection takes damage. A ray that hit nothing does nothing.
    /// </summary>
    void Damaged(RaycastHit2D hit)
    {
        if (hit.transform != null)
        {
            if (hit.collider.gameObject.tag == "Enemy")
            {
                EnemyHealth eh = hit.collider.GetComponent<EnemyHealth>();
                eh.AddHealth(-PlayerState.GetDamage());
                // The bounce tween is stored on the enemy so it can be killed if this hit is
                // fatal.
                eh.twen = hit.collider.transform.DOMoveY(eh.transform.position.y+0.2f, 0.1f);
                // At zero health the bounce is stopped and the collider is disabled so later rays
                // pass through. Then 10 experience is awarded, and Death runs on whichever of
                // PlayerMove or EnemyFly is present.
                if(eh.GetHealth() <= 0)
                {
                    if(eh.twen != null)
                    {
                        eh.twen.Kill();
                    }
                    eh.col.enabled = false;
                    AddExp(10);
                    if(hit.collider.GetComponent<PlayerMove>() != null)
                    {
                        hit.collider.GetComponent<PlayerMove>().Death();
                    }
                    else if(hit.collider.GetComponent<EnemyFly>() != null)
                    {
                        hit.collider.GetComponent<EnemyFly>().Death();
                    }
                    
                }

                ps.PlaySound(1);
                
                isSoundPlayed = true;
            }
            else if (hit.collider.gameObject.tag == "Player")
            {
                PlayerState.AddHealth(-1);

                // Clones the struck object's first child TextMesh one unit above it and makes it
                // visible; resetting the scale to 1 when its world x scale is -1 stops the text
                // from showing mirrored.
                GameObject damPref = Instantiate(hit.collider.GetComponentInChildren<TextMesh>().gameObject, new Vector3(hit.transform.position.x, hit.transform.position.y+1f, hit.transform.position.z), new Quaternion());
                damPref.GetComponent<MeshRenderer>().enabled = true;
                if (damPref.transform.lossyScale.x == -1f)
                {
                    damPref.transform.localScale = new Vector3(1, 1, 1);
                }

                // The text rises one unit over 3 seconds and is then destroyed.
                damPref.transform.DOMoveY(damPref.transform.position.y+1f, 3f).OnComplete(() => { Destroy(damPref); });
                
                // AddHealth clamps at 0, so the player dies once the shared health reaches exactly
                // zero.
                if (PlayerState.GetHealth() <= 0)
                {
                    hit.collider.GetComponent<PlayerMove>().Death();
                }

                ps.PlaySound(1);
                
                isSoundPlayed = true;
            }
            else
            {
                // A resource gives 1 experience only when this hit brings its health to 0 or
                // below. Trees play sound 3 and rocks sound 4; other tags play nothing, so
                // isSoundPlayed stays false and the miss sound follows.
                ResConnection res = hit.collider.GetComponent<ResConnection>();
                if (res != null)
                {
                    res.TakeDamage();
                    if (res.GetHealth() <= 0)
                    {
                        AddExp(1);
                    }

                    if (hit.collider.tag == "Tree")
                    {
                        ps.PlaySound(3);
                        
                        isSoundPlayed = true;
                    }
                    else if (hit.collider.tag == "Rock")
                    {
                        ps.PlaySound(4);
                        
                        isSoundPlayed = true;
                    }
                }
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Does nothing unless a Dig is pending; otherwise it switches back to the instrument Dig
    /// recorded.
    /// </summary>
    public void ChangeInstrumentToStart()
    {
        if (isNeedChangeInstrument)
        {
            ci.Change(instrNumb);
            isNeedChangeInstrument = false;
        }
    }

    /// <summary>
    /// Ignored while an attack is in progress. It triggers the hit animation only when an animator
    /// exists, switches to instrument 2 at once, and records startInstrument for
    /// ChangeInstrumentToStart.
    /// </summary>
    public void Dig(int startInstrument)
    {
        if (!isHit)
        {
            if (animator != null)
            {
                Hit();
            }
            ci.Change(2);

            isNeedChangeInstrument = true;
            instrNumb = startInstrument;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
    }

    public void StartHit()
    {
        isPlayerNeedHit = true;
    }

    public void StopHit()
    {
        isPlayerNeedHit = false;
    }

    /// <summary>
    /// Adds to the global PlayerState experience and shows floating text through this object's
    /// PlayerMove.
    /// </summary>
    void AddExp(int i)
    {
        PlayerState.AddExp(i);
        pm.ShowExpText(i);
    }
}
