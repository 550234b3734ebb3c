using UnityEngine;

public class PlayerAddState : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddHealth()
    {
        if (AdsWrapper.ShowRewAds())
        {
            PlayerState.SetHealth(20);
        }
    }
    public void AddFood()
    {
        if (AdsWrapper.ShowRewAds())
        {
            PlayerState.SetFood(10);
        }
    }
    public void AddWater()
    {
        if (AdsWrapper.ShowRewAds())
        {
            PlayerState.SetWater(10);
        }
    }
}
