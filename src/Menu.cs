/*
 * Handles the menu buttons: resuming, restarting or leaving the scene, and loading a save. The
 * PlayerPrefs key made of the scene build index plus "IsSave" marks a save, and it also decides
 * whether the load button shows.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject LoadButton;
    // Use this for initialization
    void Start()
    {
        CheckSave();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Continue()
    {


        // Paused(1) while paused closes canvas 1 and sets time running again.
        Camera.main.GetComponent<Pause>().Paused(1);
    }
    public void Restart()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // Time.timeScale stays global across scene loads, so it is reset from the menu's frozen
        // zero.
        Time.timeScale = 1;
    }
    public void Exit()
    {
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }
    public void Load()
    {
            int ID = SceneManager.GetActiveScene().buildIndex;
            if (PlayerPrefs.GetInt(ID + "IsSave") == 1)
            {
                // Marks the reload as a load under the build index plus "IsLoad" before reloading
                // the same scene.
                PlayerPrefs.SetInt(ID + "IsLoad", 1);
                PlayerPrefs.Save();
                SceneManager.LoadScene(ID);
            }
    }
    public void CheckSave()
    {

        if (PlayerPrefs.GetInt(SceneManager.GetActiveScene().buildIndex + "IsSave") == 1)
        {
            LoadButton.SetActive(true);
        }
        else
        {
            LoadButton.SetActive(false);
        }
    }
}
