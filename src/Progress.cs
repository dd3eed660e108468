/*
 * Settings reads each value from PlayerPrefs once, when the static settings field is created on
 * first use of Progress. Booleans are stored as 1 or 0, and a missing key means sound on, no
 * purchases and scores of 0. Changes to settings stay in memory until Save writes all five keys
 * back. ResetProgress zeroes only BestScore and then saves.
 */
using UnityEngine;

/// <summary>What the player keeps between runs, read from and saved to PlayerPrefs.</summary>
public static class Progress {
    public class Settings {
        public bool MorePeopleBought = PlayerPrefs.GetInt ("MorePeopleBought", 0) == 1;
        public bool NoAdsBought = PlayerPrefs.GetInt ("NoAdsBought", 0) == 1;
        public bool IsAudio = PlayerPrefs.GetInt ("IsAudio", 1) == 1;
        public int BestScore = PlayerPrefs.GetInt ("BestScore", 0);
        public int NotificationID = PlayerPrefs.GetInt ("NotificationID", 0);
    }

    public static Settings settings = new Settings ();

    public static void Save () {
        PlayerPrefs.SetInt ("MorePeopleBought", settings.MorePeopleBought ? 1 : 0);
        PlayerPrefs.SetInt ("NoAdsBought", settings.NoAdsBought ? 1 : 0);
        PlayerPrefs.SetInt ("IsAudio", settings.IsAudio ? 1 : 0);
        PlayerPrefs.SetInt ("BestScore", settings.BestScore);
        PlayerPrefs.SetInt ("NotificationID", settings.NotificationID);
    }

    /// <summary>Clears the best score; purchases and sound stay.</summary>
    public static void ResetProgress () {
        settings.BestScore = 0;
        Save ();
        Debug.Log ("PROGRESS_RESET");
    }
}
