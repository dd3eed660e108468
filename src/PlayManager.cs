/*
 * Runs the which-is-older game. NewMatch draws two different people from List.instance.itemList,
 * shows their names, pictures and the score, and restarts the timer. Pick compares the two
 * people's ages in days. A right pick adds a point and calls NewMatch(false), which keeps the
 * score. A wrong one calls GameOver, which stops the timer, saves a new best, switches to the
 * Finish state and shows GameOverUI. Only NewMatch(true) clears the score and sets the Game state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows two people; picking the older scores, anything else ends the game.</summary>
public class PlayManager : MonoBehaviour {
    public static PlayManager instance;
    public GameTimer timer;
    public FeedbackController RateUsManager;
    public AudioClip SndStartNewGame;
    public GameObject GameOverUI;
    public Text TextName1;
    public Text TextName2;
    public Text TextScore;
    public RawImage Image1;
    public RawImage Image2;

    int score;
    Item item1;
    Item item2;

    void Awake () {
        instance = this;
    }

    public void NewMatch (bool newGame) {
        if (newGame) {
            score = 0;
            OneMoreChance.instance.EnableOneMoreChance ();
            Singleton<GameManager>.Instance.SetState (GameManager.State.Game);
        }
        GameOverUI.SetActive (false);

        Item[] items = List.instance.itemList;
        int index1 = Random.Range (0, items.Length);
        // Drawing from one index fewer and stepping past index1 keeps the two people different
        // with equal odds. For example, with 3 items and index1 = 1, index2 is 0 or 1, and 1
        // becomes 2. This needs at least two items, or an index runs past the array.
        int index2 = Random.Range (0, items.Length - 1);
        if (index2 >= index1)
            index2++;
        item1 = items[index1];
        item2 = items[index2];
        TextName1.text = item1.Name;
        TextName2.text = item2.Name;
        Image1.texture = item1.imag;
        Image2.texture = item2.imag;
        TextScore.text = score.ToString ();
        Debug.Log ("MATCH -> " + item1.Name + " or " + item2.Name);
        timer.FullResetTimer ();
    }

    /// <summary>Wired to the two picture buttons: true for the first person, false for the second.</summary>
    public void Pick (bool first) {
        Item picked = first ? item1 : item2;
        Item other = first ? item2 : item1;
        // Equal ages in days count as a wrong pick and end the game.
        if (picked.GetTotalDays () > other.GetTotalDays ()) {
            score++;
            NewMatch (false);
        } else {
            GameOver ();
        }
    }

    public void GameOver () {
        timer.StopTimer ();
        // Only a strictly higher score replaces and saves the best.
        if (score > Progress.settings.BestScore) {
            Progress.settings.BestScore = score;
            Progress.Save ();
        }
        Debug.Log ("GAME_OVER -> " + score);
        Singleton<GameManager>.Instance.SetState (GameManager.State.Finish);
        GameOverUI.SetActive (true);
        SideMenuController.OnGameplayEndAct ();
    }
}
