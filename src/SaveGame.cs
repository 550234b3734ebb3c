/*
 * Writes and restores a whole game per scene through PlayerPrefs, prefixing every key with the
 * scene's build index so each scene keeps its own save. Save stores the PlayerState counters,
 * player position, facing and timer. It then asks Bag, BotsSpaun, EnviropmentSpaun and PlayerTorch
 * to save their parts, flushes to disk and refreshes the menu. Load runs from Start and restores
 * the same values only when the scene's "IsLoad" flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveGame : MonoBehaviour
{
    public Transform player;
    public SelectInstrument selectInstr;
    public Timer timer;
    public Bag bag;
    public BotsSpaun botSpawn;
    public EnviropmentSpaun envirSpawn;
    public PlayerTorch playerTorch;
    private PlayerMove pm;
    Menu menu;

    private void Awake()
    {
        // Cached in Awake so Save and Load can use them from Start onward.
        menu = GetComponent<Menu>();
        pm = player.GetComponent<PlayerMove>();
    }
    // Start is called before the first frame update
    void Start()
    {
        Load();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Save()
    {
        int buildIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        string str = buildIndex.ToString();
        // Marks that a save exists for this scene.
        PlayerPrefs.SetInt(str + "IsSave", 1);
        PlayerPrefs.SetInt(str + "Health", PlayerState.GetHealth());
        PlayerPrefs.SetInt(str + "Food", PlayerState.GetFood());
        PlayerPrefs.SetInt(str + "Water", PlayerState.GetWater());
        PlayerPrefs.SetInt(str + "Tree", PlayerState.GetTree());
        PlayerPrefs.SetInt(str + "Rock", PlayerState.GetRock());
        PlayerPrefs.SetInt(str + "AbstractRes", PlayerState.GetAbstractRes());
        PlayerPrefs.SetInt(str + "Coal", PlayerState.GetCoal());
        PlayerPrefs.SetInt(str + "Iron", PlayerState.GetIron());
        PlayerPrefs.SetInt(str + "Instrument", PlayerState.GetInstrument());
        PlayerPrefs.SetInt(str + "Exp", PlayerState.GetExp());
        PlayerPrefs.SetFloat(str + "PosX", player.position.x);
        PlayerPrefs.SetFloat(str + "PosY", player.position.y);
        PlayerPrefs.SetFloat(str + "Time", timer.GetTime());
        PlayerPrefs.SetInt(str + "Turn", pm.GetPlayerTurn());
        bag.Save(str);
        botSpawn.Save(str);
        envirSpawn.Save(str);
        playerTorch.Save();
        // Flushes every key set above and by the helpers to disk.
        PlayerPrefs.Save();
        menu.CheckSave();
    }

    public void Load()
    {
        int buildIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        string str = buildIndex.ToString();
        // The flag is cleared at once, so a later start of this scene begins fresh unless the flag
        // is set again. EnviropmentSpaun's Awake has already read it to skip its initial scatter.
        if (PlayerPrefs.GetInt(str + "IsLoad") == 1)
        {
            PlayerPrefs.SetInt(str + "IsLoad", 0);
            PlayerState.SetHealth(PlayerPrefs.GetInt(str + "Health"));
            PlayerState.SetFood(PlayerPrefs.GetInt(str + "Food"));
            PlayerState.SetWater(PlayerPrefs.GetInt(str + "Water"));
            PlayerState.SetTree(PlayerPrefs.GetInt(str + "Tree"));
            PlayerState.SetRock(PlayerPrefs.GetInt(str + "Rock"));
            PlayerState.SetAbstractRes(PlayerPrefs.GetInt(str + "AbstractRes"));
            PlayerState.SetCoal(PlayerPrefs.GetInt(str + "Coal"));
            PlayerState.SetIron(PlayerPrefs.GetInt(str + "Iron"));
            PlayerState.SetExp(PlayerPrefs.GetInt(str + "Exp"));
            // The instrument is restored through SelectInstrument.Select rather than through
            // PlayerState directly.
            selectInstr.Select(PlayerPrefs.GetInt(str + "Instrument"));
            // Keeps the player's current z.
            player.position = new Vector3(PlayerPrefs.GetFloat(str + "PosX"), PlayerPrefs.GetFloat(str + "PosY"), player.position.z);
            // The same Move(turn) then Move(0) pair that PlayerDig uses to face a side.
            pm.Move(PlayerPrefs.GetInt(str + "Turn"));
            pm.Move(0);
            bag.Load(str);
            botSpawn.Load(str);
            envirSpawn.Load(str);
            timer.SetTime(PlayerPrefs.GetFloat(str + "Time"));
            playerTorch.Load();
        }
        // Runs whether or not a load happened.
        Camera.main.GetComponent<Pause>().Paused(1);
        Camera.main.GetComponent<Pause>().Paused(1);
    }
}
