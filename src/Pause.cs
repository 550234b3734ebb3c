/*
 * Switches menu canvases and freezes or resumes time. Canvases[0] is the only canvas shown at
 * start. Paused(int) toggles a canvas: index 4 is build mode, which swaps out canvas 2 and keeps
 * time running; 3 calls SetActiveItem on a recipe list; 1 may show an ad. Paused(bool) shows
 * canvas 1 as a death screen with two buttons hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{

    public GameObject[] Canvases;
    private bool isPause;

    public PlayerBuild pb;
    private bool isBuild;

    // Use this for initialization
    void Start()
    {
        foreach (var item in Canvases)
        {
            item.SetActive(false);
        }
        Canvases[0].SetActive(true);
        isPause = false;
    }

    void Update()
    {
        if (Time.realtimeSinceStartup%120 < (Time.realtimeSinceStartup - Time.unscaledDeltaTime)%120)
        {
            AdsWrapper.ShowAds();
        }
    }

    public void Paused(int idCanvas)
    {
        
        // Index 4 always takes the else branch, so build mode never sets isPause or zeroes time;
        // any call made while paused closes the given canvas and resumes time.
        if (isPause == false && idCanvas != 4)
        {
            if (isBuild)
            {
                // Opening a menu during build mode ends the build first.
                pb.StopBuild();
            }

            isPause = true;
            Canvases[idCanvas].SetActive(true);
            Time.timeScale = 0;
            if(idCanvas == 3)
            {
                Canvases[idCanvas].GetComponent<AddingStartRecipies>().recList.SetActiveItem();
            }
            if (idCanvas == 1)
            {
                // The integer Random.Range excludes 11, so 3 of 11 values show an ad.
                int rnd = Random.Range(0, 11);
                if (rnd < 3)
                {
                    AdsWrapper.ShowAds();
                }
                
            }
            
        }
        else
        {
            isPause = false;
            Canvases[idCanvas].SetActive(false);
            Time.timeScale = 1;
            if(idCanvas == 4)
            {
                // Each call with 4 flips build mode: the first hides canvas 2 and shows canvas 4,
                // the next hides canvas 4.
                if(isBuild == false)
                {
                    Canvases[2].SetActive(false);
                    Canvases[4].SetActive(true);
                    isBuild = true;
                }else
                {
                    Canvases[4].SetActive(false);
                    isBuild = false;
                }
            }
        }

    }
    public bool IsBuild()
    {
        return isBuild;
    }
    public void Paused(bool isDeath)
    {
        if (isDeath)
        {
            Canvases[1].SetActive(true);
            // Hides the first Button found and the third in hierarchy order, keeping the others on
            // the death screen.
            Canvases[1].GetComponentInChildren<Button>().gameObject.SetActive(false);
            Canvases[1].GetComponentsInChildren<Button>()[2].gameObject.SetActive(false);
            Time.timeScale = 0;
        }
    }
    public bool GetPause()
    {
        return isPause;
    }
}
