using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads the interstitial that GameOver shows before leaving the level.
/// </summary>
public class InterstitialAds : MonoBehaviour
{
    public string AdUnitId;
    public InterstitialAd interstitial;
    void Start()
    {
        interstitial = new InterstitialAd(AdUnitId);
        interstitial.LoadAd(new AdRequest());
    }
}
