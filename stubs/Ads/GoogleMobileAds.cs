// Stand-in for Google Mobile Ads / AdMob (ad service, not rebuilt): an interstitial loads and shows at once, printing so.
using UnityEngine;

namespace GoogleMobileAds.Api {
    public class AdRequest {
        public class Builder {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; EngineHost.Print("Ad: interstitial loaded"); }
        public bool IsLoaded() { return loaded; }
        public void Show() {
            if (!loaded) return;
            loaded = false;
            EngineHost.Print("Ad: interstitial shown");
        }
    }
}
