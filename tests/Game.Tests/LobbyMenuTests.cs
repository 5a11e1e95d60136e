/*
 * Drives the lobby through Session commands and checks GameManager state, UI placeholders and the
 * recorded platform calls. Tests that take a folder from Launch.NewFolder quit or pause one
 * session, then launch a second on the same folder to see what was saved. The other tests launch
 * into a fresh folder each.
 */
using System.Collections.Generic;
using GooglePlayGames;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZALLEZO.CatchballBasket;

/// <summary>
/// The lobby menu and its services, through the host: settings, sound, day and night, rate,
/// rewarded rate and share, leaderboard, the back key, and saving when the app leaves or quits.
/// </summary>
public class LobbyMenuTests
{
    const string StoreUrl = "https://play.google.com/store/apps/details?id=com.ZALLEZO.CatchballHoop";

    /// <summary>
    /// Opens the settings buttons and waits half a second, so their fade has ended before the
    /// caller asserts.
    /// </summary>
    static Session InSettings(string folder = null)
    {
        Session session = Launch.ToLobby(folder);
        session.Run("tap Setting");
        session.Run("wait 0.5");
        return session;
    }

    /// <summary>
    /// Settings buttons are looked up by scene path. Their CanvasGroup alpha is 1 while shown and 0
    /// once closed.
    /// </summary>
    static CanvasGroup SettingsButton(string name) =>
        StandIn.Placeholder("Canvas/Canvas_Button/SubButton/" + name).GetComponent<CanvasGroup>();

    [Fact]
    public void SettingOpensAndClosesTheSettingsButtonsAndGivesInputBackAfterEach()
    {
        Session session = InSettings();
        Assert.Equal(FindComponent.GameState.Setting, session.Game.currentState);
        Assert.True(session.Game.interactable);
        Assert.Equal(1f, SettingsButton("Button_Sound").alpha);

        session.Run("tap Setting");
        session.Run("wait 0.5");

        Assert.Equal(FindComponent.GameState.Lobby, session.Game.currentState);
        Assert.True(session.Game.interactable);
        Assert.Equal(0f, SettingsButton("Button_Sound").alpha);
    }

    [Fact]
    public void SoundOffSilencesTheClipsAndStaysOffAtTheNextLaunch()
    {
        string folder = Launch.NewFolder();
        Session session = InSettings(folder);
        session.Run("tap Sound");
        session.Run("wait 0.5");
        // Clips played so far are read from the manager's AudioSource. The count after tapping
        // Sound is non-zero, so sound was still on up to that tap.
        List<AudioClip> played = AudioManager.Instance.GetComponent<AudioSource>().Played;
        int heard = played.Count;
        Assert.NotEqual(0, heard);

        session.Run("tap Setting");
        // With sound off, tapping Setting again adds no clip.
        Assert.Equal(heard, played.Count);
        session.Run("quit");

        session = Launch.ToLobby(folder);
        session.Run("tap Setting");
        // option[1] is the flag the Sound button turns off, and it reloads as false.
        Assert.False(session.Game.user.option[1]);
        // After the relaunch, the Setting tap plays no clip.
        Assert.Empty(AudioManager.Instance.GetComponent<AudioSource>().Played);
    }

    [Fact]
    public void DaySwitchesToTheNightColoursAndTheNextLaunchStartsAtNight()
    {
        string folder = Launch.NewFolder();
        Session session = InSettings(folder);
        session.Run("tap Day");
        session.Run("wait 0.5");
        AssertNight(session.Game);
        Assert.True(session.Game.interactable);
        session.Run("quit");

        AssertNight(Launch.ToLobby(folder).Game);
    }

    /// <summary>
    /// Night means option[0] is false and every coloured element takes its night colour from the
    /// day palette, with star and moon shown and the sun hidden.
    /// </summary>
    static void AssertNight(GameManager game)
    {
        FindComponent.DayColor night = game.gameSetting.dayColor;
        Assert.False(game.user.option[0]);
        Assert.Equal(night.skyNight, game.mainCam.backgroundColor);
        Assert.Equal(night.cloudNight, game.cloudM.color);
        Assert.Equal(night.goalNight, game.goalM.color);
        Assert.Equal(night.textNight, game.uiM.color);
        Assert.Equal(night.scoreNight, StandIn.Placeholder("Canvas/Canvas_Score/Text_Score").GetComponent<Text>().color);
        Assert.True(game.star.activeSelf && game.moon.gameObject.activeSelf);
        Assert.False(game.sun.gameObject.activeSelf);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Session session = InSettings();
        session.Run("tap Rate");
        // The store page is the only URL opened.
        Assert.Equal(new[] { StoreUrl }, Application.OpenedUrls);
    }

