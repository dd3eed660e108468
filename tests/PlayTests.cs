/*
 * Drives the scene with typed commands and checks the main menu, starting a game, scoring,
 * per-pair timeouts and the one-more-chance button against the state text, the panels and the
 * saved progress.
 */
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest {
    [Fact]
    public void MainMenuShowsAndItsButtonsWork () {
        Assert.Equal ("state: Menu score: 0", scene.Status ());
        Assert.True (scene.MainMenuUI.activeSelf);

        // ButtonMenuNoAds reaches Store.Purchase, which answers unpaid because nothing is added to
        // Store.Paid here.
        Do ("press ButtonMenuNoAds");
        Assert.Contains ("STORE -> no_ads unpaid", log.ToString ());
        Do ("press ButtonMenuFeedback");
        Assert.True (scene.SubmitUI.activeSelf);
    }

    [Fact]
    public void StartGameShowsAPairAndRunsTheClock () {
        // RateUsUI is shown first so the test can see that starting a game hides it.
        scene.RateUsUI.SetActive (true);
        Assert.Equal ("state: Game score: 0", Do ("press ButtonPlay"));
        Assert.True (scene.Ads.BannerShown);
        Assert.Contains ("SOUND -> start", log.ToString ());
        Assert.False (scene.RateUsUI.activeSelf);
        Assert.False (scene.Side.ButtonOpenMenu.gameObject.activeSelf);
        Assert.False (scene.MainMenuUI.activeSelf);
        Assert.NotEqual (scene.Play.TextName1.text, scene.Play.TextName2.text);
        // Scene.Command follows the press with a second of frames, leaving 9 of the 10 s
        // TimePerPair. Wait 9 plus its trailing second passes zero.
        Assert.Equal ("state: Finish score: 0", Do ("wait 9"));
    }

    [Fact]
    public void OlderPickScoresWrongPickEndsAndBestScoreStays () {
        Do ("press ButtonPlay");
        Assert.Equal ("state: Game score: 1", Do (Pick (true)));
        Assert.Equal ("state: Finish score: 1", Do (Pick (false)));
        Assert.True (scene.GameOverUI.activeSelf);
        Assert.True (scene.Side.ButtonOpenMenu.gameObject.activeSelf);
        Assert.Equal (1, Progress.settings.BestScore);

        Do ("back");
        Do ("press ButtonPlay");
        Assert.Equal ("state: Finish score: 0", Do (Pick (false)));
        // A lower score of 0 does not overwrite the saved best of 1.
        Assert.Equal (1, Progress.settings.BestScore);
    }

    [Fact]
    public void EachPairHasItsOwnCountdown () {
        Do ("press ButtonPlay");
        Do ("wait 7");
        // Press and wait 7 use 8 s, leaving 2 s. The pick then restarts the countdown, so after
        // the next 8 s the game is still on, and only wait 1 ends it.
        Assert.Equal ("state: Game score: 1", Do (Pick (true)));
        Assert.Equal ("state: Game score: 1", Do ("wait 7"));
        Assert.Equal ("state: Finish score: 1", Do ("wait 1"));
    }

    [Fact]
    public void OneMoreChanceGoesOnOnceAGame () {
        Do ("press ButtonPlay");
        Do (Pick (true));
        Do (Pick (false));
        Assert.Equal ("state: Game score: 1", Do ("press ButtonOneMoreChance"));
        Assert.False (scene.Chance.thisButton.interactable);
        Assert.Equal (new Color (0.2f, 0.8f, 0.2f, 0.3f), scene.Chance.thisImage.color);
        Assert.False (scene.GameOverUI.activeSelf);

        Do (Pick (false));
        // Press refuses the button when it is hidden or not interactable, either of which shows
        // the chance is spent.
        Assert.Equal ("cannot press ButtonOneMoreChance", Do ("press ButtonOneMoreChance"));
        Do ("back");
        Do ("press ButtonPlay");
        // A new game makes the chance usable again, at full alpha.
        Assert.True (scene.Chance.thisButton.interactable);
        Assert.Equal (new Color (0.2f, 0.8f, 0.2f, 1), scene.Chance.thisImage.color);
    }
}
