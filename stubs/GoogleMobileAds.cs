// Stand-in for the mobile ads SDK (no ad network here): an interstitial "loads" at once, and Show
// prints a line where the ad would cover the screen.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        /// <summary>An interstitial is shown once; another needs another LoadAd.</summary>
        public void Show()
        {
            Console.WriteLine("[ad] interstitial " + adUnitId + " shown");
            loaded = false;
        }
    }
}
