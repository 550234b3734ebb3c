/*
 * Handles digging while the left mouse button is held. A 1.7-unit ray toward the cursor first
 * looks for diggable ground (mask 256) and, failing that, a resource (mask 8192). TakeDamage turns
 * the player, swaps the tool look, calls ph.Dig and remembers the target. Damaged later applies
 * one hit to that target, and when a ground block's health reaches 0 it asks EnviropmentSpaun to
 * remove it. Releasing the button resets the tool and hides the marker.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerDig : MonoBehaviour
{
    PlayerHit ph;
    ChangeInstrument ci;
    PlayerMove pm;
    EnviropmentSpaun es;
    public Text text;
    public bool isDown;
    float timer;
    public bool isCanDig = false;
    public Image marker;
    PlayerBuild pb;
    PlayerSounds ps;
    Vector3 dY = new Vector3(0f, 0.4f, 0f);
    DigedObject digO;
    ResConnection resC;

    // Start is called before the first frame update
    void Start()
    {
        ph = GetComponentInChildren<PlayerHit>();
        ci = GetComponentInChildren<ChangeInstrument>();
        pm = GetComponent<PlayerMove>();
        es = Camera.main.GetComponent<EnviropmentSpaun>();
        marker.enabled = false;
        pb = GetComponent<PlayerBuild>();
        ps = GetComponentInParent<PlayerSounds>();
    }

    // Update is called once per frame
    void Update()
    {   
        // Set true at the top of every frame, so the cast runs on each frame the button is held.
        isCanDig = true;
        if (Input.GetMouseButton(0))
        {
            if (isCanDig)
            {
                isCanDig = false;
                // Skips the cast while a UI element is selected.
                if (EventSystem.current.currentSelectedGameObject != null) return;
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 dir = mousePos - this.transform.position;
                // The ground ray starts 0.4 above the player; the resource ray below starts at the
                // player's own position.
                RaycastHit2D hit = Physics2D.Raycast(transform.position + dY, dir, 1.7f, 256);
                Debug.DrawRay(transform.position + dY, new Vector3(dir.x, dir.y, 0), Color.yellow, 2f);
                if (hit.transform != null)
                {
                    TakeDamage(dir.x, 256, hit.transform);
                }
                else
                {
                    hit = Physics2D.Raycast(transform.position, dir, 1.7f, 8192);
                    if (hit.transform != null)
                    {
                        TakeDamage(dir.x, 8192, hit.transform);
                    }
                }
            }
        }
        else
        {
            ph.ChangeInstrumentToStart();
            marker.enabled = false;
        }

    }

    public void TakeDamage(float x, int mask, Transform transform)
    {
        // Cleared first so that Damaged only acts on the target found by this call.
        digO = null;
        resC = null;
        Turn(x);
        int instrId = PlayerState.GetInstrument();
        if (mask == 256)
        {
            ci.Change(2);
            ph.Dig(instrId);
            digO = transform.GetComponent<DigedObject>();
            marker.enabled = true;
            if (digO != null)
            {
                // Alpha falls as health rises: health 4 gives 1 - 200/255, about 0.22, and health
                // 1 gives about 0.80.
                marker.color = new Color(1f, 1f, 0f, 1 - digO.GetHealth() * 200f / 4f / 255);
            }
            marker.rectTransform.anchoredPosition = transform.position;
        }
        else if (mask == 8192 && !pb.enabled)
        {
            // Resources are ignored while PlayerBuild is enabled.
            ci.Change(1);
            ph.Dig(instrId);
            resC = transform.GetComponent<ResConnection>();
        }
    }
    public void Damaged()
    {
        // TakeDamage sets at most one target; ground plays sound 5 and a resource plays sound 4.
        if (digO != null)
        {
            digO.AddHealth(-1);
            ps.PlaySound(5);
            if (digO.GetHealth() <= 0)
            {
                es.SetGroundDelete(digO.transform.position);
                marker.enabled = false;
            }
        }
        else if (resC != null)
        {
            resC.TakeDamage();
            ps.PlaySound(4);
        }
    }
    void Turn(float x)
    {
        // An x of zero leaves the facing unchanged.
        if (x < 0)
        {
            pm.Move(-1);
            pm.Move(0);
        }
        else if (x > 0)
        {
            pm.Move(1);
            pm.Move(0);
        }
    }
    public void Dig(GameObject diggedObj, DigedObject digO)
    {
        
    }
}
