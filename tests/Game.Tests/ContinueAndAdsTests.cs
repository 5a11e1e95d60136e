/*
 * Plays sessions up to the continue prompt or the result screen, then checks what the rewarded
 * ads, the interstitial pacing, the remove-ads purchase, restore and the external link do to
 * state, coins and input. Advertisement, AdMobManager, UnityPurchasing and Application keep
 * records here that the tests read: Shown lists, NextResult, TestMarkBought and OpenedUrls. Launch
 * helpers move a session between states. Tests that relaunch on one folder check that a pause has
 * saved the change.
 */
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
    /// <summary>
    /// This is the path of the end menu's remove-ads image, looked up through StandIn.Placeholder
    /// so that its raycast and alpha can be checked.
    /// </summary>
    const string RemoveAdsOffer = "Canvas/Canvas_Button/EndMenu/EndFuncButton/Button_RemoveAds";

    [Fact]
    public void AFinishedContinueAdResumesTheRunAndASecondMissEndsIt()
    {
        Session session = Launch.ToLobby();
        Launch.PlayToContinue(session);

        session.Run("tap Continue");
        Launch.WaitFor(session, GameState.Play);
        Assert.True(session.Game.continuePlay);
        // Advertisement.Shown must hold exactly one entry, the rewardedVideo placement.
        Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);

        // The run reaches Gameover with no further tap, and the test takes that as the second miss
        // ending it.
        Launch.WaitFor(session, GameState.Gameover);
    }

    [Fact]
    public void NoThanksEndsTheRun()
    {
        Session session = Launch.ToLobby();
        Launch.PlayToContinue(session);

        session.Run("tap ContinueEnd");

        Launch.WaitFor(session, GameState.Gameover);
        // Taking No Thanks turns the continue timer off and shows no ad.
        Assert.False(session.Game.continuetimer.on);
        Assert.Empty(Advertisement.Shown);
    }

    [Fact]
    public void ASkippedContinueAdGivesNothingLeavesInputOnAndTheCountdownEndsTheRun()
    {
        Session session = Launch.ToLobby();
        Launch.PlayToContinue(session);
        // NextResult is set before the tap so that the ad the tap starts reports Skipped.
        Advertisement.NextResult = ShowResult.Skipped;

        session.Run("tap Continue");

        // With no reward, the state stays Continue and input stays on, so only the countdown moves
        // the run to Gameover.
        Assert.Equal(GameState.Continue, session.Game.currentState);
        Assert.True(session.Game.interactable);
        Assert.False(session.Game.continuePlay);
        Launch.WaitFor(session, GameState.Gameover);
    }

    [Fact]
    public void AFailedCoinAdGivesNothingAndLeavesInputOn()
    {
        Session session = Launch.ToLobby();
        Launch.PlayToResult(session);
        int coins = session.Game.user.coin;
        Advertisement.NextResult = ShowResult.Failed;

        session.Run("tap RewardAds1");
        // The one-second wait gives the ad result time to arrive before the coins are compared.
        session.Run("wait 1");

        Assert.Equal(coins, session.Game.user.coin);
        Assert.True(session.Game.interactable);
    }

    [Fact]
    public void EachCoinAdAdds20CoinsThatTheNextPauseSaves()
    {
        string folder = Launch.NewFolder();
        Session session = Launch.ToLobby(folder);
        // TapOnResult returns the coin count from before the tap, so from 5 coins each ad gives 25
        // and then 45.
        int coins = Launch.TapOnResult(session, "RewardAds1");
        session.Run("wait 2");
        Assert.Equal(coins + 20, session.Game.user.coin);
        session.Run("pause");    // what was to save is saved, as when the ad's screen comes up
        session.Run("resume");
        session.Run("tap RewardAds2");
        session.Run("wait 2");
        Assert.Equal(coins + 40, session.Game.user.coin);
        session.Run("pause");

        // Relaunching on the folder loads what the last pause saved.
        Assert.Equal(coins + 40, Launch.ToLobby(folder).Game.user.coin);
    }

    [Fact]
    public void TheInterstitialComesOnTheGameThePacingSaysAndNeverWithNoAds()
    {
        Session session = Launch.ToLobby();
        // A range of exactly 2 makes the second game show the interstitial: none after game 1, one
        // after game 2 and still one after game 3.
        session.Game.gameSetting.showAdsCount = new FindComponent.CustomRangeInt(2, 2);

        Launch.PlayToResult(session);
        Assert.DoesNotContain("interstitial", AdMobManager.Instance.Shown);
        Launch.PlayAgain(session);
        Assert.Single(AdMobManager.Instance.Shown, "interstitial");
        Launch.PlayAgain(session);
        // Assert.Single with an expected value requires exactly one "interstitial" entry in the
        // list.
        Assert.Single(AdMobManager.Instance.Shown, "interstitial");

        // With noAds set, two more games add no interstitial.
        session.Game.user.noAds = true;
        Launch.PlayAgain(session);
        Launch.PlayAgain(session);
        Assert.Single(AdMobManager.Instance.Shown, "interstitial");
    }

    [Fact]
    public void BuyingFromTheUnpaidStoreLeavesAdsOn()
    {
        Session session = Launch.ToLobby();
        Launch.PlayToResult(session);

        session.Run("tap RemoveAds");
        session.Run("wait 0.5");

        // No product was marked bought, so the purchase does not go through: noAds stays false and
        // the banner stays up.
        Assert.False(session.Game.user.noAds);
        Assert.True(AdMobManager.Instance.BannerVisible);
        Assert.True(session.Game.interactable);
    }

    [Fact]
    public void ABoughtProductTurnsAdsOffForGoodAndRestoreFindsIt()
    {
        string folder = Launch.NewFolder();
        Session session = Launch.ToLobby(folder);
        // A range of 1 shows the interstitial after the first game.
        session.Game.gameSetting.showAdsCount = new FindComponent.CustomRangeInt(1, 1);
        Launch.PlayToResult(session);    // the interstitial, then the remove-ads offer
        Image offer = StandIn.Placeholder(RemoveAdsOffer).GetComponent<Image>();
        Assert.True(offer.raycastTarget);
        // Marking productId1 bought lets the RemoveAds tap complete.
        UnityPurchasing.TestMarkBought(InAppPurchaser.productId1);

        session.Run("tap RemoveAds");
        session.Run("wait 0.5");

        Assert.True(session.Game.user.noAds);
        Assert.False(AdMobManager.Instance.BannerVisible);
        Assert.False(offer.raycastTarget);
        // A zero raycast target and zero alpha hide the offer and make it unclickable.
        Assert.Equal(0f, offer.canvasRenderer.GetAlpha());
        session.Run("pause");
        Assert.True(Launch.ToLobby(folder).Game.user.noAds);
        // A relaunch on the saved folder shows no ad at all, not even the banner.
        Assert.Empty(AdMobManager.Instance.Shown);

        // A launch without that folder does not carry its noAds, so the banner is back, and the
        // product is marked bought again for Restore to find.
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
        // Clearing the private static _storeController by reflection makes the store look not
        // ready when Restore is tapped.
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
        Launch.TapOnResult(session, "ExternalAds");
        session.Run("wait 0.5");

        // Exactly one URL must have been opened, and it must carry the other game's id.
        Assert.Contains("id=com.ZALLEZO.ClawLand", Assert.Single(Application.OpenedUrls));
        Assert.True(session.Game.interactable);
    }

    [Fact]
    public void TheResultThatDrawsThePromoShowsItsVideoAndThenTheResult()
    {
        Session session = Launch.ToLobby();
        Launch.PlayToResult(session);
        AdsMovie promo = StandIn.FindAll<AdsMovie>()[0];
        // Each game is given a chance to draw the promo, up to 20 games, until its play flag turns
        // on.
        for (int game = 0; game < 20 && !promo.play; game++) Launch.PlayAgain(session);

        Assert.True(promo.play);
        Assert.Equal(GameState.Gameover, session.Game.currentState);
    }
}
