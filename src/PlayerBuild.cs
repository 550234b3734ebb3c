/*
 * While enabled, lets the player place copies of buildObject by holding the left mouse button. It
 * places at most once every 0.4 seconds and only while CountObject is above zero. Each placement
 * snaps to whole-number x and y and must lie within 4 units horizontally and 3 vertically of the
 * player. Two box casts decide whether the cell is free. StopBuild hands the remaining count back
 * to the Bag and calls Pause.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerBuild : MonoBehaviour
{
    public GameObject buildObject;
    public Transform Enviropment;
    float timer;
    public int CountObject;
    public Image ImageBuildObject;
    public Text TextCount;
    private Pause pause;
    public Bag bag;
    private float buildDepth;
    Vector3 deltaZ;
    /// <summary>
    /// Shrinks the cast box so blocks that only touch the target cell's edges are not hit.
    /// </summary>
    Vector3 dScale = new Vector3(0.1f, 0.1f, 0.1f);
    /// <summary>
    /// Set again on every OnEnable so the next Update reloads the sprite, depth and z offset from
    /// the current buildObject.
    /// </summary>
    bool isFirstEnter = true;

    private void Awake()
    {
        pause = Camera.main.GetComponent<Pause>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        isFirstEnter = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(isFirstEnter)
        {
            isFirstEnter = false;
            FirstEnter();
        }
        TextCount.text = CountObject.ToString();

        timer += Time.deltaTime;
        if (Input.GetMouseButton(0) && timer >= 0.4f && CountObject > 0)
        {
            // A selected UI element blocks placement, and the timer is not reset in that case.
            if (EventSystem.current.currentSelectedGameObject != null) return;
            timer = 0f;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z starts at 0.09; FirstEnter's deltaZ is added at placement.
            Vector3 mousePosFinal = new Vector3(Mathf.RoundToInt(mousePos.x), Mathf.RoundToInt(mousePos.y), 0.09f);
            if (Mathf.Abs(transform.position.x - mousePosFinal.x) < 4)
            {
                if (Mathf.Abs(transform.position.y - mousePosFinal.y) < 3)
                {
                    // This value is inverted twice before use, so the second cast searches mask
                    // 8192; the first cast builds its own mask.
                    int layerMask = 8192;
                    layerMask = ~layerMask;
                    // The first cast's mask gets bit value 1 for a depth above 0, otherwise 4.
                    int layerMask2 = buildObject.GetComponent<BuildDepth>().Depth > 0 ? 1 : 4;
                    RaycastHit2D hit = Physics2D.BoxCast(mousePosFinal, buildObject.transform.lossyScale - dScale, 0, new Vector2 (0f, 0f), 0f, 7937 | layerMask2);
                    // Any hit from the first cast blocks placement and is only logged.
                    if (hit.transform != null)
                    {
                        Debug.Log(hit.collider.gameObject.ToString());
                    }
                    else
                    {
                        layerMask = ~layerMask;
                        hit = Physics2D.BoxCast(mousePosFinal, buildObject.transform.lossyScale - dScale, 0, new Vector2(0f, 0f), 0f, layerMask);
                        if (hit.transform != null)
                        {
                            // The hit collider must carry BuildDepth: an object of the same depth
                            // blocks the cell, and a different depth lets the new object share it.
                            if (hit.collider.GetComponent<BuildDepth>().Depth == buildDepth)
                            {
                                return;
                            }
                            else
                            {
                                Instantiate(buildObject, mousePosFinal + deltaZ, new Quaternion(), Enviropment);
                                CountObject--;
                            }
                        }
                        else
                        {
                            Instantiate(buildObject, mousePosFinal + deltaZ, new Quaternion(), Enviropment);
                            CountObject--;
                        }
                    }
                }
            }
        }
    }
    public void StopBuild()
    {
        bag.StopBuild(CountObject);
        pause.Paused(4);
    }
    /// <summary>
    /// Sets the z offset to 0 for depth 1, 0.499 for depth 2, and 0 for any other depth.
    /// </summary>
    private void FirstEnter()
    {
        ImageBuildObject.sprite = buildObject.GetComponent<TextureToSprite>().sprite;
        buildDepth = buildObject.GetComponent<BuildDepth>().Depth;
        float z = 0;
        if (buildDepth == 1f)
        {
            z = 0f;
        }
        else if (buildDepth == 2f)
        {
            z = 0.499f;
        }
        deltaZ = new Vector3(0, 0, z);
    }
}
