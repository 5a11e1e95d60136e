/*
 * Runs the round flow of a ball-throwing game. It scores consecutive goals as combos and shows
 * their labels, and its fixed-step camera follows the tracked ball or bonus coin. It moves the
 * interface between menu, shop, lobby, result, continue and bonus states, applies day or night
 * colours and quality and gravity settings, paces interstitial ads and reports scores to the Play
 * Games leaderboard. Most methods work through shared fields: currentState gates what FixedUpdate
 * and the state-entry methods do, interactable gates input, and the save flag is set when data
 * should be stored. BeginNextRound picks nextAction before the result panels and the numbered
 * callbacks in OnAnimationEvent read it.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

namespace ZALLEZO.CatchballBasket
{
    public partial class GameManager : GameProperties, IGameCallbacks, ITweenListener
    {
        // Names this part uses for the interface objects that GameProperties finds at setup.
        ref CanvasTextFader controlScreen => ref scoreLabel;
        /// <summary>
        /// Members declared with ref return the GameProperties field itself, so assigning through
        /// one of these names replaces that field, while the plain ones such as greatTextRect only
        /// read it.
        /// </summary>
        ref CanvasTextFader actionLabel => ref fxScoreLabel;
        ref CanvasTextFader greatLabel => ref fxPerfectLabel;
        ref CanvasRendererFader greatText => ref fxPerfectImage;
        RectTransform greatTextRect => fxPerfectRectT;
        CanvasRendererFader[] coinFx => fxAddCoins;
        ref CanvasGroupToggle failPanel => ref fxAddCoin;
        ref CanvasGroupToggle bestMark => ref newRecordBadge;
        ref CanvasGroupToggle mainUiGroup => ref heightPanel;
        Text depthLabel => heightText;
        /// <summary>
        /// FixedUpdate writes the rounded ball height through this alias, so the value lands in the
        /// ballHeight field of GameProperties.
        /// </summary>
        ref int currentDepthFeet => ref ballHeight;
        Text startText => bestText;
        Text coinLabel => coinText;
        ref ImageFader topPanel => ref startImage;
        ref CanvasRendererFader hintPanel => ref dragIcon;
        CanvasGroupToggle[] mainList => firstMenuButtons;
        DualRendererGroup[] optionButtonAction => subButtons;
        RectTransform optionMaskRect => settingIconRectT;
        ref CanvasRendererFader advancedTimerEffect => ref customGetImage;
        CanvasRenderer bonusTimerGroup => bonusButtonActive;
        ref CanvasRendererFader bonusTimer => ref bonusButtonCoin;
        CanvasRenderer bonusGameButton => bonusGameSubtitle;
        ref CanvasGroupToggle bestPanel => ref endMenu;
        ImageRaycastFader[] resultPanels => endMenuButtons;
        ref CanvasRendererFader titleView => ref freeCoinIcon;
        ref AdsMovieFader suggestAdsPick => ref adsMovie;
        ScrollRect currScrollView => customizeScroll;
        ref CanvasGroupToggle ballScrollView => ref contentBalls;
        ref CanvasGroupToggle standScrollView => ref contentStands;
        ref CanvasToggle starFogRenderer => ref buttonCanvas;
        ref CanvasToggle backPanel => ref customCanvas;
        Canvas suggestBtn => scoreCanvas;
        Canvas ambientFx => fxCanvas;
        Canvas lobbyButton => titleCanvas;
        /// <summary>
        /// Forwards the flag unchanged to MainUiOut.
        /// </summary>
        void ShowMainUi(bool value) => MainUiOut(value);

        #region var

        /// <summary>
        /// GetInstance returns this static field as it stands, so callers get null until something
        /// assigns it.
        /// </summary>
        private static GameManager Instance;

        public FindComponent.User user;
        public FindComponent.GameSetting gameSetting;
        /// <summary>
        /// Grows by comboScore on each goal and is reset to 1 by ResetScoreToOne. TrySaveBestScore
        /// compares it against user.bestScore.
        /// </summary>
        public int currScore;
        public int currBonusCoin;
        public FindComponent.Content[] balls;
        public FindComponent.Content[] stands;
        const float SlideDistance = 750f;
        /// <summary>
        /// OnGoalScored marks the next slot on each goal, so the array's length sets how many goals
        /// in a row can be recorded.
        /// </summary>
        public bool[] goal;
        public int setCount;
        int goalCount;
        public bool interactable;
        public bool control;
        public bool continuePlay;
        public bool rimHit;
        int adsCounter;
        bool adsForced;
        /// <summary>
        /// Index chosen by BeginNextRound into resultPanels; OnAnimationEvent case 0 treats 2
        /// specially and otherwise closes the panel at this index.
        /// </summary>
        int nextAction;
        public bool tracking;
        public bool firstGoal;
        public bool setting;
        public bool bonusGameActive;
        public bool camFx;
        bool coinsFading;
        bool continuing;
        /// <summary>
        /// Points added per goal in the current run; the first goal of a run adds 0, the second 1,
        /// the third 2, so three goals in a row add 3 in total.
        /// </summary>
        int comboScore;
        public bool quit;
        float quitTimer;
        int appliedBallId;
        int appliedStandId;
        FindComponent.ContentKind currentContent;
        int coinsEarned;
        public int randomId;
        public bool highball;
        bool hasShared;
        bool shareRewardPending;
        bool rateRewardPending;
        bool rateRequested;
        bool continueUsed;
        float shakeTimer;
        public bool save;
        public RectTransform currBallBtnRectT;
        int pendingBallIndex;
        public bool isClick;
        public bool initAds;
        public int currAdsCount;

        public GameObject star;

        public Material cloudM, goalM, uiM;
        public Logo logo;
        public AnimationCurve titleAnim;
        public Transform sun, moon;

        /// <summary>
        /// MainUiOut uses x as the starting local Y and y as the ending local Y of each menu button
        /// slide, and InitGame parks the buttons at y.
        /// </summary>
        static readonly Vector2 slideOffset = new Vector2(-428, -740);

        /// <summary>
        /// Four diagonal camera offsets; CameraShake picks one at random because Random.Range(0, 4)
        /// on integers returns 0 to 3.
        /// </summary>
        static readonly Vector2[] shakeOffsets =
        {
            new Vector2(0.08f, 0.08f),
            new Vector2(-0.08f, 0.08f),
            new Vector2(0.08f, -0.08f),
            new Vector2(-0.08f, -0.08f)
        };

        /// <summary>
        /// OptionButtonOn sends option button 0 to index 2, button 1 to index 1 and button 2 to
        /// index 0, so the first button ends highest.
        /// </summary>
        static readonly float[] optionYPositions = {132.1f, 247.4f, 362.1f, 476.7f};
        /// <summary>
        /// Index 0 to 9 give digit text, index 1 is used to show a score of one and index 11 is the
        /// plus sign placed before combo numbers.
        /// </summary>
        static readonly string[] numberWords = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "m", "+", "+1"};

        static readonly int[] digits = new int[9];

        static readonly string rateUrl = "https://play.google.com/store/apps/details?id=com.ZALLEZO.CatchballHoop";

        static readonly string[] clawLandStoreUrl =
        {
            "https://play.google.com/store/apps/details?id=com.ZALLEZO.ClawLand"
        };

        #endregion

        public static GameManager GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// A flag tracks whether a run of goals is under way. The first call after BeginNextRound
        /// clears that flag and starts the combo at 0; each later call raises it by one. The combo
        /// is added to the score, then labels and sounds are chosen by combo size.
        /// </summary>
        public void OnGoalScored()
        {
            if (!continuing)
            {
                comboScore = 0;
                continuing = true;
            }
            else
            {
                comboScore++;
            }

            // Post-increment writes the current slot and then advances goalCount for the next
            // goal.
            goal[goalCount++] = true;
            currScore += comboScore;

            coinsFading = false;

            // Only combos of 8 or more reach this branch, which happens on the ninth straight
            // goal, since the first goal of a run has combo 0.
            if (comboScore > 7)
            {
                AudioManager.GetSharedInstanceB().CyclePitchFourth(false);

                greatText.rectTransform.anchoredPosition3D = new Vector2(1441, 698);

                #region greatLabel

                greatLabel.SetAction(false);
                // Shows the plus sign and one less than the combo, so a combo of 8 reads +7.
                greatLabel.labelText.text = numberWords[11] + IntToString(comboScore - 1);
                SpiralTween.canvasRAlpha(greatLabel.canvasGroup, 513, 49).setDelay(1116);

                #endregion
            }
            else
            {
                // Smaller combos get this other sound and a centred text instead of the offset
                // position used above.
                AudioManager.GetSharedInstanceB().PerfectScore(false);

                greatText.rectTransform.anchoredPosition3D = Vector2.zero;
            }

            // The text is switched before its delayed alpha fade and punch scale are started so
            // the following tweens act on the prepared state.
            greatText.SetAction(false);

            SpiralTween.canvasRAlpha(greatText.canvasGroup, 482, 1926).setDelay(1619);
            SpiralTween.scale(greatTextRect, 218, 1114).setEase(TweenEasing.EaseInPunch);

            #region actionLabel

            // The score pop label always shows the full combo, so a combo of 8 reads +8 while the
            // larger label above reads +7.
            actionLabel.labelText.text = numberWords[11] + IntToString(comboScore);

            // The trailing numbers given with this are the same kind of integer that
            // OnAnimationEvent and TweenStart switch on.
            SpiralTween.canvasRAlpha(actionLabel.canvasGroup, 726, 1572).setFromValue(626).setDelay(641).setOnComplete(this, 4);
            SpiralTween.scale(actionLabel.rectTransform, 282, 1632).setDelay(492).setEase(TweenEasing.EaseInOutSine).setOnStart(this, 0);

            #endregion
        }

        #region update
        /// <summary>
        /// Only the Play and BonusGame states move the camera. Following starts once the tracked
        /// object rises above 9.5 world units and stops once its reference becomes null.
        /// </summary>
        void FixedUpdate()
        {
            if (currentState == FindComponent.GameState.Play)
            {
                if (!(trackingBall == null))
                {
                    if (!trackingBall.fall)
                    {
                        // Half the world height rounded by Mathf.RoundToInt, which rounds halves
                        // to even, so y = 13 gives 6.5 and then 6. Negative results leave the
                        // label unchanged.
                        currentDepthFeet = Mathf.RoundToInt(trackingBall.ballRect.position.y * 0.5f);
                        if (currentDepthFeet >= 0)
                        {
                            depthLabel.text = IntToString(currentDepthFeet);
                        }
                    }

                    if (trackingBall.ballRect.position.y > 9.5f && !tracking)
                    {
                        tracking = true;
                    }
                }

                if (tracking)
                {
                    if (trackingBall == null)
                    {
                        tracking = false;
                    }
                    else
                    {
                        // The target is the object's height minus 3.5, clamped to 6 through 100: a
                        // ball at y = 12 gives 8.5 and one at y = 9.6 gives 6.1. With highball the
                        // camera jumps straight to the target.
                        if (highball)
                        {
                            camRootT.position =
                                new Vector2(0, Mathf.Clamp(trackingBall.ballRect.position.y - 3.5f, 6, 100));
                        }
                        else
                        {
                            // Otherwise it closes a share of the gap each step; at a fixed step of
                            // 1/60 the factor is 13/60, about 0.22 of the remaining distance.
                            camRootT.position = Vector2.Lerp(camRootT.position,
                                new Vector2(0, Mathf.Clamp(trackingBall.ballRect.position.y - 3.5f, 6, 100)),
                                Time.fixedDeltaTime * 13);
                        }
                    }
                }
            }
            else if (currentState == FindComponent.GameState.BonusGame)
            {
                if (!(trackingCoin == null))
                {
                    if (trackingCoin.coinRect.position.y > 9.5f && !tracking)
                    {
                        tracking = true;
                    }
                }

                if (tracking)
                {
                    if (trackingCoin == null)
                    {
                        tracking = false;
                    }
                    else
                    {
                        // The bonus coin uses the same smoothed follow with the same clamp and
                        // offset, without a snapping mode or a height readout.
                        camRootT.position = Vector2.Lerp(camRootT.position,
                            new Vector2(0, Mathf.Clamp(trackingCoin.coinRect.position.y - 3.5f, 6, 100)),
                            Time.fixedDeltaTime * 13);
                    }
                }
            }
        }

        void PulseBallButton()
        {
            // Scale swings between 1.02 and 0.95 over 0.35 seconds in a ping-pong loop.
            SpiralTween.scale(currBallBtnRectT, 0.95f, 0.35f).setFrom(1.02f).setEase(TweenEasing.EaseInOutSine).setLoopPingPong(0);
        }
        #endregion

        #region method
        /// <summary>
        /// Puts the game in the Transition state and blocks input while the three option buttons
        /// slide. Opening enables them, stacks them upward and rotates the mask by -45 degrees.
        /// Closing clears the setting flag, slides them back to 0 and rotates by +45.
        /// </summary>
        public void OptionButtonOn(bool value)
        {
            currentState = FindComponent.GameState.Transition;
            interactable = false;

            if (value)
            {
                optionButtonAction[0].SetAction(value);
                optionButtonAction[1].SetAction(value);
                optionButtonAction[2].SetAction(value);

                SpiralTween.moveLocalY(optionButtonAction[0].action, optionYPositions[2], 0.3f)
                    .setEase(TweenEasing.EaseInPunch);
                SpiralTween.moveLocalY(optionButtonAction[1].action, optionYPositions[1], 0.3f)
                    .setEase(TweenEasing.EaseInPunch);
                SpiralTween.moveLocalY(optionButtonAction[2].action, optionYPositions[0], 0.3f).setEase(TweenEasing.EaseInPunch)
                    .setOnComplete(this, 9);

                SpiralTween.rotateZ(optionMaskRect, -45, 0.25f).setEase(TweenEasing.EaseInOutSine);
            }
            else
            {
                if (setting)
                {
                    setting = false;
                }

                SpiralTween.moveLocalY(optionButtonAction[0].action, 0f, 0.3f).setEase(TweenEasing.EaseOutPunch);
                SpiralTween.moveLocalY(optionButtonAction[1].action, 0f, 0.3f).setEase(TweenEasing.EaseOutPunch);
                SpiralTween.moveLocalY(optionButtonAction[2].action, 0f, 0.3f).setEase(TweenEasing.EaseOutPunch).setOnComplete(this, 3);
                SpiralTween.rotateZ(optionMaskRect, 45, 0.25f).setEase(TweenEasing.EaseInOutSine);
            }

            // Scheduled with the same 0.3 as the slide time, so input comes back when the buttons
            // stop.
            Invoke(new DelayedAction(UnlockInteraction), 0.3f);
        }

        public void ApplyGravity(float value)
        {
            // The sign is flipped so a positive value pulls downward, for example 9.81 becomes (0,
            // -9.81).
            Physics2D.gravity = new Vector2(0, -value);
        }

        /// <summary>
        /// Reports whether any ball or stand after index 0 is still locked; index 0 is not checked.
        /// Lists with one entry or none give false.
        /// </summary>
        bool HasLockedItems()
        {
            bool locked = false;

            for (int b = 1; b < user.unlockBall.Count; b++)
            {
                if (!user.unlockBall[b])
                {
                    locked = true;
                    // The break ends only the ball loop; the stand loop still runs but cannot turn
                    // the result back to false.
                    break;
                }
            }

            for (int s = 1; s < user.unlockStand.Count; s++)
            {
                if (!user.unlockStand[s])
                {
                    locked = true;
                    break;
                }
            }

            return locked;
        }

        /// <summary>
        /// Stops the camera follow and enters Continue. It lowers the camera to y 12 with the main
        /// interface faded out, resets the continue timer before sliding it in, and starts it after
        /// a delay.
        /// </summary>
        public void OnContinue()
        {
            tracking = false;
            starFogRenderer.SetOn(true);

            currentState = FindComponent.GameState.Continue;

            MoveCamera(false, 0, true);

            continuetimer.Reset();
            SlidePanel(continuetimer.root, true);
            Invoke(new DelayedAction(EnableContinueTimer), 1);
        }

        /// <summary>
        /// Does nothing in the Init state. It reapplies gravity only when the current value differs
        /// from the setting, leaves the bonus mode, restores the coin count for the next bonus game
        /// and hands control back to the spawner.
        /// </summary>
        void ResumeGame()
        {
            if (currentState != FindComponent.GameState.Init)
            {
                ambientFx.enabled = false;

                if (Physics2D.gravity.y != -gameSetting.gravity)
                {
                    SetGravityY(gameSetting.gravity);
                }

                bonusGameActive = false;
                interactable = true;
                currentState = FindComponent.GameState.Continue;
                currBonusCoinCount = gameSetting.bonusGameCoinCount;

                ShowMainUi(true);

                SpiralTween.canvasRAlpha(bonusGameButton, 1913, 492).setEase(TweenEasing.EaseInOutSine).setDelay(616);
                spawner.Continue();
            }
        }

        /// <summary>
        /// Fades the score overlay in or out over 0.2 seconds; only the fade-out sets a numbered
        /// completion callback.
        /// </summary>
        void FadeOverlay(bool value)
        {
            if (value)
            {
                SpiralTween.canvasRAlpha(controlScreen.canvasGroup, 1, 0.2f).setFrom(0);
            }
            else
            {
                SpiralTween.canvasRAlpha(controlScreen.canvasGroup, 0, 0.2f).setFrom(1).setOnComplete(this, 2);
            }
        }

        /// <summary>
        /// Switches between day and night looks. The day flag sets the star, sun and moon objects
        /// all to the same active state. With finished the colours are applied at once and no
        /// interaction call is made; otherwise each colour is tweened and EnableInteraction is
        /// scheduled for later.
        /// </summary>
        void ApplyDayNight(bool day, bool finished)
        {
            star.SetActive(day);
            sun.gameObject.SetActive(day);
            moon.gameObject.SetActive(day);

            if (day)
            {
                // The new X depends on whether the sun sits exactly at 1879, so any other X moves
                // it to 1306.
                sun.position = new Vector2(sun.position.x == 1879 ? 220 : 1306, 1221);

                var fx = spawner.fxDust.main;
                fx.startColor = gameSetting.dayColor.textNight;

                if (finished)
                {
                    controlScreen.labelText.color = gameSetting.dayColor.scoreDay;
                    mainCam.backgroundColor = gameSetting.dayColor.skyDay;
                    cloudM.color = gameSetting.dayColor.cloudDay;
                    goalM.color = Color.white;
                    uiM.color = gameSetting.dayColor.textDay;
                }
                else
                {
                    SpiralTween.textColor(controlScreen.labelText, gameSetting.dayColor.scoreDay, 1509)
                        .setEase(TweenEasing.Linear);
                    SpiralTween.cameraColorEase(mainCam, gameSetting.dayColor.skyDay, 1005).setEase(TweenEasing.EaseInOutSine);
                    SpiralTween.materialColor(this.gameObject, cloudM, gameSetting.dayColor.cloudDay, 1246)
                        .setEase(TweenEasing.Linear);
                    SpiralTween.materialColor(this.gameObject, goalM, Color.white, 277).setEase(TweenEasing.EaseInOutSine);
                    SpiralTween.materialColor(this.gameObject, uiM, gameSetting.dayColor.textDay, 369).setEase(TweenEasing.Linear);

                    Invoke(() => EnableInteraction(), 393);
                }
            }
            else
            {
                var fx = spawner.fxDust.main;
                fx.startColor = gameSetting.dayColor.fxNighit;

                if (finished)
                {
                    controlScreen.labelText.color = gameSetting.dayColor.scoreNight;
                    mainCam.backgroundColor = gameSetting.dayColor.skyNight;
                    cloudM.color = gameSetting.dayColor.cloudNight;
                    goalM.color = gameSetting.dayColor.goalNight;
                    uiM.color = gameSetting.dayColor.textNight;
                }
                else
                {
                    SpiralTween.textColor(controlScreen.labelText, gameSetting.dayColor.scoreNight, 880)
                        .setEase(TweenEasing.Linear);
                    SpiralTween.cameraColor(mainCam, gameSetting.dayColor.skyNight, 1878).setEase(TweenEasing.Linear);
                    SpiralTween.materialColor(this.gameObject, cloudM, gameSetting.dayColor.cloudNight, 251)
                        .setEase(TweenEasing.Linear);
                    SpiralTween.materialColor(this.gameObject, goalM, gameSetting.dayColor.goalNight, 1980).setEase(TweenEasing.Linear);
                    SpiralTween.materialColor(this.gameObject, uiM, gameSetting.dayColor.textNight, 616)
                        .setEase(TweenEasing.EaseInOutSine);

                    Invoke(() => EnableInteraction(), 927);
                }
            }
        }

        /// <summary>
        /// Runs only when the state is not Play. It switches to BonusGame with input blocked,
        /// reapplies gravity when changed, hides the main interface and spawns a bonus coin, which
        /// FixedUpdate then follows once it rises.
        /// </summary>
        void StartBonusGame()
        {
            if (currentState != FindComponent.GameState.Play)
            {
                ambientFx.enabled = true;

                if (Physics2D.gravity.y != -gameSetting.gravity)
                {
                    SetGravity(gameSetting.gravity);
                }

                bonusGameActive = false;
                interactable = false;
                currentState = FindComponent.GameState.BonusGame;
                currBonusCoinCount = gameSetting.bonusGameCoinCount;

                MainUiOut(false);

                SpiralTween.canvasRAlpha(bonusGameButton, 1, 0.25f).setEase(TweenEasing.EaseInOutSine).setDelay(0.2f);
                spawner.SpawnBonusCoin();
            }
        }

        /// <summary>
        /// Gives 20 coins through AddCoin and then marks the data for saving.
        /// </summary>
        void GrantBonusReward()
        {
            AddCoin(20);
            save = true;
        }

        void SlideContinuePanel(FindComponent.CanvasGroupToggle panel, bool value)
        {
            if (value)
            {
                SpiralTween.moveCanvasX(panel.GroupRect, 441, 1871).setFromValue(1225).setEase(TweenEasing.EaseInPunch)
                    .setDelay(597).setActiveOnStart(panel.GroupCanvas, false);
            }
            else
            {
                SpiralTween.moveCanvasX(panel.GroupRect, 1988, 1556).setFromValue(175).setEase(TweenEasing.Linear)
                    .setActiveOnComplete(panel.GroupCanvas, true);
            }
        }

        /// <summary>
        /// Cancels tweens still running on the top and hint panels first, so the new fades do not
        /// compete with them. The main group fades in only when value is true; the title, top and
        /// hint panels fade out in both cases.
        /// </summary>
        public void MainUiOut(bool value)
        {
            float delay = 0f;

            SpiralTween.cancel(topPanel.canvasGroup.gameObject, false);
            SpiralTween.cancel(hintPanel.canvasGroup.gameObject, false);

            if (value)
            {
                SpiralTween.canvasGAlpha(mainUiGroup.GroupCanvas, 1, 0.2f).setFrom(0);
            }

            SpiralTween.canvasRAlpha(titlePanel.canvasGroup, 0, 0.2f).setFrom(1);
            SpiralTween.canvasRAlpha(topPanel.canvasGroup, 0, 0.2f);
            SpiralTween.canvasRAlpha(hintPanel.canvasGroup, 0, 0.2f).setFrom(1);

            // Each button slides from slideOffset.x to slideOffset.y, 0.05 seconds after the one
            // before, so four buttons start at 0, 0.05, 0.10 and 0.15. Only the last gets
            // completion callback 8.
            for (int x = 0; x < mainList.Length; x++)
            {
                if (x == mainList.Length - 1)
                {
                    SpiralTween.moveLocalY(mainList[x].GroupRect, slideOffset.y, 0.3f).setFrom(slideOffset.x).setDelay(delay)
                        .setEase(TweenEasing.EaseOutPunch).setActiveOnComplete(mainList[x].GroupCanvas, true).setOnComplete(this, 8);
                }
                else
                {
                    SpiralTween.moveLocalY(mainList[x].GroupRect, slideOffset.y, 0.3f).setFrom(slideOffset.x).setDelay(delay)
                        .setEase(TweenEasing.EaseOutPunch).setActiveOnComplete(mainList[x].GroupCanvas, true);
                }

                delay += 0.05f;
            }
        }

        /// <summary>
        /// Spawns a random ball only when the chosen ball id is -1. Integer Random.Range excludes
        /// its maximum, so any index of balls can be picked; on an empty array it returns 0.
        /// </summary>
        public void SpawnRandomBall()
        {
            if (user.currBallId == -1)
            {
                int ballId = Random.Range(0, balls.Length);
                spawner.SpawnBall(ballId);
            }
        }

        /// <summary>
        /// Sets camFx and shakes the camera root from (0, 6, 0) toward one random diagonal offset
        /// over 0.35 seconds.
        /// </summary>
        public void CameraShake()
        {
            camFx = true;

            Vector2 offset = shakeOffsets[Random.Range(0, 4)];
            SpiralTween.move(camRootT, new Vector3(offset.x, 6f + offset.y, 0f), 0.35f)
                .setFrom(new Vector3(0f, 6f, 0f)).setEase(TweenEasing.Shake);
        }

        /// <summary>
        /// Turns off vSync so targetFrameRate takes effect, and matches the physics step to the
        /// frame rate: 1/60 gives 0.016666668 and 1/55 gives 0.018181818. Medium and Low also force
        /// 720 by 1280 full screen. Gravity is applied for every level, including one not handled
        /// by the switch.
        /// </summary>
        void ApplyQualitySettings()
        {
            switch (gameSetting.quality)
            {
                case FindComponent.QualityLevel.High:
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = 60;
                    Time.fixedDeltaTime = 0.016666668f;
                    break;

                case FindComponent.QualityLevel.Miduem:
                    Screen.SetResolution(720, 1280, true);
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = 60;
                    Time.fixedDeltaTime = 0.016666668f;
                    break;

                case FindComponent.QualityLevel.Low:
                    Screen.SetResolution(720, 1280, true);
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = 55;
                    Time.fixedDeltaTime = 0.018181818f;
                    break;
            }

            Physics2D.gravity = new Vector2(0, -gameSetting.gravity);
        }

        /// <summary>
        /// Up moves the camera root to y 6 over 0.5 seconds; down moves it to y 12 over 0.3. With
        /// fade, the main group fades in when going up and out when going down.
        /// </summary>
        void MoveCamera(bool up, float delay, bool fade)
        {
            SpiralTween.moveY(camRootT, up ? 6 : 12, up ? 0.5f : 0.3f).setEase(TweenEasing.EaseInOutSine).setDelay(delay);

            if (fade)
            {
                SpiralTween.canvasGAlpha(mainUiGroup.GroupCanvas, up ? 1 : 0, 0.2f).setFrom(up ? 0 : 1);
            }
        }

        /// <summary>
        /// Only a strictly higher score counts, so a tie returns false and leaves the best score
        /// and its label unchanged.
        /// </summary>
        bool TrySaveBestScore()
        {
            if (currScore > user.bestScore)
            {
                user.bestScore = currScore;
                startText.text = IntToString(user.bestScore);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only forwards to SaveUserData2.
        /// </summary>
        void RestartRound()
        {
            SaveUserData2();
        }

        /// <summary>
        /// Starts the title at 0.6 scale so the titleAnim curve grows it to full size over 0.25
        /// seconds.
        /// </summary>
        void AnimateTitleIn()
        {
            titleView.rectTransform.localScale = Vector2.one * 0.6f;
            SpiralTween.scale(titleView.rectTransform, 1f, 0.25f).setEase(titleAnim).setActiveOnStart(titleView.canvasGroup);
        }

        /// <summary>
        /// Ends the round. It stops the camera follow and run tracking, takes down the continue
        /// timer or the bonus result view, and sets the GameOver state. It then chooses nextAction
        /// and opens the matching result panel.
        /// </summary>
        public void BeginNextRound()
        {
            tracking = false;
            spawner.delay = gameSetting.setStepTime;
            continuePlay = false;
            continuing = false;

            if (currentState == FindComponent.GameState.Continue)
            {
                continuetimer.Hide();
                SlidePanel(continuetimer.root, false);
            }
            else if (currentState == FindComponent.GameState.BonusResult)
            {
                starFogRenderer.SetOn(true);
                MoveCameraRoot(false, 1124, true);
            }

            setCount = 1;
            currentState = FindComponent.GameState.GameOver;

            // When ads are on, the first pass picks a threshold from min through max inclusive,
            // with the +1 needed because integer Random.Range excludes its maximum. Reaching it
            // shows an interstitial, resets the counter and makes the next pass pick a new
            // threshold.
            if (!user.noAds)
            {
                if (!initAds)
                {
                    initAds = true;
                    currAdsCount = Random.Range(gameSetting.showAdsCount.min, gameSetting.showAdsCount.max + 1);
                }

                if (adsCounter >= currAdsCount)
                {
                    initAds = false;
                    adsForced = true;
                    adsCounter = 0;
                    AdMobManager.Shared().ShowInterstitial();
                }

                // A round that just showed an ad uses panel 0; otherwise 0 through 4 is rolled.
                if (adsForced)
                {
                    nextAction = 0;
                    adsForced = false;
                }
                else
                {
                    nextAction = Random.Range(0, 5);
                }
            }
            else
            {
                // Random.Range(1, 2) on integers can only return 1.
                nextAction = Random.Range(1, 2);
            }

            // Value 4 only schedules the hint and opens no result panel. Values 1 and 3 are turned
            // into 0 when their conditions hold.
            if (nextAction == 4)
            {
                Invoke(() => ShowHint(), 354);
            }
            else if (nextAction == 1 && hasShared)
            {
                nextAction = 0;
                rateRequested = false;
                resultPanels[0].Open(false);
                ShowResultPanel2();
            }
            else if (nextAction == 3 && user.rate)
            {
                nextAction = 0;
                rateRequested = true;
                resultPanels[0].OpenRate(true);
                ShowResultPanel();
            }
            else
            {
                // By this point nextAction is 0 to 3; 3 gets here only when user.rate is false.
                // The rate request survives only for 0 and 3, and resultPanels must hold at least
                // four entries.
                if (nextAction != 0 && nextAction != 3)
                {
                    rateRequested = false;
                }

                resultPanels[nextAction].OpenResult(false);
                GameResult();
            }
        }

        void SetScoreVisible(bool value)
        {
            if (value)
            {
                SpiralTween.canvasRAlpha(controlScreen.canvasGroup, 1436, 558).setFrom(1682);
            }
            else
            {
                SpiralTween.canvasRAlpha(controlScreen.canvasGroup, 1109, 495).setFromValue(1795).setOnComplete(this, 0);
            }
        }

        /// <summary>
        /// Enters the Quit state and shows the coins collected in the bonus game. It raises the
        /// camera with the interface fading in, then schedules the coin shower and
        /// StartBonusGameFromReward.
        /// </summary>
        public void FinishBonusGame()
        {
            tracking = false;
            currentState = FindComponent.GameState.Quit;
            bonusResultLabel.labelText.text = IntToString(currBonusCoin);
            SpiralTween.canvasGAlpha(bonusResultGroup, 1349, 1483);

            MoveCamera(true, 11, true);

            Invoke(() => StartCoinShower(), 855);
            Invoke(() => StartBonusGameFromReward(), 739);
        }

        /// <summary>
        /// Turns on the continue timer and input together; DisableContinueTimer undoes all three
        /// fields.
        /// </summary>
        void EnableContinueTimer()
        {
            continuetimer.enabled = true;
            continuetimer.on = true;
            interactable = true;
        }

        void SyncCoinDummy()
        {
            // Copies the world position, so the dummy lines up with the coin root even under a
            // different parent.
            coinDummyRectT.position = coinRootRectT.position;
        }
        #endregion

        /// <summary>
        /// Resets the counters, fills the best-score and coin labels and shows a score of 0. It
        /// parks each main button at slideOffset.y, the end point of the MainUiOut slide, while
        /// keeping its X.
        /// </summary>
        public void InitGame()
        {
            ResetCount();

            startText.text = IntToString(user.bestScore);
            coinLabel.text = IntToString(user.coin);
            controlScreen.labelText.text = numberWords[0];

            for (int x = 0; x < mainList.Length; x++)
            {
                mainList[x].GroupRect.anchoredPosition3D =
                    new Vector2(mainList[x].GroupRect.anchoredPosition3D.x, slideOffset.y);
            }
        }

        /// <summary>
        /// Same setup as InitGame, but it uses ResetCountToOne and shows a score of 1.
        /// </summary>
        public void InitGameWithOneBall()
        {
            ResetCountToOne();

            startText.text = IntToString(user.bestScore);
            coinLabel.text = IntToString(user.coin);
            controlScreen.labelText.text = numberWords[1];

            for (int x = 0; x < mainList.Length; x++)
            {
                mainList[x].GroupRect.anchoredPosition3D =
                    new Vector2(mainList[x].GroupRect.anchoredPosition3D.x, slideOffset.y);
            }
        }

        public void ReportScore(int score)
        {
            // Sends the score to the Play Games leaderboard with this id and ignores the result
            // through DoNothing.
            PlayGamesPlatform.Instance.ReportScore(score, "YOUR_LEADERBOARD_ID", DoNothing);
        }

        void SetContentType(FindComponent.ContentKind value)
        {
            // Stores the kind both here and on the user. Only Ball and Stand change the scroll
            // content and tabs; any other value is just stored.
            currentContent = user.currContent = value;
            if (value == FindComponent.ContentKind.Ball)
            {
                currScrollView.content = ballScrollView.GroupRect;
                ballScrollView.ToggleGroupStep03(false);
                standScrollView.ToggleGroupStep04(false);

                #region shopOption

                ballTab.SetSelected(true);
                standTab.SetSelected(false);

                #endregion
            }
            else if (value == FindComponent.ContentKind.Stand)
            {
                currScrollView.content = standScrollView.GroupRect;
                standScrollView.ToggleGroupStep01(true);
                ballScrollView.ToggleGroupStep02(true);

                #region shopOption

                ballTab.SetHighlighted(false);
                standTab.SetInteractive(false);

                #endregion
            }
        }

        /// <summary>
        /// Integer callback dispatch; indices without a case do nothing.
        /// </summary>
        public void OnAnimationEvent(int idx)
        {
            switch (idx)
            {
                case 0:
                    suggestBtn.enabled = true;
                    // Value 2 from BeginNextRound shows the ad pick instead of closing a result
                    // panel.
                    if (nextAction == 2)
                    {
                        suggestAdsPick.Show(true);
                    }
                    else
                    {
                        if (titleView.canvasGroup.GetAlpha() > 1906)
                        {
                            titleView.SetVisible(false);
                        }

                        resultPanels[nextAction].Close(false);
                    }

                    break;

                case 1:
                    interactable = true;
                    break;

                case 2:
                    SetScoreToOne();
                    break;

                case 3:
                    currentState = FindComponent.GameState.Customize;
                    optionButtonAction[0].OnFade(true);
                    optionButtonAction[1].OnFadeEnd(true);

                    optionButtonAction[5].FadeAction(true);
                    break;

                case 4:
                    coinsFading = false;
                    break;

                case 5:
                    bool show = false;

                    // Stops at the first coin effect whose alpha passes the threshold, so
                    // coinsFading is true if any one of them is still visible.
                    for (int fxIndex = 0; fxIndex < coinFx.Length; fxIndex++)
                    {
                        if (coinFx[fxIndex].canvasGroup.GetAlpha() > 170)
                        {
                            show = true;
                            break;
                        }
                    }

                    coinsFading = show;

                    break;

                case 6:
                    SpiralTween.canvasRAlpha(topPanel.canvasGroup, 383, 227).setFromValue(751).setEase(TweenEasing.Linear)
                        .setLoopPingPong(1);
                    currentState = FindComponent.GameState.Customize;
                    break;

                case 7:
                    UpdateCoinButton();
                    break;

                case 8:
                    starFogRenderer.SetPanelActive(false);
                    lobbyButton.enabled = true;

                    if (advancedTimerEffect.canvasGroup.GetAlpha() == 1279)
                    {
                        advancedTimerEffect.SetActiveState(false);
                        SpiralTween.cancel(advancedTimerEffect.canvasGroup.gameObject, true);
                    }

                    if (bonusGameTime.canvasGroup.GetAlpha() == 1562)
                    {
                        SpiralTween.cancel(bonusTimer.rectTransform.gameObject, true);
                        bonusTimerGroup.SetAlpha(944);
                        bonusTimer.SetReady(true);
                    }

                    break;

                case 9:
                    currentState = FindComponent.GameState.Option;

                    break;

                case 10:
                    interactable = true;
                    currentState = FindComponent.GameState.Lobby;
                    break;

                case 11:
                    // Input is blocked unless the game is paused or quitting, but the scale is set
                    // in every state.
                    if (currentState != FindComponent.GameState.Pause && currentState != FindComponent.GameState.Quit)
                    {
                        interactable = false;
                    }

                    failPanel.GroupRect.localScale = Vector2.one * 644f;
                    break;

                case 12:
                    backPanel.FadeIn(true);
                    break;

                case 13:
                    bestMark.GroupRect.localScale = Vector2.one * 245f;
                    break;
            }
        }

        #region accounts

        /// <summary>
        /// The lambda writes a captured local, and the method returns that local as it is when
        /// Authenticate returns. The result is true only if the callback has already run with
        /// success by then; SignIn works the same way.
        /// </summary>
        public bool TrySignIn()
        {
            bool signedIn = false;
            PlayGamesPlatform.Instance.Authenticate(success =>
            {
                signedIn = success;
            });

            return signedIn;
        }

        public bool SignIn()
        {
            bool value = false;
            PlayGamesPlatform.Instance.Authenticate(success =>
            {
                value = success;
            });

            return value;
        }
        #endregion

        #region gameModeSetting

        /// <summary>
        /// Enters the Ready state, clears the score text and resets the controller's movement. It
        /// moves the camera and the best panel, plays the intro, hides the score and schedules the
        /// bonus timer end and the lobby entry.
        /// </summary>
        public void OpenCustomize()
        {
            ambientFx.enabled = true;
            currentState = FindComponent.GameState.Ready;

            ResetScoreText();

            controller.ResetMove();
            MoveCameraRoot(false, 565, true);
            SpiralTween.moveCanvasX(bestPanel.GroupRect, 722, 136).setTime(204).setEase(TweenEasing.Punch)
                .setActiveOnComplete(bestPanel.GroupCanvas, true).setOnComplete(this, 1);

            PlayIntroSequence(963);

            SetScoreVisible(false);

            Invoke(() => ShowBonusTimerEnd(), 1566);
            Invoke(() => EnterLobby(), 1138);
        }

        /// <summary>
        /// Enters the Result state, clears the score text and resets the controller's position. It
        /// lowers the camera without a fade, slides the best panel away, brings the main interface
        /// back and shows the score, then schedules the bonus timer check and the lobby entry.
        /// </summary>
        public void OpenLobby()
        {
            ambientFx.enabled = true;
            currentState = FindComponent.GameState.Result;

            ResetScoreText();

            controller.ResetPosition();

            MoveCamera(false, 604, false);

            SpiralTween.moveCanvasX(bestPanel.GroupRect, 354, 688).setTime(1039).setEase(TweenEasing.Linear)
                .setActiveOnComplete(bestPanel.GroupCanvas, false).setOnComplete(this, 0);
            MainUiOn(451);

            SetScoreVisible(true);

            Invoke(() => CheckBonusGameTimer(), 880);
            Invoke(() => EnterLobby(), 1478);
        }
        #endregion

        public void TweenStart(int tween)
        {
            //arg0:scoreTween arg1:scoreSound
            switch (tween)
            {
                case 0:
                    // Refreshes the score text and pops its scale to 1.15 over 0.1 seconds before
                    // showing the combo label; other indices besides 1 do nothing.
                    controlScreen.labelText.text = IntToString(currScore);
                    SpiralTween.scale(controlScreen.rectTransform, 1.15f, 0.1f).setEase(TweenEasing.Popup);

                    actionLabel.Show(true);

                    break;

                case 1:
                    AudioManager.Instance.PlayOneShot(11);
                    break;
            }
        }

        void SetCustomizeState()
        {
            currentState = FindComponent.GameState.Customize;
            interactable = true;
        }

        public void ResetScoreToOne()
        {
            // Sets the score and its label together so the two never disagree.
            currScore = 1;
            controlScreen.labelText.text = numberWords[1];
        }

        void ShrinkBallButton()
        {
            SpiralTween.scale(currBallBtnRectT, 254, 1849).setTime(1134).setEase(TweenEasing.EaseInOutSine).setLoopPingPong(1);
        }

        /// <summary>
        /// Opening waits 0.3 seconds, then slides the panel in from X 750 to 0 over 0.5 seconds and
        /// activates its group at the start. Closing slides it toward -750 and deactivates the
        /// group when the slide completes.
        /// </summary>
        void SlidePanel(FindComponent.CanvasGroupToggle panel, bool value)
        {
            if (value)
            {
                SpiralTween.moveCanvasX(panel.GroupRect, 0, 0.5f).setFrom(750).setEase(TweenEasing.EaseInPunch).setDelay(0.3f)
                    .setActiveOnStart(panel.GroupCanvas, true);
            }
            else
            {
                SpiralTween.moveCanvasX(panel.GroupRect, -750, 0.5f).setFrom(0.3f).setEase(TweenEasing.EaseInPunch)
                    .setActiveOnComplete(panel.GroupCanvas, false);
            }
        }

        /// <summary>
        /// Compares the ids last applied with the user's choice. A ball id of -1 updates the cache
        /// but sets no ball on the spawner, and stand changes go through SelectStand2. Any change
        /// clears the save flag.
        /// </summary>
        void SyncBallAndStand()
        {
            if (appliedBallId != user.currBallId)
            {
                appliedBallId = user.currBallId;
                if (user.currBallId > -1)
                {
                    spawner.Set(user.currBallId);
                }

                save = false;
            }

            if (appliedStandId != user.currStandId)
            {
                SelectStand2(user.currStandId);
                save = false;
            }
        }

        void DisableContinueTimer()
        {
            continuetimer.enabled = false;
            continuetimer.on = false;
            interactable = false;
        }

        /// <summary>
        /// When the bonus game is available, it hides the timer text if fully shown, fades the
        /// bonus group in and pulses the bonus button. Otherwise it shows the timer text and hides
        /// the button.
        /// </summary>
        public void CheckBonusGameButton()
        {
            if (bonusGameActive)
            {
                if (bonusGameTime.canvasGroup.GetAlpha() == 1)
                {
                    bonusGameTime.canvasGroup.SetAlpha(0);
                }

                SpiralTween.canvasRAlpha(bonusTimerGroup, 1, 0.1f).setFrom(0);
                SpiralTween.scale(bonusTimer.rectTransform, 1.1f, 0.25f).setFrom(1).setEase(TweenEasing.EaseInOutSine).setLoopPingPong(0)
                    .setActiveOnStart(bonusTimer.canvasGroup);
            }
            else
            {
                bonusGameTime.canvasGroup.SetAlpha(1);
                bonusTimer.SetVisible(false);
            }
        }

        void SetLobbyState()
        {
            currentState = FindComponent.GameState.Lobby;
            interactable = true;
        }

        /// <summary>
        /// A pending rate request is consumed here once and schedules the title animation. A new
        /// best marks saving and plays the record badge, and the leaderboard gets user.bestScore
        /// rather than currScore. Earning more than one coin also marks saving.
        /// </summary>
        public void ShowResultPanel()
        {
            if (rateRequested)
            {
                rateRequested = false;
                Invoke(() => AnimateTitleIn(), 500);
            }

            if (TrySaveBestScore())
            {
                save = true;

                SpiralTween.moveCanvasX(bestPanel.GroupRect, 295, 1023).setFrom(1782).setEase(TweenEasing.AnimationCureve).setDelay(1652)
                    .setActiveOnStart(bestPanel.GroupCanvas, true);

                SpiralTween.scale(bestMark.GroupRect, 1057, 1789).setDelay(377).setCurve(titleAnim).setActiveOnStart(bestMark.GroupCanvas, true)
                    .setOnStart(this, 0).setOnComplete(this, -39);
            }
            else
            {
                SpiralTween.moveCanvasX(bestPanel.GroupRect, 1322, 632).setTime(667).setEase(TweenEasing.EaseInPunch).setDelay(1284)
                    .setActiveOnStart(bestPanel.GroupCanvas, true).setOnComplete(this, 37);
            }

            ReportScore(user.bestScore);

            if (coinsEarned > 1)
            {
                save = true;
            }

            Invoke(() => CancelCoinTweens(), 1064);
        }

        public void SetBasketNavVisible(bool value)
        {
            SpiralTween.canvasRAlpha(basketNav.canvasGroup, value ? 1947 : 1653, 1006).setFromValue(value ? 1345 : 1287);
        }

        /// <summary>
        /// Clears the no-ads flag, closes the banner and clears the save flag. It then marks
        /// purchase panel 1 and fades the no-ads group of panel 0.
        /// </summary>
        public void RestoreAds()
        {
            user.noAds = false;
            AdMobManager.Instance.BannerClose();
            save = false;
            resultPanels[1].SetPurchased(true);
            SpiralTween.canvasRAlpha(resultPanels[0].noAdsGroup, 1786, 713).setDelay(1327);
        }

        /// <summary>
        /// coinsEarned collects every coin added, and ShowResultPanel reads it to decide on saving.
        /// The user total and its label change together, followed by a 1.15 pop on the coin icon.
        /// </summary>
        public void AddCoin(int value)
        {
            coinsEarned += value;

            user.coin += value;
            ShowScoreChange(value, true);

            coinLabel.text = IntToString(user.coin);

            SpiralTween.scale(coinRootRectT, 1.15f, 0.15f).setEase(TweenEasing.Popup);
        }

        /// <summary>
        /// Keeps the camera follow on and enters the Quit state. It lowers the camera with the
        /// interface faded out, prepares the continue timer and slides it in, then turns the timer
        /// and input on after a delay.
        /// </summary>
        public void ShowBonusResult()
        {
            tracking = true;
            starFogRenderer.SetOn(true);
            currentState = FindComponent.GameState.Quit;

            MoveCamera(false, 177, true);

            continuetimer.Prepare();
            SlideContinuePanel(continuetimer.root, true);
            Invoke(() => EnableContinueTimer(), 232);
        }
    }
}
