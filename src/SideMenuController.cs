/*
 * Slides a side menu panel (Root) in and out and routes its buttons to game, ad, audio and
 * purchase calls. Opening remembers the current GameManager state and switches to SideMenu.
 * Closing restores that state unless a button has already set its own state and cleared
 * needChangeStateBack. ShowCoroutine runs the animation, and isSliding blocks other Show calls
 * until it ends. A leftward swipe inside the marker rectangle closes the menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SideMenuController : MonoBehaviour {
    public GameObject Root;
    public Button ButtonOpenMenu;
    public Button ButtonCloseMenu;

    public Button ButtonMainMenu;
    public Button ButtonLeaderboard;
    public Button ButtonSound;
    public Button ButtonAbout;
    public Button ButtonFeedback;
    public Button ButtonResetProgress;

    public GameObject ToggleSoundOn;
    public GameObject ToggleSoundOff;

    [Header ("In-App")]
    public Button ButtonNoAds;
    public Button ButtonMorePeople;
    public Button ButtonRestorePurchases;

    [Header ("Other windows")]
    public FeedbackController Feedback;
    public GameObject GameplayUI;
    public GameObject GameOverUI;
    public GameObject MenuUI;
    public GameObject AboutUI;

    /// <summary>
    /// Each starts as an empty delegate, so callers can invoke it without a null check whether or
    /// not a menu has subscribed.
    /// </summary>
    public static Action OnGameplayStartAct = () => { };
    public static Action OnGameplayEndAct = () => { };

    bool IsAudio = false;
    /// <summary>
    /// The state to return to when the menu closes, captured in Show when opening.
    /// </summary>
    GameManager.State prevState = GameManager.State.SideMenu;
    /// <summary>
    /// True while ShowCoroutine runs, including the open button fade after closing; Show ignores
    /// calls meanwhile.
    /// </summary>
    bool isSliding = false;

    [Header ("Swipe Left")]
    public Transform MarkerLeft;
    public Transform MarkerRight;
    public Transform MarkerTop;
    public Transform MarkerBottom;

    public Transform OpenPosition;
    public Transform ClosePosition;

    public float TimeNeeded = 0.5f;
    bool isDragging = false;
    /// <summary>
    /// Cleared by buttons that set their own state before closing, so Show(false) does not
    /// overwrite that state with prevState.
    /// </summary>
    bool needChangeStateBack = true;

    Vector3 startTouchPos;
    Vector3 prevTouchPos;

    void OnEnable () {
        AudioManager.instance.IsAudio = AudioManager.instance.IsAudio;
        ToggleSoundOn.SetActive (AudioManager.instance.IsAudio);
        ToggleSoundOff.SetActive (!AudioManager.instance.IsAudio);

        ButtonOpenMenu.onClick.AddListener (OnButtonOpenMenuClick);
        ButtonCloseMenu.onClick.AddListener (OnButtonCloseMenuClick);
        ButtonMainMenu.onClick.AddListener (OnButtonMainMenuClick);
        ButtonLeaderboard.onClick.AddListener (OnButtonLeaderboardClick);
        ButtonSound.onClick.AddListener (OnButtonSoundClick);
        ButtonAbout.onClick.AddListener (OnButtonAboutClick);
        ButtonFeedback.onClick.AddListener (OnButtonFeedbackClick);
        ButtonResetProgress.onClick.AddListener (OnButtonResetProgressClick);
        ButtonNoAds.onClick.AddListener (OnButtonNoAdsClick);
        ButtonMorePeople.onClick.AddListener (OnButtonMorePeopleClick);
        ButtonRestorePurchases.onClick.AddListener (OnButtonRestorePurchasesClick);


        OnGameplayStartAct += OnGameplayStart;
        OnGameplayEndAct += OnGameplayEnd;

        StartCoroutine (WaitForOneFrame ());

        GameManager.OnQuitAction += OnQuit;
    }
    /// <summary>
    /// Handles back or quit by state. The side menu closes, About hides its panel and returns to
    /// the main menu, and Finish returns to the main menu. Any other state is left unchanged.
    /// </summary>
    void OnQuit () {
        if (Singleton<GameManager>.Instance.GameState == GameManager.State.SideMenu) {
            OnButtonCloseMenuClick ();
        }
        else if (Singleton<GameManager>.Instance.GameState == GameManager.State.About) {
            AboutUI.SetActive (false);
            OnButtonMainMenuClick ();
        }
        else if (Singleton<GameManager>.Instance.GameState == GameManager.State.Finish) {
            OnButtonMainMenuClick ();
        }
    }
    void OnButtonResetProgressClick () {
        Progress.ResetProgress ();
    }

    void OnButtonRestorePurchasesClick () {
        Singleton<InAppController>.Instance.RestorePurchases ();
    }

    void OnButtonMorePeopleClick () {
        Singleton<InAppController>.Instance.BuyMorePeople ();
    }

    void OnButtonNoAdsClick () {
        Singleton<InAppController>.Instance.BuyNoAds ();
    }

    IEnumerator WaitForOneFrame () {
        yield return 0;
        ButtonOpenMenu.gameObject.SetActive (true);
    }

    void OnDisable () {
        ButtonOpenMenu.onClick.RemoveAllListeners ();
        ButtonCloseMenu.onClick.RemoveAllListeners ();
        ButtonMainMenu.onClick.RemoveAllListeners ();
        ButtonLeaderboard.onClick.RemoveAllListeners ();
        ButtonSound.onClick.RemoveAllListeners ();
        ButtonAbout.onClick.RemoveAllListeners ();
        ButtonFeedback.onClick.RemoveAllListeners ();
        ButtonResetProgress.onClick.RemoveAllListeners ();
        ButtonNoAds.onClick.RemoveAllListeners ();
        ButtonMorePeople.onClick.RemoveAllListeners ();
        ButtonRestorePurchases.onClick.RemoveAllListeners ();

        OnGameplayStartAct -= OnGameplayStart;
        OnGameplayEndAct -= OnGameplayEnd;

        GameManager.OnQuitAction -= OnQuit;
    }

    void OnButtonFeedbackClick () {
        // The flag is cleared before Show(false), so closing keeps the Feedback state instead of
        // restoring prevState.
        needChangeStateBack = false;
        Singleton<GameManager>.Instance.SetState (GameManager.State.Feedback);
        Show (false);
        AdNetworks.instance.HideBanner ();
        Feedback.ShowSubmit ();
        AboutUI.SetActive(false);
    }
    void OnGameplayEnd () {
        ButtonOpenMenu.gameObject.SetActive (true);
    }

    void OnGameplayStart () {
        Root.SetActive (false);
        ButtonOpenMenu.gameObject.SetActive (false);
    }

    void OnButtonOpenMenuClick () {
        Show (true);
    }

    void OnButtonCloseMenuClick () {
        Show (false);
    }

    void OnButtonMainMenuClick () {
        // SetState and the cleared flag must both come before OnButtonCloseMenuClick, or closing
        // would switch back to prevState and undo Menu.
        Singleton<GameManager>.Instance.SetState (GameManager.State.Menu);
        needChangeStateBack = false;
        Feedback.Hide ();
        AdNetworks.instance.HideBanner ();
        AboutUI.SetActive (false);

        GameOverUI.SetActive (false);
        MenuUI.SetActive (true);
        OnButtonCloseMenuClick ();
        PlayManager.instance.RateUsManager.ShowFeedback();
    }

    void OnButtonLeaderboardClick () {
        Leaderboard.instance.showLeaderboard ();
    }

    void OnButtonSoundClick () {
        AudioManager.instance.IsAudio = !AudioManager.instance.IsAudio;
        ToggleSoundOn.SetActive (AudioManager.instance.IsAudio);
        ToggleSoundOff.SetActive (!AudioManager.instance.IsAudio);
    }
    void OnButtonAboutClick () {
        // The About state is set and the flag cleared before closing, so Show(false) leaves About
        // in place. The panel is shown after the close animation starts.
        Singleton<GameManager>.Instance.SetState (GameManager.State.About);
        needChangeStateBack = false;
        Feedback.Hide ();
        AdNetworks.instance.HideBanner ();
        OnButtonCloseMenuClick ();
        AboutUI.SetActive (true);

    }

    void Show (bool enable) {
        // A call during a running slide or fade is dropped entirely, including its state change.
        if (isSliding) {
            return;
        }

        if (enable) {
            // Reset on every open, so a plain close restores the remembered state.
            needChangeStateBack = true;
            // Holds whatever state was active when the menu opened, unless the menu is already open.
            if (Singleton<GameManager>.Instance.GameState != GameManager.State.SideMenu) {
                prevState = Singleton<GameManager>.Instance.GameState;
            }

            Singleton<GameManager>.Instance.SetState (GameManager.State.SideMenu);
        } else {
            // Without the flag, closing would restore prevState even after a button switched to
            // Feedback, Menu or About.
            if (needChangeStateBack) {
                Singleton<GameManager>.Instance.SetState (prevState);

            }
        }
        StartCoroutine (ShowCoroutine (enable));
    }

    IEnumerator ShowCoroutine (bool enable) {
        isSliding = true;

        if (enable) {
            Root.SetActive (true);
            ButtonOpenMenu.gameObject.SetActive (false);
        }
        Vector3 startPos = enable ? ClosePosition.position : OpenPosition.position;
        Vector3 endPos = enable ? OpenPosition.position : ClosePosition.position;

        // time is normalized progress, and each frame adds deltaTime / 0.3, so the slide lasts
        // about 0.3 seconds. At 60 fps it adds about 0.056 and ends after about 18 frames.
        // Vector3.Lerp clamps t to 1, so the last frame lands exactly on endPos even when time
        // overshoots.
        float time = 0;
        float timeNeeded = 0.3f;
        while (time < 1) {
            time += Time.deltaTime / timeNeeded;
            Root.transform.position = Vector3.Lerp (startPos, endPos, time);
            yield return 0;
        }
        if (!enable) {
            Root.SetActive (false);
            time = 0;
            // After closing, the open button fades from alpha 0 to 1 over 0.5 seconds, but only if
            // it was hidden. Its colour is also reset to white.
            if (!ButtonOpenMenu.gameObject.activeSelf) {
                ButtonOpenMenu.gameObject.SetActive (true);
                Image image = ButtonOpenMenu.image;
                image.color = new Color (1, 1, 1, 0);
                while (time < 1) {
                    time += Time.deltaTime / 0.5f;
                    image.color = new Color (1, 1, 1, Mathf.Lerp (0f, 1f, time));
                    yield return 0;
                }
            }
        }

        isSliding = false;
    }

    /// <summary>
    /// Tracks a press inside the rectangle bounded by the four markers. The first inside sample
    /// becomes startTouchPos, and each later one updates prevTouchPos. Samples outside are ignored
    /// but do not end the drag.
    /// </summary>
    void Update () {
        if (Input.GetMouseButton (0))
        {
            Vector3 pos = Input.mousePosition;
            pos.z = 0;
            // Camera.main converts the pointer to world space so it can be compared with the
            // markers' world positions. z is zeroed so only x and y count.
            Vector3 touchPos = Camera.main.ScreenToWorldPoint (pos);
            touchPos.z = 0;
            if (touchPos.x >= MarkerLeft.position.x &&
                touchPos.x <= MarkerRight.position.x &&
                touchPos.y >= MarkerBottom.position.y &&
                touchPos.y <= MarkerTop.position.y)
            {

                if (!isDragging)
                {
                    isDragging = true;
                    startTouchPos = touchPos;
                }

                prevTouchPos = touchPos;
            }

        }
        if (Input.GetMouseButtonUp (0))
        {
            if (isDragging)
            {
                // On release, horizontal travel is measured as a share of the rectangle width.
                // With width 10, start x 4 and last x 3.2, total.x is -0.8 and fraction is 0.08.
                // That is leftward and above 0.05, so the menu closes. A rightward swipe never
                // closes it.
                Vector3 total = prevTouchPos - startTouchPos;

                float width = MarkerRight.position.x - MarkerLeft.position.x;

                float fraction = Mathf.Abs(total.x) / width;

                if (total.x < 0 && fraction > 0.05f)
                {
                    Show(false);
                }
            }

            // Cleared on every release, so each press starts a new drag.
            isDragging = false;
        }
    }
}
