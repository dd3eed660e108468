/*
 * Shows the feedback form or the rate-us panel by activating SubmitUI or RateUsUI, and logs each.
 * Hide deactivates both, so both fields must be set before any call.
 */
using UnityEngine;

/// <summary>The feedback form and the rate-us prompt.</summary>
public class FeedbackController : MonoBehaviour {
    public GameObject SubmitUI;
    public GameObject RateUsUI;

    public void ShowSubmit () {
        SubmitUI.SetActive (true);
        Debug.Log ("FEEDBACK -> form shown");
    }

    public void ShowFeedback () {
        RateUsUI.SetActive (true);
        Debug.Log ("FEEDBACK -> rate us shown");
    }

    public void Hide () {
        SubmitUI.SetActive (false);
        RateUsUI.SetActive (false);
    }
}
