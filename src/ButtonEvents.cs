/*
 * Menu button handlers that start or resume a level by scene index once the matching unlock flag
 * allows it. Level ids here are 1-based while UnlockLevel indexes from 0, hence the levelId - 1
 * lookups. Continue also needs the level's "IsSave" flag to be 1. Both handlers switch to menu 2
 * while loading.
 */
using UnityEngine;

public class ButtonEvents : MonoBehaviour
{
    public SelectMenu selectMenu;
    public LoadLevel loadLevel;
    private UnlockLevel unlockLevel;

    void Start()
    {
        unlockLevel = GetComponent<UnlockLevel>();
    }


    void Update()
    {
        
    }

    public void NewGame(int levelId)
    {
        // Level 1 checks unlock entry 0, level 2 checks entry 1, and so on.
        if(unlockLevel.GetIsUnLockLevelById(levelId - 1))
        {
            loadLevel.StartLoad(levelId);
            selectMenu.SetActiveMenu(2);
        }
    }

    public void Continue(int levelId)
    {
        if (PlayerPrefs.GetInt(levelId + "IsSave") == 1)
        {
            if (unlockLevel.GetIsUnLockLevelById(levelId - 1))
            {
                // The "IsLoad" flag is written and flushed to disk before the scene load begins.
                PlayerPrefs.SetInt(levelId.ToString() + "IsLoad", 1);
                PlayerPrefs.Save();
                loadLevel.StartLoad(levelId);
                selectMenu.SetActiveMenu(2);
            }
        }
    }

    public void Back()
    {
        selectMenu.SetActiveMenu(0);
    }

    public void DeleteSave(int levelId)
    {
        if (PlayerPrefs.GetInt(levelId + "IsSave") == 1)
        {
            PlayerPrefs.SetInt(levelId + "IsSave" , 0);
            // Refresh re-evaluates button visibility so the Continue button hides for the cleared
            // save.
            unlockLevel.Refresh();
        }
        
    }
}
