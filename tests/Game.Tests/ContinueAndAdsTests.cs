using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using ZALLEZO.CatchballBasket;
using GameState = ZALLEZO.CatchballBasket.FindComponent.GameState;

public class ContinueAndAdsTests
{
    const string RemoveAdsOffer = "Canvas/Canvas_Button/EndMenu/EndFuncButton/Button_RemoveAds";

    /// <summary>Runs game time until the game is in that state (at most 30 s).</summary>
    static void WaitFor(Session session, GameState state)
    {
        for (int i = 0; i < 300 && session.Game.currentState != state; i++) session.Run("wait 0.1");
        Assert.Equal(state, session.Game.currentState);
    }

    /// <summary>From the lobby, starts a run with a swipe and waits, the basket still, for the continue offer.</summary>
    static void PlayToContinue(Session session)
    {
        session.Game.gameSetting.continueCount = 0;
        session.Run("touch 360 900");
        session.Run("drag 360 700");
        session.Run("release");
        WaitFor(session, GameState.Continue);
        session.Run("wait 1.2");
    }

    /// <summary>From the lobby, plays a run, declines the continue and waits for the result screen.</summary>
    static void PlayToResult(Session session)
    {
        PlayToContinue(session);
        session.Run("tap ContinueEnd");
        WaitFor(session, GameState.Gameover);
    }

    static void PlayAgain(Session session)
    {
        session.Run("tap Restart");
        WaitFor(session, GameState.Lobby);
        PlayToResult(session);
    }

    [Fact]
    public void AFinishedContinueAdResumesTheRunAndASecondMissEndsIt()
    {
        Session session = Launch.ToLobby();
        PlayToContinue(session);

        session.Run("tap Continue");
        WaitFor(session, GameState.Play);
        Assert.True(session.Game.continuePlay);
        Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);

