// A stand-in for the ad service, which is not rebuilt here: it shows no ad and prints what it would show.
using UnityEngine;

public class ShowAds : MonoBehaviour
{
    public void ShowBanner()
    {
        print("ad: a banner ad");
    }

    public void ShowInterstitial()
    {
        print("ad: an interstitial ad");
    }
}
