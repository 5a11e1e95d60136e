/*
 * Runs a new user's startup as one coroutine. It signs in, loads the user and settings, builds the
 * interface, spawner, controller and contents, then applies the saved sound, ball and stand
 * choices. The logo is then removed and the lobby is animated in. Each setup step is yielded in
 * turn, so later steps only read data once earlier routines have finished. Input is enabled and
 * the state set to Lobby only at the very end, after the intro tweens have had time to play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace ZALLEZO.CatchballBasket
{
    public partial class GameManager : GameProperties, IGameCallbacks, ITweenListener
    {
        // Names this part uses for the interface objects that GameProperties finds at setup.
        enum Option { BGM = 0, SFX = 1 }
        RectTransform randomBallBtnRectT => randomArea;
        Canvas tutorialManager => fxCanvas;
        /// <summary>
        /// A ref return hands callers the titleImage field itself rather than a copy of its value.
        /// </summary>
        ref CanvasRendererFader title => ref titleImage;
        CanvasGroupToggle[] textBoard => firstMenuButtons;
        /// <summary>
        /// Passed as an int to OnCompleteAction on the last menu button's tween.
        /// </summary>
        enum TestStateAction { TitleTween = 7 }
        ref CanvasRendererFader backImage => ref dragIcon;
        ref ImageFader recordCup => ref startImage;

        IEnumerator StartAsNewUser()
        {
            SignIn();

            logo.On();

            // The user record must be loaded before anything below reads user.option, currBallId
            // or currStandId.
            yield return LoadUserRoutine();
            yield return SettingsRoutine();

            yield return InterfaceSetupRoutine();
            yield return spawner.Init();
            yield return controller.Init();
            yield return ContentsRoutine();

            fx1Coin.Init();
            fx3Coin.Init();
            SyncCoinPosition();


            const float BUTT_INTERVAL_TIME = 0.05F;



            // The BGM option also chooses the day/night theme, while the SFX option turns
            // AudioManager on or off.
            ApplyDayNightTheme(user.option[(int)Option.BGM], true);
            AudioManager.Instance.SetActive(user.option[(int)Option.SFX]);

            appliedBallId = user.currBallId;

            // A currBallId of -1 selects the random ball, so the random-area button becomes the
            // current one. With fewer than two unlocked ids, skin 0 is applied directly.
            if (user.currBallId == -1)
            {
                currBallBtnRectT = randomBallBtnRectT;

                PushRandomBallId();

                if(unlockBallId.Count < 2)
                    spawner.ChangeSkin(0);
            }
            else
            {
                spawner.ChangeSkin(user.currBallId);
            }

            pendingBallIndex = user.currBallId;
            currentContent = user.currContent;

            InitGame();

            // AdMob is initialised only for users without the noAds flag.
            if (!user.noAds)
            {
                AdMobManager.Instance.Init();
            }

            yield return new WaitForSeconds(2.5f);
            logo.LogoOff();

            SetTab(user.currContent);
            SelectStand(user.currStandId);

            SelectItem(user.currBallId, FindComponent.ContentKind.Ball);
            SelectItem(user.currStandId, FindComponent.ContentKind.Stand);
            yield return new WaitForSeconds(0.52f);

            // Stops every running tween before the logo object is destroyed below.
            SpiralTween.cancelAll();

            Destroy(logo.gameObject);
            logo = null;
            tutorialManager.enabled = false;

            GC.Collect();

            yield return new WaitForSeconds(0.1f);

            SpiralTween.scale(this.title.transform, 1f, 0.35f)
                        .SetEase(titleAnim)
                        .SetDelay(0F)
                        .setActiveOnStart(this.title.canvasRenderer);

            CheckBonusGameButton();

            // Buttons start sliding 0.5s in, each 0.05s after the previous one; with three buttons
            // the delays are 0.5, 0.55 and 0.6.
            float delayTime = 0.5f;
            for (int i = 0; i < textBoard.Length; i++)
            {
                // Only the last button's tween registers the TitleTween action, so that callback
                // fires once, after the final slide.
                if (i == textBoard.Length - 1)
                {
                    SpiralTween.moveLocalY(textBoard[i].RectTransform, slideOffset.x, 0.3f)
                               .SetDelay(delayTime)
                               .SetToPosition(slideOffset.y)
                               .SetEase(EaseType.EaseInPunch)
                               .OnComplete(textBoard[i].Start_Off_MoveCompleteNextAction, true)
                               .OnCompleteAction(this, (int)TestStateAction.TitleTween);
                }
                else
                {
                    SpiralTween.moveLocalY(textBoard[i].RectTransform, slideOffset.x, 0.3f)
                               .SetDelay(delayTime)
                               .SetToPosition(slideOffset.y)
                               .SetEase(EaseType.EaseInPunch)
                               .OnComplete(textBoard[i].Start_Off_MoveCompleteNextAction, true);
                }

                delayTime += BUTT_INTERVAL_TIME;
            }

            // Both images fade their alpha from 0 to 1 over 0.5s, starting 0.7s in.
            SpiralTween.canvasRAlpha(backImage.transform, 1f, 0.5f).SetDelay(0.7f).SetToPosition(0f);
            SpiralTween.canvasRAlpha(recordCup.transform, 1f, 0.5f).SetDelay(0.7f).SetToPosition(0f).SetEase(EaseType.EaseInOutSine).SetLoopCount(0);

            SpiralTween.moveCanvasX(backImage.rectT, 70f, 1f).SetDelay(0.7f)
                                   .SetToPosition(-70f)
                                   .SetEase(EaseType.EaseInOutSine)
                                   .SetLoopCount(0);

            // An active bonus game shows its timer; otherwise the timer checks whether a bonus
            // game is available.
            if (bonusGameActive)
            {
                BonusGameTimer.Current.On();
            }
            else
            {
                BonusGameTimer.Current.CheckBonusGame();
            }

            // Waits for the intro tweens to play before accepting input.
            yield return new WaitForSeconds(1.3f);

            interactable = true;
            currentState = FindComponent.GameState.Lobby;
        }
    }
}
