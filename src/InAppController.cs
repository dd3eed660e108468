/*
 * Buying asks Store.Purchase and restoring asks Store.IsOwned for both products, and every answer
 * goes through Grant, which changes nothing when unpaid. A paid no_ads sets NoAdsBought and hides
 * the banner. Any other paid product adds the in-app people to List.instance only while
 * MorePeopleBought is still false, so repeated buys or restores never add them twice. Every paid
 * grant saves Progress.
 */
using UnityEngine;

/// <summary>Asks the store for the purchases and grants what it says is paid.</summary>
public class InAppController : Singleton<InAppController> {
    const string NO_ADS = "no_ads";
    const string MORE_PEOPLE = "more_people";

    public void BuyNoAds () {
        Grant (NO_ADS, Store.Purchase (NO_ADS));
    }

    public void BuyMorePeople () {
        Grant (MORE_PEOPLE, Store.Purchase (MORE_PEOPLE));
    }

    public void RestorePurchases () {
        Grant (NO_ADS, Store.IsOwned (NO_ADS));
        Grant (MORE_PEOPLE, Store.IsOwned (MORE_PEOPLE));
    }

    void Grant (string product, bool paid) {
        if (!paid) {
            Debug.Log ("IN_APP -> " + product + " not paid, nothing changes");
            return;
        }
        if (product == NO_ADS) {
            Progress.settings.NoAdsBought = true;
            AdNetworks.instance.HideBanner ();
        } else if (!Progress.settings.MorePeopleBought) {
            Progress.settings.MorePeopleBought = true;
            List.instance.AddInApp ();
        }
        Progress.Save ();
        Debug.Log ("IN_APP -> " + product + " granted");
    }
}
