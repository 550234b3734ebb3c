/*
 * Stand-in for the ad network's wrapper: no ad network is reachable here, so each call only logs
 * the ad it would show, and a rewarded ad counts as watched to the end.
 */
using UnityEngine;

public static class AdsWrapper
{
    public static void ShowAds() => Debug.Log("ad");

    public static void ShowAds(float delay) => Debug.Log("ad after " + delay + " s");

    public static bool ShowRewAds()
    {
        Debug.Log("rewarded ad, watched to the end");
        return true;
    }
}
