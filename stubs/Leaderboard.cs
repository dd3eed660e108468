// Stand-in for the platform's leaderboard service: showing it only logs.
using UnityEngine;

public class Leaderboard {
    public static Leaderboard instance = new Leaderboard ();

    public void showLeaderboard () {
        Debug.Log ("LEADERBOARD -> shown");
    }
}