        WaitFor(session, GameState.Gameover);
    }

    [Fact]
    public void NoThanksEndsTheRun()
    {
        Session session = Launch.ToLobby();
        PlayToContinue(session);

        session.Run("tap ContinueEnd");

        WaitFor(session, GameState.Gameover);
        Assert.False(session.Game.continuetimer.on);
        Assert.Empty(Advertisement.Shown);
    }

    [Fact]
    public void ASkippedContinueAdGivesNothingLeavesInputOnAndTheCountdownEndsTheRun()
    {
        Session session = Launch.ToLobby();
        PlayToContinue(session);
        Advertisement.NextResult = ShowResult.Skipped;

        session.Run("tap Continue");

        Assert.Equal(GameState.Continue, session.Game.currentState);
        Assert.True(session.Game.interactable);
        Assert.False(session.Game.continuePlay);
        WaitFor(session, GameState.Gameover);
    }

    [Fact]
    public void AFailedCoinAdGivesNothingAndLeavesInputOn()
    {
        Session session = Launch.ToLobby();
        PlayToResult(session);
        int coins = session.Game.user.coin;
        Advertisement.NextResult = ShowResult.Failed;

        session.Run("tap RewardAds1");
        session.Run("wait 1");

        Assert.Equal(coins, session.Game.user.coin);
        Assert.True(session.Game.interactable);
    }

    [Fact]
    public void EachCoinAdAdds20CoinsThatTheNextPauseSaves()
    {
        string folder = Launch.NewFolder();
        Session session = Launch.ToLobby(folder);
        PlayToResult(session);
        session.Run("pause");    // what was to save is saved, as when the ad's screen comes up
        session.Run("resume");
        int coins = session.Game.user.coin;

        session.Run("tap RewardAds1");
        session.Run("wait 2");
        session.Run("tap RewardAds2");
        session.Run("wait 2");
        Assert.Equal(coins + 40, session.Game.user.coin);
        session.Run("pause");

        Assert.Equal(coins + 40, Launch.ToLobby(folder).Game.user.coin);
    }

    [Fact]
    public void TheInterstitialComesOnTheGameThePacingSaysAndNeverWithNoAds()
    {
        Session session = Launch.ToLobby();
        session.Game.gameSetting.showAdsCount = new FindComponent.CustomRangeInt(2, 2);

        PlayToResult(session);
        Assert.DoesNotContain("interstitial", AdMobManager.Instance.Shown);
        PlayAgain(session);
        Assert.Single(AdMobManager.Instance.Shown, "interstitial");
        PlayAgain(session);
        Assert.Single(AdMobManager.Instance.Shown, "interstitial");

        session.Game.user.noAds = true;
        PlayAgain(session);
        PlayAgain(session);
        Assert.Single(AdMobManager.Instance.Shown, "interstitial");
    }

    [Fact]
    public void BuyingFromTheUnpaidStoreLeavesAdsOn()
    {
        Session session = Launch.ToLobby();
        PlayToResult(session);

        session.Run("tap RemoveAds");
        session.Run("wait 0.5");

        Assert.False(session.Game.user.noAds);
        Assert.True(AdMobManager.Instance.BannerVisible);
        Assert.True(session.Game.interactable);
    }

    [Fact]
    public void ABoughtProductTurnsAdsOffForGoodAndRestoreFindsIt()
    {
        string folder = Launch.NewFolder();
        Session session = Launch.ToLobby(folder);
        session.Game.gameSetting.showAdsCount = new FindComponent.CustomRangeInt(1, 1);
        PlayToResult(session);    // the interstitial, then the remove-ads offer
        Image offer = StandIn.Placeholder(RemoveAdsOffer).GetComponent<Image>();
        Assert.True(offer.raycastTarget);
        UnityPurchasing.TestMarkBought(InAppPurchaser.productId1);

        session.Run("tap RemoveAds");
        session.Run("wait 0.5");

        Assert.True(session.Game.user.noAds);
        Assert.False(AdMobManager.Instance.BannerVisible);
        Assert.False(offer.raycastTarget);
        Assert.Equal(0f, offer.canvasRenderer.GetAlpha());
        session.Run("pause");
        Assert.True(Launch.ToLobby(folder).Game.user.noAds);
        Assert.Empty(AdMobManager.Instance.Shown);

        session = Launch.ToLobby();
        Assert.Contains("banner", AdMobManager.Instance.Shown);
        UnityPurchasing.TestMarkBought(InAppPurchaser.productId1);
        session.Run("tap Custom");
        session.Run("wait 1");
        session.Run("tap Restore");
        Assert.True(session.Game.user.noAds);
        Assert.False(AdMobManager.Instance.BannerVisible);
    }

    [Fact]
    public void RestoreBeforeTheStoreIsReadyFindsNothingAndGivesInputBack()
    {
        Session session = Launch.ToLobby();
        session.Run("tap Custom");
        session.Run("wait 1");
        typeof(InAppPurchaser).GetField("_storeController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        session.Run("tap Restore");
        session.Run("wait 0.5");

        Assert.False(session.Game.user.noAds);
        Assert.True(session.Game.interactable);
    }

    [Fact]
    public void ExternalAdsOpensTheOtherGamesStorePage()
    {
        Session session = Launch.ToLobby();
        PlayToResult(session);

        session.Run("tap ExternalAds");
        session.Run("wait 0.5");

        Assert.Contains("id=com.ZALLEZO.ClawLand", Assert.Single(Application.OpenedUrls));
        Assert.True(session.Game.interactable);
    }

    [Fact]
    public void TheResultThatDrawsThePromoShowsItsVideoAndThenTheResult()
    {
        Session session = Launch.ToLobby();
        PlayToResult(session);
        AdsMovie promo = StandIn.FindAll<AdsMovie>()[0];
        for (int game = 0; game < 20 && !promo.play; game++) PlayAgain(session);

        Assert.True(promo.play);
        Assert.Equal(GameState.Gameover, session.Game.currentState);
    }
}
