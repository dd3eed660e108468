// Stand-in for the ad networks: a banner that is shown or hidden, none once no-ads is bought, and
// an interstitial that closes at once and tells AdmobHandler.OnInterstitialCloseAct.
using System;
using UnityEngine;

public class AdNetworks : MonoBehaviour {
    public static AdNetworks instance;
    public bool BannerShown { get; private set; }

    void Awake () {
        instance = this;
    }

    public void ShowBanner () {
        BannerShown = !Progress.settings.NoAdsBought;
        Debug.Log ("ADS -> banner shown: " + BannerShown);
    }

    public void HideBanner () {
        BannerShown = false;
    }

    public void ShowInterstitial () {
        Debug.Log ("ADS -> interstitial shown and closed");
        AdmobHandler.OnInterstitialCloseAct?.Invoke ();
    }
}

public static class AdmobHandler {
    public static Action OnInterstitialCloseAct;
}
