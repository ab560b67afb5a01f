// Plain stand-in for the game's ad handler (AdMob interstitials, the Leadbolt alert): ad services are not rebuilt,
// so it only prints what would happen.
using UnityEngine;

public class AdsHandler
{
    public static AdsHandler Instance = new AdsHandler();
    bool requested;

    public void InitializeAdmobInterstitial()
    {
        requested = true;
        Debug.Log("ad: interstitial requested");
    }

    // Shows a requested interstitial; after it, SoundController's timer runs again.
    public void ShowAdmobInterstitial()
    {
        Debug.Log(requested ? "ad: interstitial shown" : "ad: no interstitial loaded");
        requested = false;
        GameManager.Instance.isAdReady = false;
    }

    public void ShowLeadboltAlert()
    {
        Debug.Log("ad: Leadbolt alert");
    }
}
