/*
 * Tracks which entries in levels are unlocked and shows it through image tints, lock sprites and
 * button visibility. Unlock flags are stored in PlayerPrefs as "levelLock" plus the 0-based index.
 * Experience and save keys use 1-based level numbers. Start builds the UI caches and forces the
 * first level open. It then unlocks each next level whose predecessor has at least 1000
 * experience.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockLevel : MonoBehaviour
{
    public GameObject[] levels;

    private bool[] isUnLock;
    private Image[] levelImages;

    private Button[] lockLevelButton;
    private Image[] lockLevelImages;

    public Sprite LockedSprite, UnlockedSprite;

    private Color lockColor = new Color(1, .4f, .4f);
    private Color unlockColor = new Color(1, 1, 1);

    private int countLevels;

    private Button[] continueButton;
    private Button[] newGameButton;

    public void Start()
    {
        FirstStart();

        LevelUnlockExp();
    }

    private void LevelUnlockExp()
    {
        for (int i = 0; i < countLevels - 1; i++)
        {
            // Entry i reads key (i + 1) + "Exp"; "1Exp" at 1200 opens entry 1 (the second level).
            if (PlayerPrefs.GetInt((i + 1).ToString() + "Exp") >= 1000)
            {
                // The stored flag is checked first because Unlock toggles, so calling it on an
                // open level would lock it again.
                if (PlayerPrefs.GetInt("levelLock" + (i + 1).ToString()) == 0)
                {
                    Unlock(i + 1);
                }
            }
        }
    }

    private void FirstStart()
    {
        countLevels = levels.Length;
        levelImages = new Image[countLevels];
        lockLevelButton = new Button[countLevels];
        lockLevelImages = new Image[countLevels];
        continueButton = new Button[countLevels];
        newGameButton = new Button[countLevels];

        isUnLock = new bool[countLevels];

        for (int i = 0; i < countLevels; i++)
        {
            // Uses the first Button under each level entry as the lock indicator.
            lockLevelButton[i] = levels[i].GetComponentInChildren<Button>();
            lockLevelImages[i] = lockLevelButton[i].GetComponent<Image>();
            isUnLock[i] = PlayerPrefs.GetInt("levelLock" + i.ToString()) != 0;
            levelImages[i] = levels[i].GetComponentInChildren<Image>();
            // Buttons 1 and 3, in hierarchy order, are taken as Continue and New Game, so each
            // entry needs at least four Buttons.
            continueButton[i] = levels[i].GetComponentsInChildren<Button>()[1];
            newGameButton[i] = levels[i].GetComponentsInChildren<Button>()[3];
        }

        // The first level is open whatever its stored flag; this override is not written to
        // PlayerPrefs.
        isUnLock[0] = true;
        Refresh();
    }

    private void EnabledButton()
    {
        for (int i = 0; i < countLevels; i++)
        {
            if (!isUnLock[i])
            {
                newGameButton[i].gameObject.SetActive(false);
                continueButton[i].gameObject.SetActive(false);

            }
            else
            {
                newGameButton[i].gameObject.SetActive(true);
                continueButton[i].gameObject.SetActive(true);

            }

            // The final Continue rule replaces the one above: it shows only when the level is open
            // and its 1-based "IsSave" flag is nonzero.
            if (PlayerPrefs.GetInt((i + 1).ToString() + "IsSave") == 0)
                continueButton[i].gameObject.SetActive(false);
            else if (!isUnLock[i])
                continueButton[i].gameObject.SetActive(false);
            else
                continueButton[i].gameObject.SetActive(true);
        }
    }

        
    void Update()
    {
    }

    /// <summary>
    /// Tints locked entries reddish with the locked sprite and open ones white with the unlocked
    /// sprite, then updates the buttons.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < countLevels; i++)
        {
            if (!isUnLock[i])
            {
                levelImages[i].color = lockColor;
                lockLevelImages[i].sprite = LockedSprite;
            }
            else
            {
                levelImages[i].color = unlockColor;
                lockLevelImages[i].sprite = UnlockedSprite;
            }
        }

        EnabledButton();
    }

    public bool GetIsUnLockLevelById(int id)
    {
        // The id is 0-based; an id outside levels throws.
        return isUnLock[id];
    }

    public void Unlock(int id)
    {
        // Toggles rather than sets: the new state is stored as 1 or 0, and two calls leave the
        // level locked again.
        isUnLock[id] = !isUnLock[id];
        int levelLock = 1;
        if (!isUnLock[id])
            levelLock = 0;
        PlayerPrefs.SetInt("levelLock" + id.ToString(), levelLock);
        Refresh();
    }
}
