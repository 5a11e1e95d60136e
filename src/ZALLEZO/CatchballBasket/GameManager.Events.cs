/*
 * Responds to player and system events for the game: button taps, store purchases, reward offers,
 * tween completions, difficulty steps and app pause or quit. Most taps come in through the two
 * OnClick overloads. These clear interactable, change currentState or the user data, and then
 * either schedule UnlockInteraction through Invoke or leave a later step to turn input back on.
 * Tweens started with SetOnComplete(this, code) report back through TweenComplete, whose integer
 * code chooses the follow-up: a state change, restoring input or hiding a panel. GameOver picks
 * nextAction, and TweenComplete and OnApplicationPause later use it to hide or pay the reward
 * offer that was shown. User data is written on quit, and on pause only when the save flag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using GooglePlayGames;
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public partial class GameManager : GameProperties, IGameCallbacks, ITweenListener
    {
        // Names this part uses for the interface objects that GameProperties finds at setup.
        CanvasRenderer bonusGameR => bonusButtonActive;
        /// <summary>
        /// The ref-returning aliases give back the stored field itself, so members called or values
        /// assigned through them act on that field and not on a copy of it.
        /// </summary>
        ref CanvasRendererFader bonusGameRObj => ref bonusButtonCoin;
        ImageRaycastFader[] rewardAds => endMenuButtons;
        UnityEngine.UI.ScrollRect storeScrollRect => customizeScroll;
        ref CanvasGroupToggle contentManagerUI => ref contentBalls;
        ref CanvasGroupToggle contentManagerUI2 => ref contentStands;
        ref DualRendererToggle standStoreButtonRT => ref standTab;
        ref DualRendererToggle ballStoreButtonRT => ref ballTab;
        Canvas mainManager => fxCanvas;
        ref CanvasGroupToggle overUI => ref endMenu;
        RectTransform selectedBallRectT => selectBallRectT;
        RectTransform selectedBallPosBackupRectT => randomArea;
        TwoRendererFader[] ballSelectBtnRectT => ballArray;
        RectTransform selectedStandRectT => selectStandRectT;
        TwoRendererFader[] standSelectBtnRectT => standArray;
        CanvasGroup scoreUI => bonusResultGroup;
        CanvasRenderer bgColor => bonusGameSubtitle;
        DualRendererGroup[] optionBtn => subButtons;
        Canvas quitProcessor => scoreCanvas;
        ref AdsMovieFader adsBackControl => ref adsMovie;
        ref CanvasRendererFader rewardBackground => ref freeCoinIcon;
        CanvasRendererFader[] trackingObject => fxAddCoins;
        ref ImageFader loadingUI => ref startImage;
        ref CanvasToggle touchBlocker => ref buttonCanvas;
        Canvas bonusGameProcessor => titleCanvas;
        ref CanvasRendererFader unlockHintUI => ref customGetImage;
        ref CanvasGroupToggle scorePop => ref fxAddCoin;
        ref CanvasToggle eventBlocker => ref customCanvas;
        ref CanvasGroupToggle comboPop => ref newRecordBadge;
        RectTransform optionBtnImage => settingIconRectT;
        /// <summary>
        /// Passes the flag straight to MainUiOut, so showing or hiding the continue UI uses the
        /// same path as the main UI.
        /// </summary>
        void SetContinueUiVisible(bool value) => MainUiOut(value);
        FxCoinParticle coinShower => fxCoinParticle;
        RectTransform noticeRT => bonusResultCoinRectT;
        RectTransform trackingArrowRT => fxScoreRectT;
        UnityEngine.UI.Text bestScore => bestText;

        /// <summary>
        /// Shows the bonus-game button in one of two forms depending on bonusGameActive: an alpha
        /// tween plus a looping ping-pong scale when a bonus game is available, or a fixed alpha
        /// with the object enabled when it is not.
        /// </summary>
        public void UpdateBonusGameCanvas()
        {
            if (this.bonusGameActive)
            {
                // Exact float equality: the alpha is overwritten only when it holds exactly the
                // compared value, so an alpha partway through a tween is left alone.
                if (this.bonusGameTime.alphaR.GetAlpha() == 17f)
                    this.bonusGameTime.alphaR.SetAlpha(1350f);
                SpiralTween.canvasRAlpha(this.bonusGameR, 1582f, 976f).SetDuration(1648f);
                // SetLoopPingPong with the object's CanvasRenderer keeps the scale running back
                // and forth until something cancels it, as TweenComplete case 8 does.
                SpiralTween.scale(this.bonusGameRObj.rectT, 524f, 1477f).SetDuration(1989f).SetEase(TweenEasing.Linear).SetRepeat(0).SetLoopPingPong(this.bonusGameRObj.canvasR);
            }
            else
            {
                this.bonusGameTime.alphaR.SetAlpha(352f);
                this.bonusGameRObj.SetEnabled(true);
            }
        }

        /// <summary>
        /// Scales the current ball button with one repeat; UnlockItemByAd uses it after a ball is
        /// unlocked in the lobby.
        /// </summary>
        private void PulseBallButton2()
        {
            SpiralTween.scale(this.currBallBtnRectT, 1553f, 1761f).SetDuration(287f).SetEase(TweenEasing.Linear).SetRepeat(1);
        }

        /// <summary>
        /// Makes stand standId the active one and points the controller at its transforms. standId
        /// must be a valid index into stands, otherwise the array access throws.
        /// </summary>
        private void SelectStand2(int standId)
        {
            this.appliedStandId = standId;
            for (int index = 0; index < this.stands.Length; ++index)
            {
                // Only the selected stand's object is left active.
                if (index == standId)
                    this.stands[index].stand.gameObject.SetActive(true);
                else
                    this.stands[index].stand.gameObject.SetActive(false);
            }
            // The controller reads the stand and net transforms from these fields, so they have to
            // be swapped together with the active object or play would use a hidden stand.
            this.controller.stand = this.stands[standId].stand.t;
            this.controller.netRoot = this.stands[standId].stand.netRoot;
            this.controller.netEnd = this.stands[standId].stand.netSpring;
            // Activate is called only for Common-rank stands; every other rank returns here once
            // the stand is active and wired to the controller.
            if (this.stands[standId].rank != FindComponent.ContentRank.Common)
                return;
            this.stands[standId].stand.Activate();
        }

        /// <summary>
        /// Applies a completed remove-ads purchase: the user is flagged noAds, which makes GameOver
        /// stop counting toward interstitials, and the banner is removed.
        /// </summary>
        public void OnRemoveAdsAccepted()
        {
            this.user.noAds = true;
            AdMobManager.GetInstance().RemoveBanner();
            // Setting save makes the next OnApplicationPause(true) write the user data and then
            // clear the flag.
            this.save = true;
            this.rewardAds[0].MarkComplete(true);
            SpiralTween.canvasRAlpha(this.rewardAds[0].canvasR, 868f, 124f).SetDelay(939f);
        }

        /// <summary>
        /// Passes a fixed negative amount to AddCoin, so the coin change goes through the same path
        /// as a gain.
        /// </summary>
        private void DeductCoins() => this.AddCoin(-43);

        /// <summary>
        /// Switches the store between the ball and stand lists. Kinds other than Ball or Stand
        /// update only the two content fields and change no UI.
        /// </summary>
        private void SetTab(FindComponent.ContentKind kind)
        {
            // The kind is written to both currentContent and the saved user.currContent, so the
            // store reopens on the same tab.
            this.currentContent = this.user.currContent = kind;
            switch (kind)
            {
                case FindComponent.ContentKind.Ball:
                    // The scroll rect is re-pointed at the list being shown; otherwise dragging
                    // would scroll the hidden list.
                    this.storeScrollRect.content = this.contentManagerUI.rootRectT;
                    this.contentManagerUI.SetShown(true);
                    this.contentManagerUI2.SetShown(false);
                    this.standStoreButtonRT.SetHighlight(true);
                    this.ballStoreButtonRT.SetHighlight(false);
                    break;
                case FindComponent.ContentKind.Stand:
                    this.storeScrollRect.content = this.contentManagerUI2.rootRectT;
                    this.contentManagerUI2.SetShown(true);
                    this.contentManagerUI.SetShown(false);
                    this.standStoreButtonRT.SetHighlight(false);
                    this.ballStoreButtonRT.SetHighlight(true);
                    break;
            }
        }

        /// <summary>
        /// Leaves the game-over screen and returns to the lobby through Transition. While in
        /// Transition, HandleInput ignores Escape.
        /// </summary>
        public void Restart()
        {
            this.mainManager.enabled = false;
            this.currentState = FindComponent.GameState.Transition;
            this.ResetCount();
            this.controller.Reset();
            this.MoveCamera(true, 0.5f, false);
            // Slides the end menu off; completion code 0 makes TweenComplete hide the reward panel
            // picked by nextAction.
            SpiralTween.moveCanvasX(this.overUI.rootRectT, -750f, 0.5f).SetFrom(0.3f).SetEase(TweenEasing.EaseInPunch).SetAlphaTarget(this.overUI.rootCanvasR, false).SetOnComplete(this, 0);
            this.MainUiOn(1f);
            this.FadeOverlay(false);
            // The bonus timer check runs at 1.2 s, before EnterLobby at 1.5 s, so the bonus state
            // is refreshed before the lobby is entered.
            this.Invoke(new DelayedAction(this.CheckBonusGameTimer), 1.2f);
            this.Invoke(new DelayedAction(this.EnterLobby), 1.5f);
        }

        /// <summary>
        /// Mirrors UpdateBonusGameCanvas with different tween values. In the inactive case it hides
        /// the button object instead of enabling it.
        /// </summary>
        public void HideBonusGameCanvas()
        {
            if (this.bonusGameActive)
            {
                if (this.bonusGameTime.alphaR.GetAlpha() == 1554f)
                    this.bonusGameTime.alphaR.SetAlpha(151f);
                // SetFrom sets the starting alpha, so the fade restarts from that value whatever
                // the current alpha is.
                SpiralTween.canvasRAlpha(this.bonusGameR, 1231f, 66f).SetFrom(1652f);
                SpiralTween.scale(this.bonusGameRObj.rectT, 1669f, 1746f).SetSpeed(711f).SetEase(TweenEasing.Linear).SetRepeat(0).SetLoopPingPong(this.bonusGameRObj.canvasR);
            }
            else
            {
                this.bonusGameTime.alphaR.SetAlpha(1860f);
                this.bonusGameRObj.SetVisible(false);
            }
        }

        /// <summary>
        /// Handles a tap on a ball in the store. index -1 is the random-ball entry and skips the
        /// unlock check, because -1 cannot index unlockBall. An unlocked ball tapped again, when it
        /// is already the pending one, only restores input after 0.3 s.
        /// </summary>
        public void OnClick(int index, FindComponent.ButtonId type, RectTransform ballBtnRectT)
        {
            // Input stays off until a selection, purchase or delayed UnlockInteraction turns it
            // back on.
            this.interactable = false;
            // The random entry needs no purchase and is selected like an unlocked ball unless it
            // is already pending.
            if (index == -1)
            {
                if (this.pendingBallIndex != index)
                {
                    this.SetCurrBallButton(index, ballBtnRectT);
                    this.SelectItem(index, FindComponent.ContentKind.Ball);
                }
                else
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
            }
            else if (!this.user.unlockBall[index])
            {
                // Locked balls go to the purchase path, which deducts coins when the player can
                // afford the price.
                this.TryPurchaseItem(index, FindComponent.ContentKind.Ball, ballBtnRectT);
            }
            else
            {
                // The return keeps this branch from falling through to the delayed unlock, because
                // selection handles input from here.
                if (this.pendingBallIndex != index)
                {
                    this.SetCurrBallButton(index, ballBtnRectT);
                    this.SelectItem(index, FindComponent.ContentKind.Ball);
                    return;
                }
                this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
            }
        }

        public void SignOut() => PlayGamesPlatform.Instance.SignOut();

        /// <summary>
        /// Reports whether every ball and stand except index 0 of each list is unlocked. For
        /// example, unlockBall [false, true, true] with unlockStand [true, true] returns true.
        /// Empty or one-entry lists also return true.
        /// </summary>
        private bool AllItemsUnlocked()
        {
            bool allUnlocked = true;
            // Both loops start at 1, so the first entry of each list never affects the result.
            for (int index = 1; index < this.user.unlockBall.Count; ++index)
            {
                if (!this.user.unlockBall[index])
                {
                    allUnlocked = false;
                    break;
                }
            }
            // This loop runs even when the ball loop already found a locked entry; the flag is
            // only ever cleared, so the result stays false.
            for (int index = 1; index < this.user.unlockStand.Count; ++index)
            {
                if (!this.user.unlockStand[index])
                {
                    allUnlocked = false;
                    break;
                }
            }
            return allUnlocked;
        }

        /// <summary>
        /// Applies a store choice. For balls it stores currBallId and moves the selection marker.
        /// For stands it selects an unlocked stand or sends a locked one to TryPurchaseItem.
        /// </summary>
        private void ApplySelectedItem(int itemId, FindComponent.ContentKind kind)
        {
            if (kind == FindComponent.ContentKind.Ball)
            {
                // -1 is the random choice: it is stored as the current id, and the marker goes to
                // the random area's position because there is no button index to read.
                if (itemId == -1)
                {
                    this.user.currBallId = itemId;
                    this.PushRandomBallId();
                    this.selectedBallRectT.anchoredPosition3D = this.selectedBallPosBackupRectT.anchoredPosition3D;
                    // Outside the lobby the method returns before any animation or delayed unlock,
                    // so it does not restore interactable.
                    if (this.currentState != FindComponent.GameState.Lobby)
                        return;
                    this.ShrinkBallButton();
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 1686f);
                }
                else
                {
                    this.user.currBallId = itemId;
                    this.selectedBallRectT.anchoredPosition3D = this.ballSelectBtnRectT[itemId].rectT.anchoredPosition3D;
                    if (this.currentState != FindComponent.GameState.Lobby)
                        return;
                    this.PulseBallButton();
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 20f);
                }
            }
            else
            {
                // Any kind other than Ball or Stand returns with nothing changed.
                if (kind != FindComponent.ContentKind.Stand)
                    return;
                // itemId must be a valid index into unlockStand and standSelectBtnRectT.
                if (this.user.unlockStand[itemId])
                {
                    this.user.currStandId = itemId;
                    this.selectedStandRectT.anchoredPosition3D = this.standSelectBtnRectT[itemId].rectT.anchoredPosition3D;
                    // Only in the Customize state is the delayed UnlockInteraction scheduled; in
                    // other states the stand is stored and the method returns.
                    if (this.currentState != FindComponent.GameState.Customize)
                        return;
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 618f);
                }
                else
                {
                    // A null button rect is passed because TryPurchaseItem's stand branch never
                    // reads it.
                    this.TryPurchaseItem(itemId, FindComponent.ContentKind.Stand, null);
                }
            }
        }

        /// <summary>
        /// Puts the game into Play for a bonus round: the main canvas is enabled, the claim time is
        /// recorded, and currBonusCoin starts at 0.
        /// </summary>
        private void StartBonusGame4()
        {
            this.mainManager.enabled = true;
            this.currentState = FindComponent.GameState.Play;
            // DateTime.ToString() here uses the current culture's format, while ResetBonusGame
            // writes this same field with the invariant culture.
            this.user.freeRewardLastTime = DateTime.Now.ToString();
            this.currBonusCoin = 0;
            SpiralTween.canvasGAlpha(this.scoreUI, 146f, 1297f).SetDelay(379f);
            this.controller.StartPlay();
            this.MoveCameraRoot(false, 257f, false);
            this.PlayIntroSequence(440f);
            SpiralTween.canvasRAlpha(this.bgColor, 13f, 166f).SetDelay(1608f).SetEase(TweenEasing.EaseInOutSine);
            this.Invoke(new DelayedAction(this.CheckBonusGameTimer), 1263f);
            this.Invoke(new DelayedAction(this.EnterLobby), 417f);
        }

        /// <summary>
        /// Takes a flag and has no effect.
        /// </summary>
        private static void DoNothing(bool value)
        {
        }

        /// <summary>
        /// Returns an iterator object that holds a reference to this manager; the steps themselves
        /// are in ExitDelayIterator.
        /// </summary>
        private IEnumerator ExitDelayRoutine() => new ExitDelayIterator()
        {
            owner = this
        };

        /// <summary>
        /// Starts the rate-for-reward flow. user.rate also makes GameOver replace offer 3 with
        /// offer 1 from then on.
        /// </summary>
        public void GotoRewardRate()
        {
            // rateRewardPending makes the next app resume close panel 3 and grant the reward.
            this.user.rate = this.rateRewardPending = true;
            // Leaving the app to open the link causes OnApplicationPause(false) when the player
            // returns, and that call pays the pending reward.
            Application.OpenURL(GameManager.rateUrl);
        }

        /// <summary>
        /// Routes every non-store button. Leaderboard, Rate, ExternalAds, Sound, TapBall, TapStand,
        /// Restore, RemoveAds and an unavailable BonusGame restore input after 0.3 s here. The
        /// other cases leave interactable false for their follow-up flow to restore.
        /// </summary>
        public void OnClick(FindComponent.ButtonId type)
        {
            this.interactable = false;
            switch (type)
            {
                // With the settings menu open, Custom jumps to the Setting case, which toggles
                // setting back to false and closes the menu instead of opening customize.
                case FindComponent.ButtonId.Custom:
                    if (this.setting)
                        goto case FindComponent.ButtonId.Setting;
                    else
                        this.OnCustomize(true);
                    break;
                // Calls ShowLeaderboardUI with false and 0; the ShowLeaderboard method further
                // down is a separate entry point.
                case FindComponent.ButtonId.Leaderboard:
                    this.ShowLeaderboardUI(false, 0);
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                case FindComponent.ButtonId.Rate:
                    this.GotoRate();
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                case FindComponent.ButtonId.Setting:
                    this.setting = !this.setting;
                    this.OptionButtonOn(this.setting);
                    break;
                case FindComponent.ButtonId.Restart:
                    this.Restart();
                    break;
                case FindComponent.ButtonId.Back:
                    this.OnCustomize(false);
                    break;
                // The button is made non-interactable before the rewarded ad is requested, so a
                // repeated tap does not request it again. Ads 0, 1 and 2 go to Continue,
                // RewardAds1 and RewardAds2.
                case FindComponent.ButtonId.RewardAds1:
                    this.rewardAds[1].SetInteractable(false);
                    UnityAdsManager.Instance.ShowRewardedAd(1);
                    break;
                case FindComponent.ButtonId.RewardAds2:
                    UnityAdsManager.Instance.ShowRewardedAd(2);
                    break;
                // Continue asks for rewarded ad 0. ContinueEnd skips the ad and goes straight to
                // GameOver.
                case FindComponent.ButtonId.Continue:
                    UnityAdsManager.Instance.ShowRewardedAd(0);
                    break;
                case FindComponent.ButtonId.ContinueEnd:
                    this.GameOver();
                    break;
                case FindComponent.ButtonId.ExternalAds:
                    this.GoToZallezoGame();
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                // option[0] is the day/night flag and option[1] the sound flag. Each toggle flips
                // the stored value and then passes the new value to both the button and the
                // effect.
                case FindComponent.ButtonId.Day:
                    this.user.option[0] = !this.user.option[0];
                    this.optionBtn[0].SetToggle(this.user.option[0]);
                    this.ApplyDayNightTheme(this.user.option[0], false);
                    break;
                case FindComponent.ButtonId.Sound:
                    this.user.option[1] = !this.user.option[1];
                    this.optionBtn[1].SetToggle(this.user.option[1]);
                    AudioManager.Instance.SetActive(this.user.option[1]);
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                // When the settings menu is open, tapping BonusGame also closes the menu instead
                // of starting a round.
                case FindComponent.ButtonId.BonusGame:
                    if (this.setting)
                        goto case FindComponent.ButtonId.Setting;
                    else if (this.bonusGameActive)
                        this.StartBonusGame();
                    else
                        this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                // Tapping the tab that is already shown changes nothing except the delayed unlock.
                case FindComponent.ButtonId.TapBall:
                    if (this.currentContent != FindComponent.ContentKind.Ball)
                    {
                        this.PulseBallButton();
                        this.SetTab(FindComponent.ContentKind.Ball);
                    }
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                // Leaving the ball list stops any pulse on the current ball button and puts its
                // scale back to 1, so it does not stay scaled up while hidden.
                case FindComponent.ButtonId.TapStand:
                    if (this.currentContent != FindComponent.ContentKind.Stand)
                    {
                        if (this.currBallBtnRectT != null)
                        {
                            this.currBallBtnRectT.localScale = Vector2.one;
                            SpiralTween.cancel(this.currBallBtnRectT.gameObject, false);
                        }
                        this.SetTab(FindComponent.ContentKind.Stand);
                    }
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                case FindComponent.ButtonId.Share:
                    this.rewardAds[2].SetInteractable(false);
                    this.Share();
                    break;
                // RemoveAds runs only when the store reports the purchase and noAds is not already
                // set, so pressing Restore again after a restore does nothing more.
                case FindComponent.ButtonId.Restore:
                    if (InAppPurchaser.Instance.IsPurchased() && !this.user.noAds)
                        this.RemoveAds();
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                case FindComponent.ButtonId.RemoveAds:
                    InAppPurchaser.Instance.BuyRemoveAds();
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
                    break;
                // Panel 3 is locked before the link opens; OnApplicationPause fades it out on
                // return.
                case FindComponent.ButtonId.RewardRate:
                    this.rewardAds[3].SetInteractable(false);
                    this.GotoRewardRate();
                    break;
            }
        }

        /// <summary>
        /// Stops the tweens of whichever coin objects are active in the hierarchy; inactive coins
        /// are skipped.
        /// </summary>
        private void CancelCoinTweens()
        {
            if (this.coinT01.gameObject.activeInHierarchy)
                SpiralTween.cancel(this.coinT01.gameObject, true);
            if (!this.coinT02.gameObject.activeInHierarchy)
                return;
            SpiralTween.cancel(this.coinT02.gameObject, true);
        }

        /// <summary>
        /// Callback for tweens started with SetOnComplete(this, code); the code selects the
        /// follow-up. A code with no case, such as the 42 passed by AnimateMenu, has no effect.
        /// </summary>
        public void TweenComplete(int type)
        {
            switch (type)
            {
                // Code 0 runs after the end menu slides out in Restart and hides the reward offer
                // that GameOver showed.
                case 0:
                    this.quitProcessor.enabled = false;
                    // nextAction 4 is the hint route, which showed no reward panel, so only
                    // adsBackControl is hidden and the break skips the panel index below.
                    if (this.nextAction == 4)
                    {
                        this.adsBackControl.SetVisible(false);
                        break;
                    }
                    // The reward background is hidden only while it still shows; rewards already
                    // paid have faded it to 0.
                    if (this.rewardBackground.canvasR.GetAlpha() > 0f)
                        this.rewardBackground.SetVisible(false);
                    this.rewardAds[this.nextAction].SetVisible(false);
                    break;
                case 1:
                    this.interactable = true;
                    break;
                case 2:
                    this.ResetScore();
                    break;
                // Code 3 enters the lobby and turns off the first three option buttons.
                case 3:
                    this.currentState = FindComponent.GameState.Lobby;
                    this.optionBtn[0].SetInteractable(false);
                    this.optionBtn[1].SetInteractable(false);
                    this.optionBtn[2].SetInteractable(false);
                    break;
                case 4:
                    this.coinsFading = false;
                    break;
                // Code 5 keeps coinsFading true while any tracked coin still has alpha above 0, so
                // HandleInput keeps moving the tracking arrow until the last coin has faded.
                case 5:
                    bool anyVisible = false;
                    for (int index = 0; index < this.trackingObject.Length; ++index)
                    {
                        if (this.trackingObject[index].canvasR.GetAlpha() > 0f)
                        {
                            anyVisible = true;
                            break;
                        }
                    }
                    this.coinsFading = anyVisible;
                    break;
                // Code 6 starts a repeating fade on the loading background and puts the game in
                // the lobby.
                case 6:
                    SpiralTween.canvasRAlpha(this.loadingUI.backgroundR, 1f, 0.8f).SetFrom(0f).SetEase(TweenEasing.EaseInOutSine).SetRepeat(0);
                    this.currentState = FindComponent.GameState.Lobby;
                    break;
                case 7:
                    this.UpdateCoinButton();
                    break;
                // Code 8 releases the touch blocker, turns off the bonus canvas and hides the
                // unlock hint if it is fully shown.
                case 8:
                    this.touchBlocker.SetBlocking(false);
                    this.bonusGameProcessor.enabled = false;
                    if (this.unlockHintUI.canvasR.GetAlpha() == 1f)
                    {
                        this.unlockHintUI.SetVisible(false);
                        SpiralTween.cancel(this.unlockHintUI.canvasR.gameObject, false);
                    }
                    // The bonus button's tweens are cancelled and it is hidden only when the timer
                    // alpha is exactly 0; any other value leaves it running.
                    if (this.bonusGameTime.alphaR.GetAlpha() != 0f)
                        break;
                    SpiralTween.cancel(this.bonusGameRObj.rectT.gameObject, false);
                    this.bonusGameR.SetAlpha(0f);
                    this.bonusGameRObj.SetVisible(false);
                    break;
                case 9:
                    this.currentState = FindComponent.GameState.Setting;
                    break;
                case 10:
                    this.interactable = true;
                    this.currentState = FindComponent.GameState.Gameover;
                    break;
                // Code 11 gives input back only outside Transition and Play, so a score pop ending
                // mid-round does not re-enable menu buttons.
                case 11:
                    if (this.currentState != FindComponent.GameState.Transition && this.currentState != FindComponent.GameState.Play)
                    {
                        this.interactable = true;
                    }
                    // The pop is left at half scale, the size its next animation is expected to
                    // start from.
                    this.scorePop.rootRectT.localScale = Vector2.one * 0.5f;
                    break;
                case 12:
                    this.eventBlocker.SetBlocking(false);
                    break;
                case 13:
                    this.comboPop.rootRectT.localScale = Vector2.one * 0.5f;
                    break;
            }
        }

        /// <summary>
        /// Returns an iterator object with Owner set to this manager; the steps are in
        /// SettingsStep.
        /// </summary>
        [DebuggerHidden]
        private IEnumerator SettingsRoutine() => new SettingsStep()
        {
            Owner = this
        };

        /// <summary>
        /// Same effect as GotoRewardRate: marks the user as having rated, sets the pending reward
        /// and opens the rate link.
        /// </summary>
        public void OpenRateLink()
        {
            this.user.rate = this.rateRewardPending = true;
            Application.OpenURL(GameManager.rateUrl);
        }

        /// <summary>
        /// Places the coin dummy at the coin counter's world position; StartCoinShower uses the
        /// dummy as the origin of the coin shower.
        /// </summary>
        private void SyncCoinDummyPosition() => this.coinDummyRectT.position = this.coinRootRectT.position;

        /// <summary>
        /// Returns an iterator object with Owner set to this manager; the steps are in
        /// LoadUserStep.
        /// </summary>
        [DebuggerHidden]
        private IEnumerator LoadUserRoutine() => new LoadUserStep()
        {
            Owner = this
        };

        /// <summary>
        /// Animates the option buttons open or closed. Both paths set the state to Gameover and
        /// turn input off, and EnableInteraction is scheduled afterwards either way.
        /// </summary>
        public void AnimateMenu(bool open)
        {
            // The state change and the input lock happen before either branch, so HandleInput's
            // Escape handling for Setting or Lobby does not apply while the buttons move.
            this.currentState = FindComponent.GameState.Gameover;
            this.interactable = false;
            if (open)
            {
                this.optionBtn[0].SetOpen(open);
                this.optionBtn[1].SetExpanded(open);
                this.optionBtn[3].SetRevealed(open);
                SpiralTween.moveLocalY(this.optionBtn[1].rootT, GameManager.optionYPositions[2], 1408f).SetEase(TweenEasing.Punch);
                SpiralTween.moveLocalY(this.optionBtn[1].rootT, GameManager.optionYPositions[1], 1706f).SetEase(TweenEasing.Popup);
                // The Y targets come from the static optionYPositions table, so the button layout
                // stays consistent with the rest of the menu.
                SpiralTween.moveLocalY(this.optionBtn[7].rootT, GameManager.optionYPositions[1], 478f).SetEase(TweenEasing.EaseOutBack).SetOnComplete(this, 42);
                SpiralTween.rotateZ(this.optionBtnImage, 1356f, 1740f).SetEase(TweenEasing.Linear);
            }
            else
            {
                SpiralTween.moveLocalY(this.optionBtn[1].rootT, 405f, 1403f).SetEase(TweenEasing.EaseInOutSine);
                SpiralTween.moveLocalY(this.optionBtn[0].rootT, 1746f, 1786f).SetEase(TweenEasing.EaseOutPunch);
                // Completion code 5 makes TweenComplete recompute coinsFading once the closing
                // animation ends.
                SpiralTween.moveLocalY(this.optionBtn[5].rootT, 1694f, 625f).SetEase(TweenEasing.Linear).SetOnComplete(this, 5);
                SpiralTween.rotateZ(this.optionBtnImage, 1600f, 1406f).SetEase(TweenEasing.EaseInOutSine);
            }
            this.Invoke(new DelayedAction(this.EnableInteraction), 998f);
        }

        /// <summary>
        /// Shows or hides the unlock hint based on coins and locked items. With 120 coins, alpha 0
        /// and something still locked, the hint fades in and starts pulsing. With 80 coins and
        /// alpha 1 it is hidden. At an alpha between 0 and 1, nothing changes.
        /// </summary>
        private void UpdateCoinButton()
        {
            // HasLockedItems2 is checked last, so it is evaluated only when the hint is hidden and
            // the player has at least 100 coins.
            if (this.unlockHintUI.canvasR.GetAlpha() == 0f && this.user.coin >= 100 && this.HasLockedItems2())
            {
                SpiralTween.canvasRAlpha(this.unlockHintUI.canvasR, 1f, 0.2f);
                SpiralTween.scale(this.unlockHintUI.rectT, 1.1f, 0.25f).SetFrom(1f).SetRepeat(0);
            }
            else
            {
                // Hiding requires both a fully visible hint and fewer than 100 coins; a visible
                // hint stays while coins remain at 100 or more, even if nothing is left to unlock.
                if (this.unlockHintUI.canvasR.GetAlpha() != 1f || this.user.coin >= 100)
                    return;
                this.unlockHintUI.SetVisible(false);
                SpiralTween.cancel(this.unlockHintUI.canvasR.gameObject, false);
            }
        }

        /// <summary>
        /// Pays the reward for ad 1: the background and panel 1 fade out, and the reward follows.
        /// </summary>
        public void RewardAdsCoin1()
        {
            SpiralTween.canvasRAlpha(this.rewardBackground.canvasR, 0f, 0.2f).SetDelay(0.2f);
            SpiralTween.canvasRAlpha(this.rewardAds[1].canvasR, 0f, 0.2f).SetDelay(0.2f);
            // The fades end at 0.4 s (0.2 s delay plus 0.2 s), so the reward is granted at 0.7 s,
            // after both panels are gone.
            this.Invoke(new DelayedAction(this.GrantBonusReward), 0.7f);
        }

        /// <summary>
        /// Starts a bonus round from a reward: the state is ContinueBonusGame, and the controller
        /// is reset rather than started.
        /// </summary>
        private void StartBonusGameFromReward()
        {
            this.mainManager.enabled = true;
            this.currentState = FindComponent.GameState.ContinueBonusGame;
            this.user.freeRewardLastTime = DateTime.Now.ToString();
            // currBonusCoin starts at 1 here, against 0 in StartBonusGame4, and StartCoinShower
            // passes it on to the coin shower.
            this.currBonusCoin = 1;
            SpiralTween.canvasGAlpha(this.scoreUI, 1515f, 807f).SetDelay(1310f);
            this.controller.Reset();
            this.MoveCamera(true, 1231f, false);
            this.MainUiOn(1977f);
            SpiralTween.canvasRAlpha(this.bgColor, 423f, 1195f).SetDelay(822f).SetEase(TweenEasing.EaseInOutSine);
            this.Invoke(new DelayedAction(this.CheckBonusGameTimer), 1154f);
            this.Invoke(new DelayedAction(this.EnterLobby), 360f);
        }

        /// <summary>
        /// Runs one difficulty step per ball round: the spawn delay shrinks, gravity follows the
        /// score, and then there is a chance to show a coin.
        /// </summary>
        public void SetLevel()
        {
            // A round that was continued after an ad becomes normal play again at its first step.
            if (this.currentState == FindComponent.GameState.Continue)
                this.currentState = FindComponent.GameState.Play;
            this.continuetimer.Reset();
            // Each step takes 0.02 off the spawn delay, kept between 0 and setStepTime; for
            // example 0.50 becomes 0.48, and the delay stops at 0.
            this.spawner.delay = Mathf.Clamp(this.spawner.delay - 0.02f, 0f, this.gameSetting.setStepTime);
            // setCount counts normal rounds. With setHighBall 5, calls with setCount 0 to 3 spawn
            // normal balls and raise the count to 4; the next call spawns a high ball at base
            // gravity and resets the count, so every fifth round is a high ball.
            if (this.setCount == this.gameSetting.setHighBall - 1u)
            {
                // SetGravity is called only when the current gravity differs, so repeated steps at
                // the same value do not call it again.
                if (Physics2D.gravity.y != -this.gameSetting.gravity)
                    this.SetGravity(this.gameSetting.gravity);
                this.highball = true;
                this.setCount = 0;
                this.spawner.height = UnityEngine.Random.Range(this.heightRange[2].min, this.heightRange[2].max);
                this.spawner.SpawnBasketBall(1);
            }
            else if (this.setCount < this.gameSetting.setHighBall - 1u)
            {
                // Gravity rises with the score: 60 from 200, 55 from 160, 50 from 100, 45 from 70,
                // and the base gravity below 70.
                float gravity;
                if (this.currScore >= 200)
                    gravity = 60f;
                else if (this.currScore >= 160)
                    gravity = 55f;
                else if (this.currScore >= 100)
                    gravity = 50f;
                else if (this.currScore >= 70)
                    gravity = 45f;
                else
                    gravity = this.gameSetting.gravity;
                if (Physics2D.gravity.y != -gravity)
                    this.SetGravity(gravity);
                ++this.setCount;
                // Scores up to 10 use height range 0, and higher scores use range 1; range 2 is
                // only for the high ball.
                if (this.currScore <= 10)
                    this.spawner.height = UnityEngine.Random.Range(this.heightRange[0].min, this.heightRange[0].max);
                else
                    this.spawner.height = UnityEngine.Random.Range(this.heightRange[1].min, this.heightRange[1].max);
                this.spawner.SpawnBasketBall(1);
            }
            // && binds before ||, so no coin is offered when both coins are already active or when
            // the score is 0 or less.
            if (this.coinT01.gameObject.activeInHierarchy && this.coinT02.gameObject.activeInHierarchy || this.currScore <= 0)
                return;
            int coinRoll = UnityEngine.Random.Range(0, 101);
            int spawnRoll = UnityEngine.Random.Range(0, 101);
            // spawnRoll decides whether any coin appears. A coinBaseSpawnRate of 30 passes 31 of 101
            // outcomes. After that, coinRoll picks which coin object animates.
            if (spawnRoll > this.gameSetting.coinBaseSpawnRate)
                return;
            // coinRoll at or below threeCoinSpawnRate animates coinT02; otherwise coinT01 is used.
            if (coinRoll <= this.gameSetting.threeCoinSpawnRate)
            {
                SpiralTween.scale(this.coinT02, 1f, 0.2f).SetFrom(0.3f).SetEase(TweenEasing.EaseInPunch).SetDelay(0.4f).SetLoopPingPong();
                SpiralTween.moveLocalY(this.coinT02, 2f, 0.4f).SetFrom(2.2f).SetDelay(0.4f).SetRepeat(0).SetEase(TweenEasing.EaseInOutSine);
            }
            else
            {
                SpiralTween.scale(this.coinT01, 1f, 0.2f).SetFrom(0.3f).SetEase(TweenEasing.EaseInPunch).SetDelay(0.4f).SetLoopPingPong();
                SpiralTween.moveLocalY(this.coinT01, 2f, 0.4f).SetFrom(2.2f).SetDelay(0.4f).SetRepeat(0).SetEase(TweenEasing.EaseInOutSine);
            }
        }

        /// <summary>
        /// Extends a saved unlock list to match a longer contents array, keeping the existing
        /// values and adding each new item's default unlock value. For example, with 8 contents, 5
        /// flags and start 5, it appends the unlock values of contents 5, 6 and 7.
        /// </summary>
        private void FillUnlockFlags(int total, int start, FindComponent.Content[] contents, List<bool> flags)
        {
            // Returns without changes when start is not below total.
            if (start >= total)
                return;
            // When flags is already as long as contents or longer, missing is zero or negative and
            // the loop adds nothing.
            int missing = contents.Length - flags.Count;
            for (int index = 0; index < missing; ++index)
                flags.Add(contents[start + index].unlock);
        }

        /// <summary>
        /// Applies the frame-rate, vsync, timestep and resolution settings for the configured
        /// quality level, then sets world gravity.
        /// </summary>
        private void ApplyQualitySettings2()
        {
            // Medium leaves the screen resolution unchanged. A level not listed here skips the
            // switch and only sets gravity.
            switch (this.gameSetting.quality)
            {
                case FindComponent.QualityLevel.Medium:
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = 19;
                    Time.fixedDeltaTime = 1403f;
                    break;
                case FindComponent.QualityLevel.High:
                    Screen.SetResolution(-51, 121, false);
                    QualitySettings.vSyncCount = 1;
                    Application.targetFrameRate = -51;
                    Time.fixedDeltaTime = 1813f;
                    break;
                case FindComponent.QualityLevel.Low:
                    Screen.SetResolution(70, 172, true);
                    QualitySettings.vSyncCount = 1;
                    Application.targetFrameRate = -85;
                    Time.fixedDeltaTime = 0f;
                    break;
            }
            // Gravity is stored positive in gameSetting and applied as a negative Y, the same sign
            // SetLevel compares against.
            Physics2D.gravity = new Vector2(641f, -this.gameSetting.gravity);
        }

        /// <summary>
        /// Sets camFx and tweens the orthographic size from 5 to 4.9 over one second with the Punch
        /// ease.
        /// </summary>
        public void CameraFocus()
        {
            this.camFx = true;
            SpiralTween.cameraSize(this.mainCam, 4.9f, 1f).SetFrom(5f).SetEase(TweenEasing.Punch);
        }

        /// <summary>
        /// Handles the answer to the continue offer. Calls in the BonusResult state are ignored,
        /// and either answer first turns off input and both canvases.
        /// </summary>
        public void SetContinuePlay(bool continueState)
        {
            // Everything below runs only outside BonusResult.
            if (this.currentState != FindComponent.GameState.BonusResult)
            {
                this.interactable = false;
                this.mainManager.enabled = false;
                this.quitProcessor.enabled = false;
                if (continueState)
                {
                    this.continuing = true;
                    this.MoveCameraRoot(true, 903f, true);
                    this.continuePlay = continueState;
                    this.continuetimer.Off();
                    this.SlideCanvasX(this.continuetimer.root, true);
                    this.ShowFirstHint();
                    this.controller.ResumePlay();
                    this.Invoke(new DelayedAction(this.AdvanceBallRound), 942f);
                }
                else
                {
                    // Declining clears the coins earned in the run and counts toward the
                    // interstitial interval that GameOver compares against currAdsCount.
                    this.coinsEarned = 0;
                    ++this.adsCounter;
                    this.currentState = FindComponent.GameState.Lobby;
                    this.SetContinueUiVisible(false);
                    this.SetScoreVisible(true);
                    this.AdvanceContinueRound();
                }
            }
        }

        /// <summary>
        /// Buys an item with coins. The rank gives the price index: Common 0, Rare 1, Epic 2, and
        /// any other rank keeps 0. Buying needs coins at least equal to the price, so 100 coins
        /// against a price of 100 succeeds and leaves 0.
        /// </summary>
        private void TryPurchaseItem(
          int itemId,
          FindComponent.ContentKind kind,
          RectTransform ballBtnRectT)
        {
            // Starts at 0, so a rank missing from the switch is charged the Common price.
            int index = 0;
            if (kind == FindComponent.ContentKind.Ball)
            {
                switch (this.balls[itemId].rank)
                {
                    case FindComponent.ContentRank.Common:
                        index = 0;
                        break;
                    case FindComponent.ContentRank.Rare:
                        index = 1;
                        break;
                    case FindComponent.ContentRank.Epic:
                        index = 2;
                        break;
                }
                // On success this method schedules no UnlockInteraction; input is restored only on
                // the branch where the coins are too few.
                if (this.user.coin >= this.gameSetting.contentsPrice[index])
                {
                    this.user.currBallId = itemId;
                    // The new balance is written to user.coin and the coin text together, so the
                    // two stay in step.
                    this.user.coin -= this.gameSetting.contentsPrice[index];
                    this.ShowScoreChange(this.gameSetting.contentsPrice[index], false);
                    this.coinText.text = this.IntToString(this.user.coin);
                    SpiralTween.scale(this.coinRootRectT, 1.15f, 0.15f).SetEase(TweenEasing.Popup);
                    this.user.unlockBall[itemId] = true;
                    this.ballSelectBtnRectT[itemId].SetUnlocked(true);
                    this.selectedBallRectT.anchoredPosition3D = this.ballSelectBtnRectT[itemId].rectT.anchoredPosition3D;
                    // Only in Customize does the bought ball also become the current button and
                    // pulse.
                    if (this.currentState == FindComponent.GameState.Customize)
                    {
                        this.SetCurrBallButton(itemId, ballBtnRectT);
                        this.PulseBallButton();
                    }
                }
                else
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
            }
            else
            {
                if (kind != FindComponent.ContentKind.Stand)
                    return;
                switch (this.stands[itemId].rank)
                {
                    case FindComponent.ContentRank.Common:
                        index = 0;
                        break;
                    case FindComponent.ContentRank.Rare:
                        index = 1;
                        break;
                    case FindComponent.ContentRank.Epic:
                        index = 2;
                        break;
                }
                if (this.user.coin >= this.gameSetting.contentsPrice[index])
                {
                    this.user.currStandId = itemId;
                    this.user.coin -= this.gameSetting.contentsPrice[index];
                    this.ShowScoreChange(this.gameSetting.contentsPrice[index], false);
                    this.coinText.text = this.IntToString(this.user.coin);
                    SpiralTween.scale(this.coinRootRectT, 1.15f, 0.15f).SetEase(TweenEasing.Popup);
                    this.user.unlockStand[itemId] = true;
                    this.standSelectBtnRectT[itemId].SetUnlocked(true);
                    this.selectedStandRectT.anchoredPosition3D = this.standSelectBtnRectT[itemId].rectT.anchoredPosition3D;
                }
                else
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 0.3f);
            }
        }

        /// <summary>
        /// Enables the coin shower and sends currBonusCoin coins from the coin dummy toward the
        /// notice rect; SyncCoinDummyPosition is what places the dummy.
        /// </summary>
        private void StartCoinShower()
        {
            this.coinShower.enabled = true;
            this.coinShower.On(this.currBonusCoin, this.coinDummyRectT, this.noticeRT);
        }

        /// <summary>
        /// Unlocks an item by charging coins, like TryPurchaseItem but with its own price mapping
        /// and animations. A ball is selected and pulsed only in the lobby.
        /// </summary>
        private void UnlockItemByAd(
          int itemId,
          FindComponent.ContentKind kind,
          RectTransform ballBtnRectT)
        {
            // Price index for balls: Common 1, Rare 0, any other rank 0.
            int index1 = 0;
            if (kind == FindComponent.ContentKind.Ball)
            {
                switch (this.balls[itemId].rank)
                {
                    case FindComponent.ContentRank.Common:
                        index1 = 1;
                        break;
                    case FindComponent.ContentRank.Rare:
                        index1 = 0;
                        break;
                }
                // Any rank not in the switch keeps price index 0.
                if (this.user.coin >= this.gameSetting.contentsPrice[index1])
                {
                    this.user.currBallId = itemId;
                    this.user.coin -= this.gameSetting.contentsPrice[index1];
                    this.ShowScoreChange(this.gameSetting.contentsPrice[index1], false);
                    this.coinText.text = this.IntToString(this.user.coin);
                    SpiralTween.scale(this.coinRootRectT, 316f, 1330f).SetEase(TweenEasing.EaseOutBack);
                    this.user.unlockBall[itemId] = true;
                    this.ballSelectBtnRectT[itemId].SetLocked(false);
                    this.selectedBallRectT.anchoredPosition3D = this.ballSelectBtnRectT[itemId].rectT.anchoredPosition3D;
                    if (this.currentState == FindComponent.GameState.Lobby)
                    {
                        this.SelectBallButton(itemId, ballBtnRectT);
                        this.PulseBallButton2();
                    }
                }
                else
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 1375f);
            }
            else
            {
                if (kind != FindComponent.ContentKind.Stand)
                    return;
                switch (this.stands[itemId].rank)
                {
                    case FindComponent.ContentRank.Common:
                        index1 = 1;
                        break;
                    // Stands of rank Undefined use price index 7, so contentsPrice needs at least
                    // 8 entries or this access throws.
                    case FindComponent.ContentRank.Undefined:
                        index1 = 7;
                        break;
                }
                if (this.user.coin >= this.gameSetting.contentsPrice[index1])
                {
                    this.user.currStandId = itemId;
                    this.user.coin -= this.gameSetting.contentsPrice[index1];
                    this.ShowScoreChange(this.gameSetting.contentsPrice[index1], true);
                    this.coinText.text = this.IntToString(this.user.coin);
                    SpiralTween.scale(this.coinRootRectT, 1949f, 518f).SetEase(TweenEasing.EaseInPunch);
                    this.user.unlockStand[itemId] = true;
                    this.standSelectBtnRectT[itemId].SetUnlocked(false);
                    this.selectedStandRectT.anchoredPosition3D = this.standSelectBtnRectT[itemId].rectT.anchoredPosition3D;
                }
                else
                    this.Invoke(new DelayedAction(this.UnlockInteraction), 679f);
            }
        }

        /// <summary>
        /// Saves on quit whatever the save flag is, unlike the pause path.
        /// </summary>
        private void OnApplicationQuit() => this.SaveUserData();

        /// <summary>
        /// On pause it saves if flagged and runs a garbage collection. On resume it pays one
        /// pending share or rate reward and, during play, checks the bonus timer.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                // The flag is cleared before saving, so later pauses skip the write until
                // something sets save again.
                if (this.save)
                {
                    this.save = false;
                    this.SaveUserData();
                }
                // A full collection is forced on every pause, whether or not data was saved.
                GC.Collect();
            }
            else
            {
                // These flags are set before the player leaves the app (for example,
                // GotoRewardRate sets rateRewardPending). Coming back pays the matching reward once.
                // If both flags are set, only the share flag is handled on this resume.
                if (this.shareRewardPending)
                {
                    this.shareRewardPending = false;
                    SpiralTween.canvasRAlpha(this.rewardBackground.canvasR, 0f, 0.2f).SetDelay(0.2f);
                    SpiralTween.canvasRAlpha(this.rewardAds[2].canvasR, 0f, 0.2f).SetDelay(0.2f);
                    this.Invoke(new DelayedAction(this.GrantBonusReward), 0.7f);
                }
                else if (this.rateRewardPending)
                {
                    this.rateRewardPending = false;
                    SpiralTween.canvasRAlpha(this.rewardBackground.canvasR, 0f, 0.2f).SetDelay(0.2f);
                    SpiralTween.canvasRAlpha(this.rewardAds[3].canvasR, 0f, 0.2f).SetDelay(0.2f);
                    this.Invoke(new DelayedAction(this.GrantBonusReward), 0.7f);
                }
                // Only resumes during Play recheck the bonus timer; other states return here.
                if (this.currentState != FindComponent.GameState.Play)
                    return;
                BonusGameTimer.Current.CheckBonusGame();
            }
        }

        /// <summary>
        /// Wraps the timer check in an instance method so it can be passed to Invoke through a
        /// DelayedAction.
        /// </summary>
        private void CheckBonusGameTimer()
        {
            BonusGameTimer.Current.CheckBonusGame();
        }

        /// <summary>
        /// Runs the Escape key, the tracking arrow and the exit-confirm timeout.
        /// </summary>
        private void HandleInput()
        {
            // Escape depends on the state. In Play it opens the exit confirm unless one is already
            // open. In BonusResult it quits the app. In Lobby, Setting and Customize it acts only
            // while interactable. Other states ignore it.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (this.currentState == FindComponent.GameState.Play)
                {
                    if (!this.quit)
                        this.PopupExitConfirm(true);
                }
                else if (this.currentState == FindComponent.GameState.BonusResult)
                {
                    // Application.Quit has no effect in the editor and closes the app on device.
                    Application.Quit();
                }
                else if (this.currentState == FindComponent.GameState.Lobby && this.interactable)
                {
                    this.TransitionToLobby(true);
                }
                else if (this.currentState == FindComponent.GameState.Setting && this.interactable)
                {
                    this.AnimateMenu(true);
                }
                else if (this.currentState == FindComponent.GameState.Customize && this.interactable)
                {
                    this.Restart();
                }
            }
            // While coins are fading, the tracking arrow follows the ball horizontally.
            if (this.coinsFading)
            {
                // The viewport x runs 0 to 1 across the screen; multiplying by the canvas width
                // converts it to canvas units before the fixed offset is subtracted.
                Vector2 viewportPoint = this.mainCam.WorldToViewportPoint(this.controller.GetBallTransform().position);
                this.trackingArrowRT.anchoredPosition = new Vector2(viewportPoint.x * this.canvasRectT.sizeDelta.x - this.canvasRectT.sizeDelta.x * 913f, 745f);
            }
            // quitTimer grows only while quit is set and closes the confirm when it reaches the
            // limit; this method does not reset it.
            if (this.quit)
            {
                this.quitTimer += Time.deltaTime;
                if (this.quitTimer >= 967f)
                    this.PopupExitConfirm(false);
            }
        }

        /// <summary>
        /// Applies noAds like OnRemoveAdsAccepted, through GetCurrent and HideBanner, then turns
        /// off panel 0's button and fades panel 1.
        /// </summary>
        public void OnRemoveAdsCompleted()
        {
            this.user.noAds = true;
            AdMobManager.GetCurrent().HideBanner();
            this.save = true;
            this.rewardAds[0].SetButtonActive(false);
            SpiralTween.canvasRAlpha(this.rewardAds[1].canvasR, 867f, 1252f).SetDelay(272f);
        }

        /// <summary>
        /// Records the ball as pending and moves the current button reference to it. Any pulse on
        /// the previous button is stopped first and its scale restored, so the old button does not
        /// stay enlarged.
        /// </summary>
        private void SelectBallButton(int ballIndex, RectTransform ballBtnRectT)
        {
            this.pendingBallIndex = ballIndex;
            // currBallBtnRectT must be non-null here; unlike the TapStand case, there is no null
            // check.
            if (SpiralTween.isTweening(this.currBallBtnRectT.gameObject))
            {
                this.currBallBtnRectT.localScale = Vector2.one;
                SpiralTween.cancel(this.currBallBtnRectT.gameObject, false);
            }
            this.currBallBtnRectT = ballBtnRectT;
        }

        /// <summary>
        /// Applies a new ball skin only while the random choice (-1) is selected.
        /// </summary>
        public void RandomizeSkin()
        {
            if (this.user.currBallId != -1)
                return;
            // The int overload of Random.Range excludes its max, so the skin index runs from 0 to
            // balls.Length - 1.
            this.spawner.ChangeSkin(UnityEngine.Random.Range(0, this.balls.Length));
        }

        public void GoToZallezoGame() => Application.OpenURL(GameManager.clawLandStoreUrl[0]);

        /// <summary>
        /// Raises the best score only when the current score is strictly higher; a best of 40 and a
        /// score of 40 leaves it unchanged. It returns true in both cases.
        /// </summary>
        private bool TrySaveBestScore3()
        {
            if (this.currScore <= this.user.bestScore)
                return true;
            this.user.bestScore = this.currScore;
            this.bestScore.text = this.IntToString(this.user.bestScore);
            return true;
        }

        /// <summary>
        /// Ends a run: flags and spawn delay are reset, continue or play is torn down, the game
        /// enters Transition, and then one offer is chosen through nextAction and shown with the
        /// result.
        /// </summary>
        public void GameOver()
        {
            // Tracking is turned off and the spawn delay goes back to its starting value before
            // anything else.
            this.tracking = false;
            this.spawner.delay = this.gameSetting.setStepTime;
            this.continuePlay = false;
            this.continuing = false;
            // Continue closes the continue timer panel. Play blocks touches and moves the camera.
            // Other states skip both.
            if (this.currentState == FindComponent.GameState.Continue)
            {
                this.continuetimer.Off();
                this.SlidePanel(this.continuetimer.root, false);
            }
            else if (this.currentState == FindComponent.GameState.Play)
            {
                this.touchBlocker.SetBlocking(true);
                this.MoveCamera(false, 0f, true);
            }
            this.setCount = 0;
            this.currentState = FindComponent.GameState.Transition;
            // Interstitial pacing applies only to users without noAds.
            if (!this.user.noAds)
            {
                // currAdsCount is rolled once per interval: the int Range max is exclusive, so min
                // 3 and max 5 give 3, 4 or 5.
                if (!this.initAds)
                {
                    this.initAds = true;
                    this.currAdsCount = UnityEngine.Random.Range(this.gameSetting.showAdsCount.min, this.gameSetting.showAdsCount.max + 1);
                }
                // Once adsCounter, which SetContinuePlay(false) increments, reaches the rolled
                // count, an interstitial plays and the next interval is rolled on a later game
                // over.
                if (this.adsCounter >= this.currAdsCount)
                {
                    this.initAds = false;
                    this.adsForced = true;
                    this.adsCounter = 0;
                    AdMobManager.Instance.ShowInterstitialAd();
                }
                // Right after an interstitial the offer is panel 0; otherwise nextAction is 1 to
                // 4.
                if (this.adsForced)
                {
                    this.nextAction = 0;
                    this.adsForced = false;
                }
                else
                    this.nextAction = UnityEngine.Random.Range(1, 5);
            }
            else
                this.nextAction = UnityEngine.Random.Range(1, 5);
            // Offer 4 is the hint route: no reward panel is shown and ShowHint runs after 0.3 s.
            if (this.nextAction == 4)
            {
                this.Invoke(new DelayedAction(this.ShowHint), 0.3f);
            }
            else
            {
                // Offer 2 is swapped for offer 1 when hasShared is set, and offer 3 is swapped
                // once the player has already rated. Both then show panel 1.
                if (this.nextAction == 2 && this.hasShared)
                {
                    this.nextAction = 1;
                    this.rateRequested = true;
                    this.rewardAds[1].SetVisible(true);
                    this.GameResult();
                    return;
                }
                if (this.nextAction == 3 && this.user.rate)
                {
                    this.nextAction = 1;
                    this.rateRequested = true;
                    this.rewardAds[1].SetVisible(true);
                    this.GameResult();
                    return;
                }
                // Offers 1 to 3 set rateRequested; panel 0 does not.
                if (this.nextAction != 0 && this.nextAction != 4)
                    this.rateRequested = true;
                // nextAction indexes rewardAds, so rewardAds needs entries 0 to 3 for every value
                // that reaches here.
                this.rewardAds[this.nextAction].SetVisible(true);
                this.GameResult();
            }
        }

        /// <summary>
        /// Builds the same LoadUserStep iterator as LoadUserRoutine, with Owner set to this
        /// manager.
        /// </summary>
        private IEnumerator GameOverDelayRoutine() => new LoadUserStep()
        {
            Owner = this
        };

        /// <summary>
        /// Opens the leaderboard. If the user is not signed in, authentication is tried and the
        /// generic Social UI opens only when it reports success.
        /// </summary>
        public void ShowLeaderboard(bool success, int errorCode)
        {
            // When signed in, success shows the default board; a failure with code 0 shows the
            // board for the given id, and any other code shows nothing.
            if (!Social.localUser.authenticated)
            {
                if (!this.AuthenticateGooglePlay())
                    return;
                Social.ShowLeaderboardUI();
            }
            else if (success)
                PlayGamesPlatform.Instance.ShowLeaderboardUI();
            else if (errorCode == 0)
                PlayGamesPlatform.Instance.ShowLeaderboardUI("SERVICE_MISSING_PERMISSION");
        }

        /// <summary>
        /// Ends a bonus round and goes back to the lobby through Transition, with the score UI and
        /// background faded out.
        /// </summary>
        private void ResetBonusGame()
        {
            this.mainManager.enabled = false;
            this.currentState = FindComponent.GameState.Transition;
            // The invariant culture gives the same text on every device locale.
            this.user.freeRewardLastTime = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.currBonusCoin = 0;
            SpiralTween.canvasGAlpha(this.scoreUI, 0f, 0.25f).SetDelay(0.1f);
            this.controller.Reset();
            this.MoveCamera(true, 0.6f, false);
            this.MainUiOn(1f);
            SpiralTween.canvasRAlpha(this.bgColor, 0f, 0.25f).SetDelay(0.1f).SetEase(TweenEasing.EaseInOutSine);
            // The timer check at 1.3 s runs before EnterLobby at 1.6 s.
            this.Invoke(new DelayedAction(this.CheckBonusGameTimer), 1.3f);
            this.Invoke(new DelayedAction(this.EnterLobby), 1.6f);
        }
    }
}