    [Fact]
    public void RewardRateAndSharePayTwentyCoinsOnceEachWhenTheAppComesBack()
    {
        Session session = Launch.ToLobby();
        GameManager game = session.Game;
        // The reward is measured from the balance read just before the RewardRate tap. While the
        // app is paused nothing is paid; after resume and two seconds, 20 coins are added.
        int coins = Launch.TapOnResult(session, "RewardRate");
        session.Run("pause");
        Assert.Equal(coins, game.user.coin);
        session.Run("resume");
        session.Run("wait 2");
        Assert.Equal(coins + 20, game.user.coin);
        Assert.Equal(new[] { StoreUrl }, Application.OpenedUrls);

        session.Run("tap Restart");
        Launch.WaitFor(session, FindComponent.GameState.Lobby);
        coins = Launch.TapOnResult(session, "Share");
        session.Run("pause");
        session.Run("resume");
        session.Run("wait 2");
        Assert.Equal(coins + 20, game.user.coin);
        // Sharing goes through an Android send intent whose text extra is the store URL.
        Assert.Contains(AndroidJavaObject.CallLog, call => call.method == "putExtra"
            && (string)call.args[0] == "android.content.Intent.EXTRA_TEXT" && (string)call.args[1] == StoreUrl);
        Assert.Contains(AndroidJavaObject.CallLog, call => call.method == "startActivity");

        // A further pause and resume after the share pays nothing more, so each reward is paid
        // once.
        session.Run("pause");
        session.Run("resume");
        session.Run("wait 2");
        Assert.Equal(coins + 20, game.user.coin);
    }

    [Fact]
    public void LeaderboardShowsTheBoardThatGotTheBestScore()
    {
        Session session = Launch.ToLobby();
        Launch.PlayToResult(session);
        // Back from the result screen returns to the lobby within two seconds.
        session.Run("key Escape");
        session.Run("wait 2");
        Assert.Equal(FindComponent.GameState.Lobby, session.Game.currentState);

        session.Run("tap Leaderboard");

        PlayGamesPlatform platform = PlayGamesPlatform.Instance;
        string shown = Assert.Single(platform.ShownBoards);
        Assert.True(platform.ReportedScores.TryGetValue(shown, out List<long> scores));
        // The shown board is one that received scores, and its latest reported value is the saved
        // best score.
        Assert.Equal(session.Game.user.bestScore, scores[scores.Count - 1]);
    }

    [Fact]
    public void LeaderboardSignsInFirstWhenSignedOut()
    {
        Session session = Launch.ToLobby();
        // Signing out first checks that tapping Leaderboard authenticates before the board is
        // shown.
        PlayGamesPlatform.Instance.SignOut();

        session.Run("tap Leaderboard");

        Assert.True(Social.localUser.authenticated);
        Assert.Single(PlayGamesPlatform.Instance.ShownBoards);
    }

    [Fact]
    public void BackKeyInTheLobbyAsksAndAgainQuitsAndTheDataIsSaved()
    {
        string folder = Launch.NewFolder();
        Session session = Launch.ToLobby(folder);
        session.Game.user.coin = 42;

        session.Run("key Escape");
        // The first Escape only enters the Quit prompt. The second quits, and the coins set before
        // are saved for the next launch.
        Assert.Equal(FindComponent.GameState.Quit, session.Game.currentState);
        session.Run("key Escape");

        Assert.True(session.Quit);
        Assert.Equal(42, Launch.ToLobby(folder).Game.user.coin);
    }

    [Fact]
    public void BackKeyPromptClosesByItselfAndTheKeyClosesSettingsAndShop()
    {
        Session session = Launch.ToLobby();
        session.Run("key Escape");
        // Left alone, the Quit prompt returns to the lobby with input on within 1.5 s.
        session.Run("wait 1.5");
        Assert.Equal(FindComponent.GameState.Lobby, session.Game.currentState);
        Assert.True(session.Game.interactable);

        session.Run("tap Setting");
        session.Run("wait 0.5");
        session.Run("key Escape");
        session.Run("wait 0.5");
        Assert.Equal(FindComponent.GameState.Lobby, session.Game.currentState);
        // In settings the back key closes the buttons, and in the shop it returns to the lobby.
        Assert.False(session.Game.setting);

        session.Run("tap Custom");
        session.Run("wait 1");
        Assert.Equal(FindComponent.GameState.Customize, session.Game.currentState);
        session.Run("key Escape");
        session.Run("wait 1");
        Assert.Equal(FindComponent.GameState.Lobby, session.Game.currentState);
    }

    [Fact]
    public void LeavingTheAppSavesOnlyWhenSomethingChanged()
    {
        string folder = Launch.NewFolder();
        Session session = Launch.ToLobby(folder);
        session.Game.user.coin = 42;
        // Without the save flag a pause writes nothing, so the relaunch still reads the
        // first-launch coins of zero.
        session.Run("pause");
        session = Launch.ToLobby(folder);
        Assert.Equal(0, session.Game.user.coin);

        session.Game.user.coin = 43;
        // Setting save marks the data as changed, so this pause writes 43.
        session.Game.save = true;
        session.Run("pause");
        Assert.Equal(43, Launch.ToLobby(folder).Game.user.coin);
    }
}
