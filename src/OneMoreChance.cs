/*
 * A button that, once used, dims itself and shows an interstitial through AdNetworks. When
 * AdmobHandler raises OnInterstitialCloseAct, it sets the Game state, starts a match with
 * NewMatch(false) and restarts the timer. EnableOneMoreChance makes the button usable and opaque
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneMoreChance : MonoBehaviour {

    public static OneMoreChance instance;
    public Button thisButton;
    public Text thisText;
    public Image thisImage;
    /// <summary>
    /// Guards against this instance subscribing twice.
    /// </summary>
    private bool isListening;

    void Awake()
    {
        instance = this;
        // Subscribed once per instance and removed at destroy, so a closed interstitial triggers
        // OnInterstitialClose even after this object is disabled.
        if (!isListening)
        {
            isListening = true;
            AdmobHandler.OnInterstitialCloseAct += OnInterstitialClose;
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        // Unsubscribing keeps the static event from calling a destroyed instance.
        AdmobHandler.OnInterstitialCloseAct -= OnInterstitialClose;
    }

    public void UseOneMoreChance()
    {
        // Disabling interaction stops a second use until EnableOneMoreChance runs.
        thisButton.interactable = false;
        thisText.color = SetHiddenAlpha(thisText.color, true);
        thisImage.color = SetHiddenAlpha(thisImage.color, true);
        Debug.Log("DO THE UNITY VIDEO HERE");
        AdNetworks.instance.ShowInterstitial();  
    }

    public void EnableOneMoreChance()
    {
        thisButton.interactable = true;
        thisText.color = SetHiddenAlpha(thisText.color, false);
        thisImage.color = SetHiddenAlpha(thisImage.color, false);
    }

    /// <summary>
    /// Copies the colour and changes only alpha, to 0.3 when hidden and 1 otherwise, so RGB is
    /// kept.
    /// </summary>
    public Color SetHiddenAlpha(Color objColor, bool hidden = true)
    {
        if (hidden)
        {
            Color newColor = objColor;
            newColor.a = 0.3f;
            return newColor;
        }
        else
        {
            Color newColor = objColor;
            newColor.a = 1f;
            return newColor;
        }
    }

    public void OnInterstitialClose()
    {
        Debug.Log("OnInterstitialClose");
        Singleton<GameManager>.Instance.SetState(GameManager.State.Game);
        PlayManager.instance.NewMatch(false);
        // The timer is stopped before it is started again.
        PlayManager.instance.timer.StopTimer();
        PlayManager.instance.timer.StartTimer(false);
    }
}
