/*
 * Gives each test a fresh scene. The constructor sends console output, and with it the stub's
 * Debug.Log, into log. It also clears PlayerPrefs, the progress settings and Store.Paid, then
 * builds a Scene from Roster. Parallel runs are disabled because this setup resets static state.
 * Pick returns the button command for the older or the younger person shown.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>A fresh scene from the example's code, no saved progress, an unpaid store.</summary>
public abstract class SceneTest {
    protected static readonly string[] Roster = {
        "base;Old One;1/2/1930;1930;old",
        "base;No Picture;;1940;",
        "base;Middle One;;1960;middle",
        "base;Young One;12/31/2000;2000;young",
        "inapp;Extra One;5/5/1950;1950;extra",
        "inapp;Extra Hidden;5/5/1951;1951;",
    };
    protected readonly StringWriter log = new StringWriter ();
    protected Scene scene;

    protected SceneTest () {
        Console.SetOut (log);
        PlayerPrefs.DeleteAll ();
        Progress.settings = new Progress.Settings ();
        Store.Paid.Clear ();
        Load ();
    }

    protected void Load () {
        // Unloading first disables and destroys the previous scene's objects, so they stop getting
        // Start and Update calls.
        Engine.Unload ();
        scene = new Scene (Roster);
    }

    protected string Do (string command) {
        return scene.Command (command);
    }

    protected string[] Names {
        get { return scene.Roster.itemList.Select (item => item.Name).ToArray (); }
    }

    /// <summary>The button of the older person shown, or of the younger one.</summary>
    protected string Pick (bool older) {
        int Days (string name) => scene.Roster.itemList.First (item => item.Name == name).GetTotalDays ();
        // On equal ages firstOlder is false, so asking for the older person returns the right
        // button.
        bool firstOlder = Days (scene.Play.TextName1.text) > Days (scene.Play.TextName2.text);
        return firstOlder == older ? "press ButtonLeft" : "press ButtonRight";
    }
}
