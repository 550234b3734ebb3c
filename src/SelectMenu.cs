/*
 * Shows one menu from Menus at a time by deactivating all of them, then activating the chosen
 * index. Start shows menu 0 and requests an ad with a 3-second argument. The index must be within
 * Menus.
 */
using UnityEngine;
using UnityEngine.Serialization;


public class SelectMenu : MonoBehaviour
{

    public GameObject[] Menus;

    void Start()
    {
        foreach (var menu in Menus)
        {
            menu.SetActive(false);
        }

        Menus[0].SetActive(true);
        AdsWrapper.ShowAds(3f);
    }


    void Update()
    {

    }

    public void SetActiveMenu(int idMenu)
    {
        foreach (var menu in Menus)
        {
            menu.SetActive(false);
        }

        Menus[idMenu].SetActive(true);
    }
}
