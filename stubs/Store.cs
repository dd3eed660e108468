// Stand-in for the app store's billing that InAppController asks. It answers unpaid: only a
// test's own call may add a product to Paid.
using System.Collections.Generic;
using UnityEngine;

public static class Store {
    public static readonly HashSet<string> Paid = new ();

    public static bool Purchase (string product) {
        Debug.Log ("STORE -> " + product + (Paid.Contains (product) ? " paid" : " unpaid"));
        return Paid.Contains (product);
    }

    public static bool IsOwned (string product) {
        return Paid.Contains (product);
    }
}
