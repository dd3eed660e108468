/*
 * Drives the side menu with button presses, swipes and the back key, and checks which state it
 * returns to, which panels it shows and what its sound, leaderboard, reset and purchase buttons
 * change in Progress and Store.
 */
using UnityEngine;
using Xunit;

public class SideMenuTests : SceneTest {
    [Fact]
    public void SideMenuOpensAndClosesByButtonAndSwipe () {
        // ButtonOpenMenu has no panel in Scene.Buttons, so it can be pressed over the main menu.
        Assert.Equal ("state: SideMenu score: 0", Do ("press ButtonOpenMenu"));
        Assert.True (scene.SideMenuRoot.activeSelf);
        Assert.False (scene.Side.ButtonOpenMenu.gameObject.activeSelf);
        Assert.Equal ("state: Menu score: 0", Do ("press ButtonCloseMenu"));
        Assert.False (scene.SideMenuRoot.activeSelf);
        Assert.True (scene.Side.ButtonOpenMenu.gameObject.activeSelf);

        Do ("press ButtonOpenMenu");
        // Each swipe starts at x 5. Moving right (3) or a short way left (-0.3) leaves the menu
        // open, while -3 closes it.
        Assert.Equal ("state: SideMenu score: 0", Do ("swipe 3"));
        Assert.Equal ("state: SideMenu score: 0", Do ("swipe -0.3"));
        Assert.Equal ("state: Menu score: 0", Do ("swipe -3"));
        Assert.False (scene.SideMenuRoot.activeSelf);
    }

    [Fact]
    public void ClosingRestoresTheStateItOpenedFrom () {
        Do ("press ButtonPlay");
        Do (Pick (false));
        Do ("press ButtonOpenMenu");
        // The menu was opened from Finish, so closing it goes back to Finish rather than Menu.
        Assert.Equal ("state: Finish score: 0", Do ("press ButtonCloseMenu"));
    }

    [Fact]
    public void BackKeyClosesTheMenuAndLeavesAboutAndGameOver () {
        Do ("press ButtonPlay");
        // During a game the back key leaves the state at Game. After game over it leads to Menu.
        Assert.Equal ("state: Game score: 0", Do ("back"));
        Do (Pick (false));
        Assert.Equal ("state: Menu score: 0", Do ("back"));

        Do ("press ButtonOpenMenu");
        Assert.Equal ("state: Menu score: 0", Do ("back"));
        Do ("press ButtonOpenMenu");
        // ButtonAbout lies on SideMenuRoot, so it can be pressed only while the side menu is open.
        Assert.Equal ("state: About score: 0", Do ("press ButtonAbout"));
        Assert.True (scene.AboutUI.activeSelf);
        Assert.Equal ("state: Menu score: 0", Do ("back"));
        Assert.False (scene.AboutUI.activeSelf);
    }

    [Fact]
    public void MenuActionsMoveTheGameElsewhere () {
        Do ("press ButtonPlay");
        Do (Pick (false));
        Do ("press ButtonOpenMenu");
        Assert.Equal ("state: Menu score: 0", Do ("press ButtonMainMenu"));
        Assert.True (scene.MainMenuUI.activeSelf);
        Assert.False (scene.GameOverUI.activeSelf);
        Assert.True (scene.RateUsUI.activeSelf);

        Do ("press ButtonOpenMenu");
        Assert.Equal ("state: Feedback score: 0", Do ("press ButtonFeedback"));
        Assert.True (scene.SubmitUI.activeSelf);
        Assert.False (scene.SideMenuRoot.activeSelf);
    }

    [Fact]
    public void SoundLeaderboardAndResetProgress () {
        // BestScore is set only in memory. The reset below must zero it while NoAdsBought and
        // IsAudio keep their values, matching ResetProgress, which touches only BestScore.
        Progress.settings.BestScore = 5;
        Do ("press ButtonOpenMenu");
        Do ("press ButtonSound");
        Assert.False (Progress.settings.IsAudio);
        // Reading PlayerPrefs shows that the IsAudio setter saved at once through Progress.Save.
        Assert.Equal (0, PlayerPrefs.GetInt ("IsAudio", 1));
        Assert.True (scene.Audio.Source.mute);
        Assert.True (scene.Side.ToggleSoundOff.activeSelf);

        Do ("press ButtonLeaderboard");
        Assert.Contains ("LEADERBOARD -> shown", log.ToString ());

        Progress.settings.NoAdsBought = true;
        Do ("press ButtonResetProgress");
        Assert.Equal (0, Progress.settings.BestScore);
        Assert.True (Progress.settings.NoAdsBought);
        Assert.False (Progress.settings.IsAudio);
    }

    [Fact]
    public void UnpaidPurchasesChangeNothing () {
        // Store.Paid stays empty, so every Grant returns early, and the people list keeps its
        // starting count.
        Do ("press ButtonOpenMenu");
        Do ("press ButtonNoAds");
        Do ("press ButtonMorePeople");
        Do ("press ButtonRestorePurchases");
        Assert.False (Progress.settings.NoAdsBought);
        Assert.False (Progress.settings.MorePeopleBought);
        Assert.Equal (3, Names.Length);
    }

    [Fact]
    public void PaidPurchasesStopTheBannerAndAddTheExtraPeopleOnce () {
        Store.Paid.Add ("no_ads");
        Store.Paid.Add ("more_people");
        Do ("press ButtonOpenMenu");
        Do ("press ButtonMorePeople");
        Do ("press ButtonMorePeople");
        Do ("press ButtonRestorePurchases");
        // Two paid more_people buys and a restore add the in-app people once, because Grant skips
        // the adding after MorePeopleBought is set.
        Assert.Equal (4, Names.Length);
        Assert.Equal (1, PlayerPrefs.GetInt ("MorePeopleBought", 0));

        Do ("press ButtonNoAds");
        Do ("press ButtonCloseMenu");
        Do ("press ButtonPlay");
        // Once NoAdsBought is set, ShowBanner reports no banner when the game starts.
        Assert.False (scene.Ads.BannerShown);
    }
}
