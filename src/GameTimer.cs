/*
 * While running, each Update takes the frame's deltaTime from timeLeft. Any Update that finds
 * timeLeft at or below zero calls PlayManager.instance.GameOver. StartTimer(true) refills
 * TimePerPair first, and StartTimer(false) resumes from what is left.
 */
using UnityEngine;

/// <summary>The countdown for one pair; at zero the game is over.</summary>
public class GameTimer : MonoBehaviour {
    public float TimePerPair = 10f;
    float timeLeft;
    bool running;

    public void StartTimer (bool reset) {
        if (reset)
            FullResetTimer ();
        running = true;
    }

    public void StopTimer () {
        running = false;
    }

    public void FullResetTimer () {
        timeLeft = TimePerPair;
    }

    void Update () {
        if (!running)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0) {
            Debug.Log ("TIME_OUT");
            PlayManager.instance.GameOver ();
        }
    }
}
