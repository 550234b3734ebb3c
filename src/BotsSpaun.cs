/*
 * Spawns enemies from the enemys array on a timer, each 14.5 units to the left or right of the
 * player, and keeps a live count capped at maxEnemySpawned. Update advances the timer only while
 * the main camera's Pause reports unpaused. Spaun resets the timer, and RemoveEnemy lowers the
 * count when an enemy goes away. Save and Load store the enemies parented under PlaceToSpawn in
 * PlayerPrefs, under keys prefixed by the scene id string.
 */
using UnityEngine;

public class BotsSpaun : MonoBehaviour
{
    public GameObject enemy, litleEnemy;
    public GameObject[] enemys;
    public GameObject player;
    
    public float timeToSpaun = 3;
    public int maxEnemySpawned = 10;
    private int currentEnemySpawn;
    
    public Transform PlaceToSpawn;

    private float timer;

    private int groundWidth;

    private Pause pause;

    void Awake()
    {
        groundWidth = GetComponent<EnviropmentSpaun>().groundWidth;
    }

    void Start()
    {
        currentEnemySpawn = 0;
        // Starting two seconds short of timeToSpaun makes the first spawn come after two seconds
        // of unpaused time rather than after the full interval.
        timer = timeToSpaun - 2;
        pause = Camera.main.GetComponent<Pause>();
    }

    void Update()
    {
        if (!pause.GetPause())
            timer += Time.deltaTime;
        
        // The timer is not reset while the cap is reached, so as soon as RemoveEnemy lowers the
        // count, a new enemy spawns on the next frame.
        if (timer >= timeToSpaun && currentEnemySpawn < maxEnemySpawned)
        {
            int r = Random.Range(0, enemys.Length);
            Spaun(enemys[r]);
            currentEnemySpawn++;
        }

            
    }

    void Spaun(GameObject spawnedEnemy)
    {
        timer = 0;
        // Copying the width to a float makes the halving below a float division: a width of 101
        // gives an edge of 50.5, not 50.
        float tempGroundWidth = groundWidth;

        int intPositiveOrNegative = Random.Range(0, 2);
        float randomPosition = player.transform.position.x + (intPositiveOrNegative == 1 ? 14.5f : -14.5f);

        // Positions within 5 units of either ground edge are rejected and a new random side is
        // tried; with width 100 and the player at x 40, the right candidate 54.5 fails and the
        // left candidate 25.5 passes.
        if (randomPosition <= -tempGroundWidth / 2 + 5 || randomPosition >= tempGroundWidth/2 - 5)
        {
            Spaun(spawnedEnemy);
            return;
        }
        // Parenting under PlaceToSpawn is what makes Save find this enemy later.
        Instantiate(spawnedEnemy, new Vector3(randomPosition, -2, 0 ), default(Quaternion) ,PlaceToSpawn);
    }

    public void RemoveEnemy()
    {
        currentEnemySpawn--;
    }

    public void Save(string scenIDstr)
    {
        Transform child;
        for (int i = 0; i < PlaceToSpawn.childCount; i++)
        {
            child = PlaceToSpawn.GetChild(i);
            PlayerPrefs.SetFloat(scenIDstr + "enemy" + i.ToString() + "PosX", child.position.x);
            PlayerPrefs.SetFloat(scenIDstr + "enemy" + i.ToString() + "PosY", child.position.y);
            PlayerPrefs.SetFloat(scenIDstr + "enemy" + i.ToString() + "PosZ", child.position.z);
            PlayerPrefs.SetInt(scenIDstr + "enemy" + i.ToString() + "id",
                child.GetComponent<EnemyController>().enemyType);
        }

        PlayerPrefs.SetInt(scenIDstr + "curCountEnemy", PlaceToSpawn.childCount);
        PlayerPrefs.Save();
    }

    public void Load(string scenIDstr)
    {
        int countEnemy = PlayerPrefs.GetInt(scenIDstr + "curCountEnemy");

        for (int i = 0; i < countEnemy ; i++)
        {
            // The stored enemyType is used as an index into enemys, so each prefab's enemyType
            // must match its position in that array.
            Instantiate(enemys[PlayerPrefs.GetInt(scenIDstr + "enemy" + i.ToString() + "id")],
                    new Vector3(PlayerPrefs.GetFloat(scenIDstr + "enemy" + i.ToString() + "PosX"),
                        PlayerPrefs.GetFloat(scenIDstr + "enemy" + i.ToString() + "PosY"),
                        PlayerPrefs.GetFloat(scenIDstr + "enemy" + i.ToString() + "PosZ")),
                    default(Quaternion), PlaceToSpawn);
            // Loaded enemies count toward maxEnemySpawned just like spawned ones.
            currentEnemySpawn++;
        }
    }

    public void AddTimeToSpawnBot(int i)
    {
        // Each unit of i adds half a second to the spawn interval; a negative i shortens it.
        timeToSpaun += i * 0.5f;
    }
}
