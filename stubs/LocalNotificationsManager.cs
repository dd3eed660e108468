// Stand-in for the device's local notifications: keeps the pending ones in memory and logs what
// it schedules.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotificationsManager {
    public static readonly Dictionary<int, string> Pending = new ();
    static int lastId;

    public static void ClearAll () {
        Pending.Clear ();
    }

    public static int ScheduleLocalNotification (string title, string text, int seconds) {
        Pending[++lastId] = title + ": " + text;
        Debug.Log ("NOTIFICATION " + lastId + " in " + seconds + " s -> " + Pending[lastId]);
        return lastId;
    }
}
