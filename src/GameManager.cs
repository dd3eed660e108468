/*
 * Holds the current game state, which changes only through SetState and is logged there. Each
 * Update invokes OnQuitAction, if set, on the frame Escape goes down.
 */
using System;
using UnityEngine;

public class GameManager : Singleton<GameManager> {
    public enum State { Menu, Game, SideMenu, About, Finish, Feedback }

    /// <summary>Invoked when the back key goes down.</summary>
    public static Action OnQuitAction;

    public State GameState { get; private set; }

    public void SetState (State state) {
        GameState = state;
        Debug.Log ("STATE -> " + state);
    }

    void Update () {
        if (Input.GetKeyDown (KeyCode.Escape))
            OnQuitAction?.Invoke ();
    }
}
