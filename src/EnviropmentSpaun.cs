/*
 * Places and tracks the scenery under EnviropmentTransform. On a fresh scene start it scatters
 * trees and rocks at integer x positions, then keeps spawning pickable objects near the player on
 * a timer that only advances while unpaused. It also records which Ground children have been dug
 * out in isGroundDelete. Save writes each scenery child's position and InitializeObject id plus
 * the ground flags into PlayerPrefs under a scene-prefixed key, and Load rebuilds them. Awake
 * skips the initial scatter when the scene's "IsLoad" flag is 1, so loaded objects are not
 * doubled.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnviropmentSpaun : MonoBehaviour
{
    public int groundWidth = 60;
    public int groundDepth = 10;
    public GameObject[] trees;
    public GameObject[] rocks;
    public int countTrees = 5;
    public int countRocks = 5;
    /// <summary>
    /// Each object instantiated by either Spaun overload is added here; Load adds nothing to it.
    /// </summary>
    ArrayList envirList = new ArrayList();
    public Transform Ground;
    public GameObject[] Grounds;
    public GameObject PlayersTree;
    public GameObject PlayersRock;
    public GameObject[] pickedObjs;
    public int countPicked = 7;
    public Transform EnviropmentTransform;
    private float timer;
    public float timeToSpawn;
    private Pause pause;
    /// <summary>
    /// One flag per Ground child, by child index; true means that block was dug out and is kept
    /// inactive.
    /// </summary>
    private bool[] isGroundDelete;
    public Transform player;
    int occupCounter = 1;
    public GameObject[] BuildObjects;

    /// <summary>
    /// Rounded x positions taken by the initial trees and rocks, filled in order through
    /// occupCounter - 1; sized for one entry per initial tree and rock plus one.
    /// </summary>
    private int[] occupPos;

    private void Awake()
    {
        isGroundDelete = new bool[Ground.childCount];
        isGroundDelete.Initialize();

        occupPos = new int[countRocks + countTrees + 1];
        occupPos.Initialize();


        pause = Camera.main.GetComponent<Pause>();
        // Awake runs before SaveGame.Start clears the "IsLoad" flag, so both read the same value
        // on a load.
        if (PlayerPrefs.GetInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + "IsLoad") != 1)
        {
            StartSpawn();
            
        }
    }

    private void StartSpawn()
    {
        SpaunedGroundBlocks();
        // Cycles through the prefab array until the count is used up: 5 trees from 3 prefabs
        // spawns prefabs 0, 1, 2, 0, 1. Both counts end at 0. Trees go at z 1, rocks at z 0.1.
        while (countTrees > 0)
        {
            foreach (GameObject g in trees)
            {
                if (countTrees <= 0)
                {
                    break;
                }
                Spaun(g, 1f);
                countTrees--;
            }
        }
        while (countRocks > 0)
        {
            foreach (GameObject g in rocks)
            {
                if (countRocks <= 0)
                {
                    break;
                }
                Spaun(g, 0.1f);
                countRocks--;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Only unpaused time is added, so the check below cannot fire from time spent paused.
        if (!pause.GetPause())
        {
            timer += Time.deltaTime;
        }
        if (timer >= timeToSpawn)
        {
            timer = 0f;
            SpaunPickedObjects();
        }
    }

    private void Spaun(GameObject obj, float z)
    {
        // halfWidth holds the full groundWidth here: with groundWidth 60, x is Range(5, 60) minus
        // 30, giving -25 to 30 before rounding.
        float halfWidth = groundWidth;
        float x = UnityEngine.Random.Range(5f, halfWidth) - halfWidth / 2;
        x = Mathf.RoundToInt(x);
        bool isOccupied = false;
        // On a match it calls itself again for a new x, and this call then places nothing.
        for (int i = 0; i < EnviropmentTransform.childCount; i++)
        {
            if (occupPos[i] == x)
            {
                Spaun(obj, z);
                isOccupied = true;
            }
        }
        if (!isOccupied)
        {
            // Adds up to 0.1 of random x jitter on either side; y is fixed at -2.5.
            envirList.Add(Instantiate(obj, new Vector3(x + UnityEngine.Random.Range(-0.1f, 0.1f), -2.5f, z), new Quaternion(), EnviropmentTransform));
            // Records the rounded x in the next free slot.
            occupPos[occupCounter - 1] = (int)x;
            occupCounter++;
        }
    }

    public void SpaunPickedObjects() // regular func
    {
        // Picks one prefab uniformly from pickedObjs; the int Range excludes its upper bound.
        Spaun(pickedObjs[UnityEngine.Random.Range(0, pickedObjs.Length)]);
    }



    public void SpawnDaylyObjects()
    {
        // Places countPicked pickable objects at once, each through the same random placement.
        for (int i = 0; i < countPicked; i++)
        {
            SpaunPickedObjects();
        }
    }

    public void Spaun(GameObject g)
    {
        // Yields 0 or 1, choosing the left or right side of the player.
        int how = UnityEngine.Random.Range(0, 2);
        float halfWidth = groundWidth / 2f;
        float x1 = UnityEngine.Random.Range(15f, halfWidth);
        // Example: groundWidth 60 gives half 30 and x1 in [15, 30); a player at x 20 choosing
        // right gets 35 to 50, which is off the ground, so it retries.
        float x = player.transform.position.x + (how == 1 ? x1 : -x1);
        // Retries recursively until the position lies strictly inside (-half, half).
        if (x <= -halfWidth || x >= halfWidth)
        {
            Spaun(g);
            return;
        }
        // Rests the object on the ground: y is -3 plus half its prefab's y scale plus 0.5, so
        // scale 1 gives -2.
        envirList.Add(Instantiate(g, new Vector3(Mathf.RoundToInt(x) + UnityEngine.Random.Range(-0.1f, 0.1f), -3f + g.transform.localScale.y / 2f + 0.5f, 0.2f), new Quaternion(), EnviropmentTransform));
    }

    private void RefreshGround()
    {
        int childCount = Ground.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Only hides flagged blocks; unflagged blocks are not re-enabled.
            if (isGroundDelete[i])
            {
                Ground.GetChild(i).gameObject.SetActive(false);
            }
        }

    }

    private void SpaunedGroundBlocks()
    {
    }

    public void Save(string scenIDstr)
    {
        // Keys use each child's sibling index, which runs 0 to childCount - 1, so Load can read
        // them back with a plain counter. Each child needs an InitializeObject component.
        foreach (Transform t in EnviropmentTransform)
        {
            PlayerPrefs.SetFloat(scenIDstr + "envir" + t.GetSiblingIndex() + "PosX", t.position.x);
            PlayerPrefs.SetFloat(scenIDstr + "envir" + t.GetSiblingIndex() + "PosY", t.position.y);
            PlayerPrefs.SetFloat(scenIDstr + "envir" + t.GetSiblingIndex() + "PosZ", t.position.z);
            PlayerPrefs.SetInt(scenIDstr + "envir" + t.GetSiblingIndex() + "id", t.GetComponent<InitializeObject>().id);
        }
        for (int i = 0; i < Ground.childCount; i++)
        {
            PlayerPrefs.SetInt(scenIDstr + "ground" + i, (isGroundDelete[i] ? 1 : 0));
        }

        // Load reads these counts to know how many indexed entries to read.
        PlayerPrefs.SetInt(scenIDstr + "curCountEnvir", EnviropmentTransform.childCount);
        PlayerPrefs.SetInt(scenIDstr + "curCountGround", Ground.childCount);
        PlayerPrefs.Save();
    }
    public void Load(string scenIDstr)
    {

        int curCountEnvir = PlayerPrefs.GetInt(scenIDstr + "curCountEnvir");
        for (int i = 0; i < curCountEnvir; i++)
        {
            GameObject prefab;
            // Maps stored ids to prefabs; an id with no case, such as 13, falls back to trees[0].
            switch (PlayerPrefs.GetInt(scenIDstr + "envir" + i + "id"))
            {
                case 0:
                    prefab = trees[0];
                    break;
                case 1:
                    prefab = trees[1];
                    break;
                case 2:
                    prefab = trees[2];
                    break;
                case 3:
                    prefab = trees[3];
                    break;
                case 4:
                    prefab = trees[4];
                    break;
                case 5:
                    prefab = rocks[0];
                    break;
                case 6:
                    prefab = rocks[1];
                    break;
                case 7:
                    prefab = rocks[2];
                    break;
                case 8:
                    prefab = pickedObjs[0];
                    break;
                case 9:
                    prefab = pickedObjs[1];
                    break;
                case 10:
                    prefab = pickedObjs[2];
                    break;
                case 11:
                    prefab = PlayersTree;
                    break;
                case 12:
                    prefab = PlayersRock;
                    break;
                case 14:
                    prefab = BuildObjects[0];
                    break;
                case 15:
                    prefab = BuildObjects[1];
                    break;
                case 16:
                    prefab = BuildObjects[2];
                    break;
                case 17:
                    prefab = BuildObjects[3];
                    break;
                case 18:
                    prefab = pickedObjs[3];
                    break;
                case 19:
                    prefab = pickedObjs[4];
                    break;
                case 20:
                    prefab = pickedObjs[5];
                    break;
                case 21:
                    prefab = BuildObjects[4];
                    break;
                default:
                    prefab = trees[0];
                    break;
            }
            // Loaded objects get the same parent as spawned ones but are not added to envirList or
            // occupPos.
            Instantiate(prefab, new Vector3(PlayerPrefs.GetFloat(scenIDstr + "envir" + i + "PosX"), PlayerPrefs.GetFloat(scenIDstr + "envir" + i + "PosY"), PlayerPrefs.GetFloat(scenIDstr + "envir" + i + "PosZ")), new Quaternion(), this.EnviropmentTransform);
        }

        // The saved ground count must not exceed the current Ground child count, because Awake
        // sized isGroundDelete from that count.
        curCountEnvir = PlayerPrefs.GetInt(scenIDstr + "curCountGround");
        for (int i = 0; i < curCountEnvir; i++)
        {
            isGroundDelete[i] = PlayerPrefs.GetInt(scenIDstr + "ground" + i) == 1;
        }
        // Applies the loaded flags by hiding the dug blocks.
        RefreshGround();
    }

    public bool GetIsGroundDelete(int i)
    {
        return isGroundDelete[i];
    }
    public void SetGroundDelete(Vector3 pos)
    {
        // Matches a block by position; Unity's Vector3 == accepts tiny float differences. The
        // first match is flagged, its GroundDestroy.destroyObject is called, and it is hidden.
        for (int i = 0; i < Ground.childCount; i++)
        {
            if (Ground.GetChild(i).position == pos)
            {
                isGroundDelete[i] = true;
                Ground.GetChild(i).GetComponent<GroundDestroy>().destroyObject();
                Ground.GetChild(i).gameObject.SetActive(false);
                break;
            }
        }
    }
}
